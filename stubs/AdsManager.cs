// Stand-in for the ad network's manager, not the network: it shows no ad and prints one line
// naming the ad it stands for.
using UnityEngine;

public class AdsManager {
    public static readonly AdsManager Instance = new AdsManager();

    public void showBanner()
    {
        Debug.Log("AdsManager: banner");
    }

    public void ShowInterstitail()
    {
        Debug.Log("AdsManager: interstitial");
    }

    public void showUnityApplovin()
    {
        Debug.Log("AdsManager: Unity or AppLovin video");
    }

    public void showHeyzapUnityApplovin()
    {
        Debug.Log("AdsManager: Heyzap, Unity or AppLovin video");
    }

    public void ShowAppLovin()
    {
        Debug.Log("AdsManager: AppLovin interstitial");
    }
}
