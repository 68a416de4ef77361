/*
 * Handles this vehicle's level events: parking on the finish line, fail triggers and collisions,
 * and the rolling obstacles it sets in motion. Triggers and collisions raise flags, and
 * FixedUpdate reads them. Each physics step it pushes the tagged roller bodies, and it calls
 * LevelComplete once the finish animation's fill is full while a slow stop is armed. LevelComplete
 * saves progress and coins to PlayerPrefs for the menu to read, swaps the UI, disables the car
 * controller and freezes time three seconds later.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerScript : MonoBehaviour {

    public GameObject finishAnimation;
    public GameObject LevelCompletePanel;

    public GameObject roller1;
    public GameObject roller2;
    public GameObject roller3;
    public GameObject roller4;

    public bool roll1;
    public bool roll2;
    public bool roll3;
    public bool roll4;

   

    public float speed1 = 4f;
    public float speed2 = 2f;

    /// <summary>
    /// Static, so the value is shared by every instance; Start resets it to zero, so it counts only
    /// coins earned since this scene began, while the saved total lives in the coins preference.
    /// </summary>
    public static int coins;
    public Text ScoreText;

    public bool LevelCompletebool;

    public GameObject StopText;
	// Use this for initialization
	void Start () {
        coins = 0;
        // Rollers are looked up by tag two seconds after Start; until then the roller fields keep
        // whatever the inspector assigned.
        Invoke("Roller", 2);
        roll1 = false;
        roll2 = false;
        LevelCompletebool = false;
        ScoreText.text = coins.ToString();
    }

    void Roller()
    {
        roller1 = GameObject.FindGameObjectWithTag("b1");
        roller2 = GameObject.FindGameObjectWithTag("b2");
        roller3 = GameObject.FindGameObjectWithTag("b3");
        roller4 = GameObject.FindGameObjectWithTag("b4");
    }
	
	// Update is called once per frame
	void FixedUpdate () {
        // All three conditions are needed: the fill must be full, the panel must not already be
        // showing, and a slow stop must have armed LevelCompletebool. LevelComplete opens the
        // panel and clears the flag, so it runs once per arming.
        if (finishAnimation.transform.GetChild(0).GetComponent<Image>().fillAmount >= 1.0f && LevelCompletePanel.activeSelf == false && LevelCompletebool == true) {
            LevelComplete();
            print("boollll true");
        }

        if (roll1)
        {
            // Each flag applies force every physics step while it stays true. After a roll point
            // is touched, nothing in this class clears its flag. The push direction comes from
            // this vehicle's own axes, not the roller's.
            roller1.GetComponent<Rigidbody>().AddForce(transform.forward * speed1);
        }
        if (roll2)
        {
            roller2.GetComponent<Rigidbody>().AddForce(-transform.right * speed2);
        }
        if (roll3)
        {
            roller3.GetComponent<Rigidbody>().AddForce(transform.forward * speed1);
        }
        if (roll4)
        {
            roller4.GetComponent<Rigidbody>().AddForce(transform.right * speed2);
        }
    }

    void OnTriggerStay(Collider col) {
        if (col.gameObject.tag == "FinishLine") {
            print("Level Complete");
            // OnTriggerStay fires every physics step while overlapping, so speed is re-checked
            // continuously: dropping to 5 or below starts the finish animation and arms
            // completion, and speeding up again hides it.
            if (GetComponent<RCCCarControllerV2>().speed <= 5)
            {
                print("going to over game");
                
                finishAnimation.SetActive(true);
                finishAnimation.transform.GetChild(0).GetComponent<Animator>().SetTrigger("OnFinish");
                LevelCompletebool = true;
                print("DEstroy information About Parking Pannel  here in 2 to 3 sec.");
            }
            else
            {
                finishAnimation.SetActive(false);
                finishAnimation.transform.GetChild(0).GetComponent<Animator>().SetTrigger("outFinish");
                print("Speed is High");
            }
        }
        if (col.gameObject.tag == "RollPoint1")
        {

            roll1 = true;

        }
        if (col.gameObject.tag == "RollPoint2")
        {

            roll2 = true;

        }
        if (col.gameObject.tag == "RollPoint3")
        {

            roll3 = true;

        }
        if (col.gameObject.tag == "RollPoint4")
        {

            roll4 = true;

        }
    }
    void OnTriggerExit(Collider obj)
    {
        if (obj.gameObject.tag == "FinishLine")
        {
            finishAnimation.SetActive(false);
            finishAnimation.transform.GetChild(0).GetComponent<Animator>().SetTrigger("outFinish");
        }
    }

    public void LevelComplete()
    {
        print("Game Complete");
        ADManager.Instance.OpenAd("level_win");
        // The stored level only grows: it is rewritten only when the level just finished is at or
        // beyond it. mainmenu enables level buttons up to that stored index.
        if (mainmenu.currentlevel >= PlayerPrefs.GetInt("level"))
        {
            PlayerPrefs.SetInt("level", mainmenu.currentlevel);
            Debug.Log(mainmenu.currentlevel);
            print("Level" + mainmenu.currentlevel);
            
        }
        // 300 coins go both to the saved total and to this scene's counter, which is what
        // ScoreText shows.
        PlayerPrefs.SetInt("coins", PlayerPrefs.GetInt("coins") + 300);
        coins = coins + 300;
        ScoreText.text = coins.ToString();
        LevelCompletePanel.SetActive(true);
        
       
        GameObject.FindGameObjectWithTag("Camera").transform.GetChild(5).gameObject.SetActive(true);
        GetComponent<RCCCarControllerV2>().speed = 0;
        GetComponent<RCCCarControllerV2>().enabled = false;
        GamePlay.instance.GamePlayPannel.SetActive(false);
        if (PlayerPrefs.GetInt("removeads") == 0)
        {
            AdsManager.Instance.showBanner();
            AdsManager.Instance.ShowInterstitail();
            AdsManager.Instance.ShowAppLovin();
        }
        LevelCompletebool = false;
        // Invoke counts scaled time, so the freeze lands three seconds after completion, giving
        // the panel and camera child time to appear first.
        Invoke("TimeScale", 3);


    }

    public void TimeScale() {
        Time.timeScale = 0;
    }

    public void OnTriggerEnter(Collider col) {
        if (col.gameObject.tag == "FailPoint")
        {
            print("GameOver");
            GamePlay.instance.GameFailPanel();
            // A timeScale of 0 halts physics and scaled-time Invokes; mainmenu.Start sets it back
            // to 1.
            Time.timeScale = 0;
        }

        if (col.gameObject.tag == "PannelPoint")
        {
            StopText.SetActive(true);
            print("Show Pannel about maintain your speed below 5 and park in the finish point");
        }
    }


    public void OnCollisionEnter(Collision coll) {
        if (coll.gameObject.tag == "environment")
        {
            print("gameover on collision");
            GamePlay.instance.GameFailPanel();
            Time.timeScale = 0;
        }

    }

}
