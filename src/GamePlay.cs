/*
 * Sets up one gameplay scene and handles its buttons. On load it takes the truck and the current
 * level's scenery, workers, waypoints, start position and camera child from the static mainmenu
 * selections. Its handlers cover restart, main menu, next, pause, resume, fail and gear switching.
 * Pause and fail freeze play by setting Time.timeScale to 0, while Start and resume set it back to
 * 1. AdsManager ads appear only while the "removeads" preference is 0, and Start publishes the
 * static instance for other scripts.
 */
using UnityEngine;
using UnityEngine.UI;
public class GamePlay : MonoBehaviour
{
    public GameObject GamePlayPannel;
    public GameObject FailPannel;
    public GameObject PausePannel;
    int index;
    /// <summary>
    /// Lets the fail sound, panel and ads fire once per scene load; reloading the scene creates a
    /// fresh component with it true again.
    /// </summary>
    bool canFail = true;
    public GameObject[] gearSwitch;
    public GameObject gearSwitchButton;
    public Slider gearSwitchSlider;
    private bool isGearSwitched;
    public GameObject players;
    public GameObject positions;
    public bool cambool;
    float offset;
    public AudioSource audio;
    public AudioClip Buttonaudiclip, completeaudiclip, failaudiclip;
    public GameObject workerParent, workerLevel, workerWayPointsParent, workerWayPointsLevel;
    public GameObject LevelsParent, LevelsLevel;
  

    public static GamePlay instance;
    void Awake()
    {
        // Activates the truck child at index mainmenu.currentTruck and detaches it to the scene
        // root, so it no longer moves with the players object.
        players.transform.GetChild(mainmenu.currentTruck).gameObject.SetActive(true);
        players.transform.GetChild(mainmenu.currentTruck).transform.parent = null;       
    }
    void Start()
    {
		instance = this;
        Time.timeScale = 1;
        isGearSwitched = false;
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        cambool = false;
        index = 0;
        // currentlevel is 1-based, so level 3 selects child 2 under LevelsLevel, workerLevel,
        // workerWayPointsLevel and positions alike.
        LevelsParent = LevelsLevel.transform.GetChild(mainmenu.currentlevel - 1).gameObject;
        LevelsParent.SetActive(true);
        workerParent = workerLevel.transform.GetChild(mainmenu.currentlevel - 1).gameObject;
        workerParent.SetActive(true);
        workerWayPointsParent = workerWayPointsLevel.transform.GetChild(mainmenu.currentlevel - 1).gameObject;
        workerWayPointsParent.SetActive(true);
        // FindGameObjectWithTag returns only an active object, so this relies on an active object
        // tagged Truck, such as one enabled in Awake.
        GameObject.FindGameObjectWithTag("Truck").transform.position = positions.transform.GetChild(mainmenu.currentlevel - 1).transform.position;
         // Zero-based levels 1 to 5 enable camera children 0 to 4, and 7, 8 and 9 enable children
         // 0, 3 and 4; levels 0 and 6 enable none.
         if (mainmenu.currentlevel - 1 == 1)
        {
            GameObject.FindGameObjectWithTag("Camera").transform.GetChild(0).gameObject.SetActive(true);
        }       
        if (mainmenu.currentlevel - 1 == 2)
        {
            GameObject.FindGameObjectWithTag("Camera").transform.GetChild(1).gameObject.SetActive(true);
        }
        if (mainmenu.currentlevel - 1 == 3)
        {
            GameObject.FindGameObjectWithTag("Camera").transform.GetChild(2).gameObject.SetActive(true);
        }
        if (mainmenu.currentlevel - 1 == 4)
        {
            GameObject.FindGameObjectWithTag("Camera").transform.GetChild(3).gameObject.SetActive(true);
        }
        if (mainmenu.currentlevel - 1 == 5)
        {
            GameObject.FindGameObjectWithTag("Camera").transform.GetChild(4).gameObject.SetActive(true);
        }
		
		 if (mainmenu.currentlevel - 1 == 9)
        {
            GameObject.FindGameObjectWithTag("Camera").transform.GetChild(4).gameObject.SetActive(true);
        }
        if (mainmenu.currentlevel - 1 == 8)
        {
            GameObject.FindGameObjectWithTag("Camera").transform.GetChild(3).gameObject.SetActive(true);
        }
        if (mainmenu.currentlevel - 1 == 7)
        {
            GameObject.FindGameObjectWithTag("Camera").transform.GetChild(0).gameObject.SetActive(true);
        }
		if (PlayerPrefs.GetInt("removeads") == 0) {
			AdsManager.Instance.showBanner ();
			AdsManager.Instance.ShowInterstitail ();
		}

    }
    void Update()
    {

    }
    public void Restart()
    {
        audio.PlayOneShot(Buttonaudiclip, 1f);
        // Reloading resets every field, canFail included, and Start then restores Time.timeScale
        // to 1 after a pause or fail.
        Application.LoadLevel(Application.loadedLevel);
    }
    public void MainMenu()
    {

        audio.PlayOneShot(Buttonaudiclip, 1f);
        Application.LoadLevel(0);
		if (PlayerPrefs.GetInt("removeads") == 0) {
			AdsManager.Instance.showBanner ();
		
		}
    }
    public void NextButton()
    {
       
        audio.PlayOneShot(Buttonaudiclip, 1f);
        // Static, so the flag survives loading scene 0 and can be read there.
        mainmenu.levleselect = true;
        Application.LoadLevel(0);
		if (PlayerPrefs.GetInt("removeads") == 0) {
			AdsManager.Instance.showBanner ();
		
		}
    }
    public void GameFailPanel()
    {
        if (canFail)
        {
            canFail = false;
            audio.PlayOneShot(failaudiclip, 1f);
            print("levle fail");
			ADManager.Instance.OpenAd ("level_fail");
            FailPannel.SetActive(true);
            GamePlayPannel.SetActive(false);
			if (PlayerPrefs.GetInt("removeads") == 0) {
				AdsManager.Instance.showBanner ();
				AdsManager.Instance.ShowInterstitail ();
				AdsManager.Instance.showUnityApplovin ();
			}
            // With timeScale 0, physics and time-scaled movement stop until a scene reload or
            // resumeButton sets it back.
            Time.timeScale = 0;
        }

    }
    public void GamePauseButton()
    {
		ADManager.Instance.OpenAd ("pause");
        audio.PlayOneShot(Buttonaudiclip, 1f);
        print("pause button");
		
        PausePannel.SetActive(true);
        GamePlayPannel.SetActive(false);
		if (PlayerPrefs.GetInt("removeads") == 0) {
			AdsManager.Instance.showBanner ();
			AdsManager.Instance.ShowInterstitail ();
			AdsManager.Instance.showHeyzapUnityApplovin ();
		}
        // Only resumeButton or a scene load undoes this freeze.
        Time.timeScale = 0;
    }
    public void resumeButton()
    {
        print("resumme button");
        GamePlayPannel.SetActive(true);
        PausePannel.SetActive(false);
        Time.timeScale = 1;
		if (PlayerPrefs.GetInt("removeads") == 0) {
			AdsManager.Instance.showBanner ();
		
		}
    }
    public void SwitchGear()
    {
        // A slider value of 1 or more shows gearSwitch[1], anything lower shows gearSwitch[0];
        // exactly one of the two stays visible.
        if (gearSwitchSlider.value >= 1)
        {
            gearSwitch[0].gameObject.SetActive(false);
            gearSwitch[1].gameObject.SetActive(true);
        }
        else
        {
            gearSwitch[1].gameObject.SetActive(false);
            gearSwitch[0].gameObject.SetActive(true);
        }

    }
}
