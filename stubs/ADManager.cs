// Stand-in for the second ad network, not the network: it shows no ad, prints the ad's name and
// answers through EventManager with the ad's name and a suffix.
using UnityEngine;

public class ADManager {
    public static readonly ADManager Instance = new ADManager();

    /// <summary>
    /// Whether an ad is ready and a video plays to its end. Only a test sets it false.
    /// </summary>
    public bool ready = true;

    public void IsAdReady(string name)
    {
        EventManager.GetInstance.DispatchEvent(name + (ready ? "_ready_success" : "_ready_fail"), null);
    }

    public void OpenAd(string name)
    {
        Debug.Log("ADManager open: " + name);
        EventManager.GetInstance.DispatchEvent(name + (ready ? "_video_success" : "_video_fail"), null);
    }

    public void CloseAd(string name)
    {
        Debug.Log("ADManager close: " + name);
    }
}
