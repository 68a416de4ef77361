/*
 * Runs the menu scene: main, vehicle-selection, level-selection, settings and quit panels, truck
 * purchases with saved coins, the sound toggle and a rewarded ad. Most buttons route a string
 * through Buttons, which toggles panels and plays a click. Progress lives in PlayerPrefs keys such
 * as coins, level, sound, removeads and TruckN, which PlayerScript also writes when a level is
 * won. Static fields carry the chosen level, truck and the levleselect flag across scene loads.
 * The rewarded ad uses listeners: they are added before ADManager is asked, and each handler
 * removes its own pair once it fires.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class mainmenu : MonoBehaviour {
    /// <summary>
    /// Static, so the value picked in levelselection survives the load of the gameplay scene, where
    /// PlayerScript saves it as the level preference.
    /// </summary>
    public static int currentlevel = 20;
    public static int currentTruck;
    public GameObject playButton;
    public GameObject playButtonTruck;
    public GameObject BuyButton;
    public Text ScoreText;
    public GameObject mainPanel;
    public GameObject TruckSelectionPanel;
    public GameObject LevelSelectionPanel;
    public GameObject quitPanel;
    public GameObject settingPanel;
    public GameObject notEnoughCoinsPanel;
    public GameObject LoadingScreenPanel;
    public GameObject cash_not_enough;
    public GameObject soundBtn;
    public List<int> TruckPrices;
    public GameObject Truck1;
    public GameObject Truck2;
    public GameObject Truck3;
    public GameObject rightButton;
    public GameObject LeftButton;
    public int index;
    public static bool isSound;
    public AudioSource audio;
    public AudioClip Buttonaudiclip;
    public Sprite[] musicONOff;
    public Sprite[] soundONOff;
    public GameObject lvls;
    public GameObject lockButton1;
    public GameObject lockButton2;
    public GameObject Trucks;
    /// <summary>
    /// When set before this scene loads, Start opens straight on level selection. Start then clears
    /// it, so it applies to one load only.
    /// </summary>
    public static bool levleselect;
    public GameObject NetworkError;
    public static mainmenu instance;
    public GameObject rewardVideo1;
    public GameObject rewardVideo2;
    private string[] AdNames = new string[] { "dj_mfzs" };

    /// <summary>
    /// Listeners are registered before asking ADManager, so an answer raised during the IsAdReady
    /// call still reaches a handler.
    /// </summary>
    private void IsAdready(object para)
    {
        initEventReady();
        ADManager.Instance.IsAdReady(AdNames[0]);
    }

    public void initEventReady()
    {
        // Event names are the ad name plus a suffix; removeEventReady unregisters with the same
        // strings, so both must change together.
        EventManager.GetInstance.AddEventListener(AdNames[0] + "_ready_success", home_mfzs_check_success);
        EventManager.GetInstance.AddEventListener(AdNames[0] + "_ready_fail", home_mfzs_check_fail);
    }
    public void removeEventReady()
    {
        EventManager.GetInstance.RemoveEventListener(AdNames[0] + "_ready_success", home_mfzs_check_success);
        EventManager.GetInstance.RemoveEventListener(AdNames[0] + "_ready_fail", home_mfzs_check_fail);
    }

    public void initEventOpen()
    {
        EventManager.GetInstance.AddEventListener(AdNames[0] + "_video_success", video_success);
        EventManager.GetInstance.AddEventListener(AdNames[0] + "_video_fail", video_fail);
    }
    public void removeEventOpen()
    {
        EventManager.GetInstance.RemoveEventListener(AdNames[0] + "_video_success", video_success);
        EventManager.GetInstance.RemoveEventListener(AdNames[0] + "_video_fail", video_fail);
    }
    /// <summary>
    /// A ready answer shows both reward buttons if they are assigned, then removes both readiness
    /// listeners.
    /// </summary>
    private void home_mfzs_check_success(object _data)
    {
        Debug.Log("home_mfzs_check_success");
        if (rewardVideo1 != null)
        {
            rewardVideo1.SetActive(true);
        }
        if (rewardVideo2 != null)
        {
            rewardVideo2.SetActive(true);
        }
        removeEventReady();
    }
    /// <summary>
    /// A failed check hides the reward buttons instead; either outcome removes both listeners.
    /// </summary>
    private void home_mfzs_check_fail(object _data)
    {
        Debug.Log("home_mfzs_check_fail111111111111");

        if (rewardVideo1 != null)
        {
            rewardVideo1.SetActive(false);
        }
        if (rewardVideo2 != null)
        {
            rewardVideo2.SetActive(false);
        }

        removeEventReady();
    }

    /// <summary>
    /// Coins are granted only on the success event; both outcomes remove the video listeners added
    /// by the Reward button.
    /// </summary>
    private void video_success(object _data)
    {
       
        VideoReward();
        removeEventOpen();
    }
    private void video_fail(object _data)
    {
        removeEventOpen();
    }

    /// <summary>
    /// Runs each time this component is enabled, and before Start on the first load, asking
    /// ADManager for the banner.
    /// </summary>
    private void OnEnable()
    {
        Debug.Log("11111111OnEnable");
        ADManager.Instance.OpenAd("banner");
    }

    void Start () {
        // The gameplay scene sets timeScale to 0 on a win or a fail; resetting it here keeps menu
        // Invokes and WaitForSeconds coroutines running.
        Time.timeScale = 1;
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        if (levleselect)
        {
            mainPanel.SetActive(false);
            TruckSelectionPanel.SetActive(false);
            LevelSelectionPanel.SetActive(true);
            // The loading overlay stays up for two seconds of scaled time before crossLoading
            // hides it.
            StartCoroutine("crossLoading");
        }
        else
        {
            if (PlayerPrefs.GetInt("removeads") == 0)
            {
                AdsManager.Instance.showBanner();
            }
            mainPanel.SetActive(true);


        }
        index = 0;
        // Each purchased truck is stored as TruckN = 1, and the matching lock button is hidden
        // when its key is set.
        if (PlayerPrefs.GetInt("Truck1") == 1)
        {
            lockButton1.SetActive(false);
        }
        if (PlayerPrefs.GetInt("Truck2") == 1)
        {
            lockButton2.SetActive(false);
        }
        if (PlayerPrefs.GetInt("Truck3") == 1)
        {
            lockButton2.SetActive(false);
        }

        ScoreText.text = PlayerPrefs.GetInt("coins").ToString();
        ScoreText.text = PlayerPrefs.GetInt("coins", 0).ToString();
        // update coins (setting)
        isSound = PlayerPrefs.GetInt("sound", 0) == 0 ? true : false; // get saved setting (Defaul Sound is ON)
        if (isSound)
        {
            soundBtn.GetComponent<Image>().sprite = soundONOff[0];
        }
        else
        {
            soundBtn.GetComponent<Image>().sprite = soundONOff[1];
            print("sound off");
        }
        // AudioListener.pause silences all audio globally, so muting holds across panel changes
        // without touching individual sources.
        AudioListener.pause = !isSound;
        // Truck0 is always marked owned, so the first vehicle never needs buying.
        PlayerPrefs.SetInt("Truck0", 1);
        // The bound is inclusive: a stored level of 3 enables buttons 0 through 3, and a missing
        // key, read as 0, enables button 0 only. The lvls grid needs at least that many children.
        for (int j = 0; j <= PlayerPrefs.GetInt("level"); j++)
        {
            Debug.Log("1111111111111 + " + PlayerPrefs.GetInt("level"));
            lvls.transform.GetChild(j).GetComponent<Button>().interactable = true;
        }
        // Cleared after use, so the next plain menu load opens on the main panel.
        levleselect = false;
        if (PlayerPrefs.GetInt("removeads") == 0)
        {
            AdsManager.Instance.showBanner();
            AdsManager.Instance.ShowInterstitail();
        }

    }

    public IEnumerator crossLoading() {
        yield return new WaitForSeconds(2.0f);
        LoadingScreenPanel.SetActive(false);
        
    }
	
    void Update()
    {
        // Rewritten from PlayerPrefs every frame, so coin changes from Buy or the video reward
        // show here within a frame, whatever those methods wrote to the label.
        ScoreText.text = PlayerPrefs.GetInt("coins").ToString();
    }

    /// <summary>
    /// Each case is a separate if, but the names are distinct, so at most one branch runs per call.
    /// </summary>
    public void Buttons(string btn_name)
    {
        if ( btn_name == "play")
        {
            ADManager.Instance.CloseAd("banner");
			GetComponent<AudioSource>().PlayOneShot(Buttonaudiclip, 1);
			TruckSelectionPanel.SetActive(true);
			mainPanel.SetActive(false);
            if (PlayerPrefs.GetInt("removeads") == 0)
			{
				AdsManager.Instance.showBanner();
			}
		}
        // Back checks panels in the order main, truck selection, level selection, settings, and
        // acts on the first active one. Main opens the quit prompt, level selection returns to
        // truck selection, and the others return to main.
        if( btn_name == "back")
        {
            ADManager.Instance.OpenAd("banner");
			GetComponent<AudioSource>().PlayOneShot(Buttonaudiclip, 1);
			if (mainPanel.activeSelf)
			{
				mainPanel.SetActive(false);
				quitPanel.SetActive(true);
                 if (PlayerPrefs.GetInt("removeads") == 0)
				 {
				     AdsManager.Instance.showBanner();
				     AdsManager.Instance.ShowInterstitail();
				 }
			}
			else if (TruckSelectionPanel.activeSelf)
			{
				TruckSelectionPanel.SetActive(false);
				mainPanel.SetActive(true);
				quitPanel.SetActive(false);
                 if (PlayerPrefs.GetInt("removeads") == 0)
				 {
				     AdsManager.Instance.showBanner();
				 }
			}
			else if (LevelSelectionPanel.activeSelf)
			{
				LevelSelectionPanel.SetActive(false);
				TruckSelectionPanel.SetActive(true);
				quitPanel.SetActive(false);
                 if (PlayerPrefs.GetInt("removeads") == 0)
				 {
				     AdsManager.Instance.showBanner();
				     AdsManager.Instance.ShowInterstitail();
				     AdsManager.Instance.ShowAppLovin();
				 }

			}
			else if (settingPanel.activeSelf)
			{
				settingPanel.SetActive(false);
				mainPanel.SetActive(true);
			}
		}
        if ( btn_name == "setting")
        {
			GetComponent<AudioSource>().PlayOneShot(Buttonaudiclip, 1);
			settingPanel.SetActive(true);
			mainPanel.SetActive(false);
		}
        if (btn_name == "quitYes")
        {
			GetComponent<AudioSource>().PlayOneShot(Buttonaudiclip, 1);
			Application.Quit();
		}
		if (btn_name == "quitNo")
        {
			GetComponent<AudioSource>().PlayOneShot(Buttonaudiclip, 1);
			quitPanel.SetActive(false);
			mainPanel.SetActive(true);
            if (PlayerPrefs.GetInt("removeads") == 0)
			{
				AdsManager.Instance.showBanner();
			}
		}
        if( btn_name == "Ok")
        {
			audio.PlayOneShot(Buttonaudiclip, 1);
			notEnoughCoinsPanel.SetActive(false);
			TruckSelectionPanel.SetActive(true);
			print("not enough coins closed");
		}
        if(btn_name == "Buy")
        {
            audio.PlayOneShot(Buttonaudiclip, 1);
			print("Buy Button should be active");
			// The price is looked up by the carousel index, so TruckPrices needs entries for
			// indexes 0 to 2. Example: 1000 coins against a price of 800 leaves 200 saved and sets
			// that index's TruckN key to 1.
			if (PlayerPrefs.GetInt("coins") >= TruckPrices[index])
			{
				PlayerPrefs.SetInt("coins", PlayerPrefs.GetInt("coins") - TruckPrices[index]);
				PlayerPrefs.SetInt("Truck" + index, 1);
				ScoreText.text = PlayerPrefs.GetInt("coins").ToString();
				if (PlayerPrefs.GetInt("Truck1") == 1)
				{
					lockButton1.SetActive(false);
				}
				if (PlayerPrefs.GetInt("Truck2") == 1)
				{
					lockButton2.SetActive(false);
				}
				playButtonTruck.SetActive(true);
				BuyButton.SetActive(false);
			}
			else
			{
				// The alert closes itself after half a second through disable_Alert, which also
				// sets the label text back.
				notEnoughCoinsPanel.SetActive(true);
				cash_not_enough.GetComponent<Text>().text = "Not Enough Coins !";
				Invoke("disable_Alert", 0.5f);
				print("not enough coins pannel");
			}
		}
        
	
        // Listeners go on before OpenAd, so the video result event reaches video_success or
        // video_fail.
        if ( btn_name == "Reward")
        {
            Debug.Log("sjfk");
            initEventOpen();
            ADManager.Instance.OpenAd(AdNames[0]);
		}
        if (btn_name == "rateUs")
        {
			GetComponent<AudioSource>().PlayOneShot(Buttonaudiclip, 1);
			print("RateButton Pressed");
			Application.OpenURL ("https://play.google.com/store/apps/details?id=com.example.game");
		}
        if ( btn_name == "more")
        {
			GetComponent<AudioSource>().PlayOneShot(Buttonaudiclip, 1);
			print("MoreButton Pressed");
		}
        if (btn_name == "sound")
        {
			GetComponent<AudioSource>().PlayOneShot(Buttonaudiclip, 1);
			isSound = !isSound;
			if (isSound)
			{
				PlayerPrefs.SetInt("sound", 0); // Saving Sound setting (Default)
				soundBtn.GetComponent<Image>().sprite = soundONOff[0];
			}
			else
			{
				PlayerPrefs.SetInt("sound", 1); // Saving Sound setting (SOUND OFF)
				soundBtn.GetComponent<Image>().sprite = soundONOff[1];
				print("sound off");
			}
			AudioListener.pause = !isSound;
		}
	}

	/// <summary>
	/// Adds 300 to the saved total; the local copy only sets the label, which Update refreshes from
	/// the saved value on the next frame.
	/// </summary>
	void VideoReward() {
		int coin = PlayerPrefs.GetInt("coins");
		PlayerPrefs.SetInt("coins", PlayerPrefs.GetInt("coins") + 300);
		coin = coin + 300;
		ScoreText.text = coin.ToString();
	}

	void disable_Alert() {
		notEnoughCoinsPanel.SetActive(false);
		cash_not_enough.GetComponent<Text>().text = "Not Enough Cash !";
	}

    /// <summary>
    /// Stores the chosen level in the static field before loading, so the gameplay scene can read
    /// mainmenu.currentlevel.
    /// </summary>
    public void levelselection (int level)
    {
        currentlevel = level;
        GetComponent<AudioSource>().PlayOneShot(Buttonaudiclip, 1);
        LoadingScreenPanel.SetActive(true);
        StartCoroutine("loadLevel");
        print(currentlevel);
        if (PlayerPrefs.GetInt("removeads") == 0)
        {
            AdsManager.Instance.showBanner();
        }
    }

    public IEnumerator loadLevel()
    {
        // Loads the scene at build index 1, then waits three seconds before hiding the overlay.
        Application.LoadLevel(1);
        yield return new WaitForSeconds(3.0f);
        LoadingScreenPanel.SetActive(false);
    }

    public void showLevelSelect()
    {
        // Same inclusive unlock as in Start, run each time level selection opens so the grid
        // matches the saved level.
        for (int i = 0; i <= PlayerPrefs.GetInt("level"); i++)
        {
            Debug.Log("1111111111111 + " + PlayerPrefs.GetInt("level"));
            lvls.transform.GetChild(i).GetComponent<Button>().interactable = true;
        }
    } 
    public void Truckselection()
    {
        showLevelSelect();
        audio.PlayOneShot(Buttonaudiclip, 1);
        // The carousel index becomes the chosen truck and stays in a static field for the gameplay
        // scene.
        currentTruck = index;
        LevelSelectionPanel.SetActive(true);
        TruckSelectionPanel.SetActive(false);
        print(currentTruck);
        if (PlayerPrefs.GetInt("removeads") == 0)
        {
            AdsManager.Instance.showBanner();
        }
    }

    /// <summary>
    /// Every press asks again whether the reward ad is ready before turning the carousel.
    /// </summary>
    public void leftRight(string direction)
    {
        IsAdready(null);
        // Outside the ad version, reward buttons and locks are hidden, and further down any truck
        // is playable without buying.
        if (!DataManager.isAdVersion)
        {
            if (rewardVideo1 != null)
            {
                rewardVideo1.gameObject.SetActive(false);
            }
            if (rewardVideo2 != null)
            {
                rewardVideo2.gameObject.SetActive(false);
            }
            if (lockButton1 != null)
            {
                lockButton1.gameObject.SetActive(false);
            }
            if (lockButton2 != null)
            {
                lockButton2.gameObject.SetActive(false);
            }
        }
        if (direction == "right")
        {
            audio.PlayOneShot(Buttonaudiclip, 1);
            index = index + 1;
        }
        else if (direction == "left")
        {
            audio.PlayOneShot(Buttonaudiclip, 1);
            index = index - 1;
        }

        // The index wraps over three trucks: right from 2 gives 3, which resets to 0, and left
        // from 0 gives −1, which resets to 2. Any other direction string leaves the index
        // unchanged but still refreshes the display.
        if (index > 2)
        {
            index = 0;
        }
        if (index < 0)
        {
            index = 2;
        }

        // All children are hidden first so only the one at index stays visible; Trucks needs at
        // least three children.
        foreach (Transform t in Trucks.transform)
        {
            t.gameObject.SetActive(false);
        }
        Trucks.transform.GetChild(index).gameObject.SetActive(true);
        if (PlayerPrefs.GetInt("Truck" + index) == 1)
        {
            playButtonTruck.SetActive(true);
            BuyButton.SetActive(false);
        }
        else
        {
            if (DataManager.isAdVersion)
            {
                BuyButton.SetActive(true);
                playButtonTruck.SetActive(false);
            }
            else
            {
                BuyButton.SetActive(false);
                playButtonTruck.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Hides the not-enough-coins panel without touching the other panels.
    /// </summary>
    public void close()
    {
        notEnoughCoinsPanel.SetActive(false);
    }

    /// <summary>
    /// Only plays the click sound.
    /// </summary>
    public void GifSniper()
    {        
        audio.PlayOneShot(Buttonaudiclip, 1);     
    }

}
