/*
 * Plays the game end to end: Play starts it with Program.Start, then Program.Execute runs text
 * commands ("call", "set", "wait") in order, and everything printed to the console is returned for
 * checks. The tests then read scene objects through Program.Find, saved values through
 * PlayerPrefs, and engine statics such as Time.timeScale and AudioListener.pause. All of this
 * state is static and outlives a test. The constructor resets it before each test, and later Type
 * calls carry on the same running game. Tests run one at a time because they share that state and
 * Console.Out.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The jobs of the game, played through the example's scenes and commands as a player plays them,
/// then the rules that they rest on.
/// </summary>
public class GameTests
{
    /// <summary>
    /// xUnit builds a new instance for every test, so this runs before each one and undoes whatever
    /// static state the previous test left behind.
    /// </summary>
    public GameTests()
    {
        PlayerPrefs.DeleteAll();
        // The menu statics get fixed values so the result of a test does not depend on the order
        // tests run in.
        mainmenu.currentlevel = 20;
        mainmenu.currentTruck = 0;
        mainmenu.levleselect = false;
        Time.timeScale = 1;
        AudioListener.pause = false;
        Engine.quit = false;
        // By default the ad manager reports ready and the ad version is on, so reward and buy
        // paths work; the tests that need otherwise change these after construction.
        ADManager.Instance.ready = true;
        DataManager.isAdVersion = true;
    }

    /// <summary>
    /// Starts the game as the program does, types the commands and returns what the game printed.
    /// </summary>
    static string Play(params string[] commands)
    {
        return Capture(true, commands);
    }

    /// <summary>
    /// Types the commands into the running game and returns what it printed.
    /// </summary>
    static string Type(params string[] commands)
    {
        return Capture(false, commands);
    }

    /// <summary>
    /// Everything Debug.Log prints goes through Console, so swapping in a StringWriter collects the
    /// game's output as text. When start is false, the commands act on the game left running by an
    /// earlier Play in the same test.
    /// </summary>
    static string Capture(bool start, string[] commands)
    {
        TextWriter console = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        try
        {
            if (start)
            {
                Program.Start();
            }
            foreach (string command in commands)
            {
                Program.Execute(command);
            }
        }
        finally
        {
            // Restored in finally, so a command that throws does not leave later tests writing
            // into this test's buffer.
            Console.SetOut(console);
        }
        return output.ToString();
    }

    /// <summary>
    /// Picks the first shown truck, loads the level, then lets 0.1 seconds of game time pass so the
    /// level is set up before the caller checks it.
    /// </summary>
    static void StartLevel(int level)
    {
        Play("call mainmenu Truckselection", "call mainmenu levelselection " + level, "wait 0.1");
    }

    static GameObject Find(string name)
    {
        return Program.Find(name);
    }

    /// <summary>
    /// activeSelf reads only the object's own flag, so this can be true while a parent is inactive.
    /// </summary>
    static bool On(string name)
    {
        return Find(name).activeSelf;
    }

    /// <summary>
    /// The names of the active children of an object, such as the open panels of the Canvas.
    /// </summary>
    static string Shown(string parent)
    {
        // Enumerating a Transform yields its direct children in order. Under Canvas only names
        // ending in "Panel" count, so active buttons and texts there are left out. The result is
        // space-joined, such as "Camera1 Camera6", and is empty when no child is active.
        return string.Join(" ", Find(parent).transform.Cast<Transform>().Select(t => t.gameObject)
            .Where(o => o.activeSelf && (parent != "Canvas" || o.name.EndsWith("Panel"))).Select(o => o.name));
    }

    static string TextOf(string name)
    {
        return Find(name).GetComponent<Text>().text;
    }

    /// <summary>
    /// Unset coins read as 0, because GetInt defaults to 0.
    /// </summary>
    static int Coins { get { return PlayerPrefs.GetInt("coins"); } }

    [Fact]
    public void StartRestoresTheSavedState()
    {
        PlayerPrefs.SetInt("coins", 450);
        // A saved level of 2 unlocks buttons up to Level3 but not Level4, and a saved "Truck2" of
        // 1 clears Lock2 while Lock1 stays. A sound value of 1 means sound off.
        PlayerPrefs.SetInt("level", 2);
        PlayerPrefs.SetInt("Truck2", 1);
        PlayerPrefs.SetInt("sound", 1);
        string output = Play();
        Assert.Equal("450", TextOf("Score"));
        Assert.True(Find("Level3").GetComponent<Button>().interactable);
        Assert.False(Find("Level4").GetComponent<Button>().interactable);
        Assert.True(On("Lock1"));
        Assert.False(On("Lock2"));
        Assert.Equal("sound off", Find("Sound").GetComponent<Image>().sprite.name);
        Assert.True(AudioListener.pause);
        Assert.Contains("AdsManager: banner", output);
        Assert.Equal("MainPanel", Shown("Canvas"));
    }

    [Fact]
    public void NextFromALevelOpensLevelSelection()
    {
        // After the level's Next button and 2 seconds, the menu scene (0) is back on level
        // selection and the levleselect flag has been reset to false.
        Play("call mainmenu Truckselection", "call mainmenu levelselection 1", "call GamePlay NextButton", "wait 2");
        Assert.Equal(0, Application.loadedLevel);
        Assert.Equal("LevelSelectionPanel", Shown("Canvas"));
        Assert.False(mainmenu.levleselect);
    }

    [Fact]
    public void PanelsOpenAndBackWalksThemBack()
    {
        Play("call mainmenu Buttons play");
        Assert.Equal("TruckSelectionPanel", Shown("Canvas"));
        // Back from level selection returns to truck selection, back from there to the main panel,
        // and back from the main panel opens the quit prompt.
        Type("call mainmenu Truckselection", "call mainmenu Buttons back");
        Assert.Equal("TruckSelectionPanel", Shown("Canvas"));
        Type("call mainmenu Buttons back");
        Assert.Equal("MainPanel", Shown("Canvas"));
        Type("call mainmenu Buttons back");
        Assert.Equal("QuitPanel", Shown("Canvas"));
        Type("call mainmenu Buttons quitNo");
        Assert.Equal("MainPanel", Shown("Canvas"));
        Type("call mainmenu Buttons setting");
        Assert.Equal("SettingPanel", Shown("Canvas"));
        Type("call mainmenu Buttons back");
        Assert.Equal("MainPanel", Shown("Canvas"));
    }

    [Fact]
    public void QuitYesQuits()
    {
        Play("call mainmenu Buttons quitYes");
        Assert.True(Engine.quit);
    }

    [Fact]
    public void ArrowsShowOneTruckAndItsButtons()
    {
        // Moving right from the first truck shows the second, which is locked, so Buy and both
        // reward buttons show in place of Play.
        Play("call mainmenu Buttons play", "call mainmenu leftRight right");
        Assert.Equal("Truck2", Shown("Trucks"));
        Assert.True(On("Buy"));
        Assert.False(On("Play"));
        Assert.True(On("Reward1") && On("Reward2"));
        Type("call mainmenu leftRight left");
        Assert.Equal("Truck1", Shown("Trucks"));
        Assert.True(On("Play"));
        Assert.False(On("Buy"));
    }

    [Fact]
    public void BuyTakesThePriceOrSaysNotEnough()
    {
        PlayerPrefs.SetInt("coins", 500);
        Play("call mainmenu Buttons play", "call mainmenu leftRight right", "call mainmenu Buttons Buy");
        // 500 coins minus the second truck's price leaves 200, and the purchase is saved under
        // "Truck1", matching Lock1.
        Assert.Equal(200, Coins);
        Assert.Equal(1, PlayerPrefs.GetInt("Truck1"));
        Assert.False(On("Lock1"));
        Assert.True(On("Play"));
        Assert.False(On("Buy"));
        Type("call mainmenu leftRight right", "call mainmenu Buttons Buy");
        // The third truck costs more than the 200 left. After 0.5 seconds the panel closes and its
        // text has changed, while Ok and close both return to truck selection without charging.
        Assert.True(On("NotEnoughCoinsPanel"));
        Assert.Equal("Not Enough Coins !", TextOf("CashNotEnough"));
        Type("wait 0.5");
        Assert.False(On("NotEnoughCoinsPanel"));
        Assert.Equal("Not Enough Cash !", TextOf("CashNotEnough"));
        Type("call mainmenu Buttons Buy", "call mainmenu Buttons Ok");
        Assert.Equal("TruckSelectionPanel", Shown("Canvas"));
        Type("call mainmenu Buttons Buy", "call mainmenu close");
        Assert.Equal("TruckSelectionPanel", Shown("Canvas"));
        Assert.Equal(200, Coins);
    }

    [Fact]
    public void AFinishedRewardVideoAdds300Coins()
    {
        // One finished reward video takes coins from 0 to 300 and updates the Score text at once.
        Play("call mainmenu Buttons Reward");
        Assert.Equal(300, Coins);
        Assert.Equal("300", TextOf("Score"));
    }

    [Fact]
    public void SoundSwitchesOffAndOn()
    {
        Play("call mainmenu Buttons sound");
        // Each press flips the saved value between 1 (off, listener paused) and 0 (on, listener
        // running).
        Assert.Equal(1, PlayerPrefs.GetInt("sound"));
        Assert.Equal("sound off", Find("Sound").GetComponent<Image>().sprite.name);
        Assert.True(AudioListener.pause);
        Type("call mainmenu Buttons sound");
        Assert.Equal(0, PlayerPrefs.GetInt("sound"));
        Assert.Equal("sound on", Find("Sound").GetComponent<Image>().sprite.name);
        Assert.False(AudioListener.pause);
    }

    [Fact]
    public void RateUsOpensTheStoreAndTheOthersClick()
    {
        Play();
        string output = Type("call mainmenu Buttons rateUs", "call mainmenu Buttons more", "call mainmenu GifSniper");
        Assert.Contains("OpenURL https://play.google.com/store/apps/details?id=com.example.game", output);
        // The rate-us button opens the store page, and each of the three buttons plays exactly one
        // click.
        Assert.Equal(3, output.Split('\n').Count(l => l.Trim() == "sound: click"));
    }

    [Fact]
    public void TruckSelectionKeepsTheShownTruck()
    {
        PlayerPrefs.SetInt("Truck1", 1);
        Play("call mainmenu Buttons play", "call mainmenu leftRight right", "call mainmenu Truckselection");
        // The shown truck's zero-based index, here 1 for the second truck, becomes the chosen one,
        // and Level1 is open with no saved level.
        Assert.Equal(1, mainmenu.currentTruck);
        Assert.Equal("LevelSelectionPanel", Shown("Canvas"));
        Assert.True(Find("Level1").GetComponent<Button>().interactable);
    }

    [Fact]
    public void LevelSelectionLoadsTheLevel()
    {
        Play("call mainmenu Truckselection", "call mainmenu levelselection 4");
        // The level scene (1) and the level number are set at once, without any wait.
        Assert.Equal(1, Application.loadedLevel);
        Assert.Equal(4, mainmenu.currentlevel);
    }

    [Fact]
    public void StartPlacesTheChosenTruckInTheLevel()
    {
        PlayerPrefs.SetInt("Truck1", 1);
        Play("call mainmenu Buttons play", "call mainmenu leftRight right", "call mainmenu Truckselection", "call mainmenu levelselection 3", "wait 0.1");
        GameObject truck = GameObject.FindGameObjectWithTag("Truck");
        // The chosen truck is unparented and moved to the level's start point. Only that level's
        // level, workers and waypoints children are active, and level 3 uses Camera2.
        Assert.Equal("Truck2", truck.name);
        Assert.Null(truck.transform.parent);
        Assert.Equal(Find("Start3").transform.position, truck.transform.position);
        Assert.Equal("Level3", Shown("Levels"));
        Assert.Equal("Workers3", Shown("Workers"));
        Assert.Equal("WayPoints3", Shown("WayPoints"));
        Assert.Equal("Camera2", Shown("Camera"));
    }

    [Fact]
    public void ParkingSlowlyCompletesTheLevel()
    {
        StartLevel(2);
        // A speed of 3 inside the finish line starts the finish animation, and filling FinishFill
        // to 1 completes the level.
        Type("set Truck1 RCCCarControllerV2 speed 3", "call PlayerScript OnTriggerStay FinishLine");
        Assert.True(On("FinishAnimation"));
        Type("set FinishFill Image fillAmount 1", "wait 0.1");
        // Finishing level 2 saves 2 and adds 300 coins. The car is stopped and disabled, and time
        // keeps running for 3 more seconds before scale drops to 0.
        Assert.Equal(2, PlayerPrefs.GetInt("level"));
        Assert.Equal(300, Coins);
        Assert.Equal("300", TextOf("Score"));
        Assert.Equal("LevelCompletePanel", Shown("Canvas"));
        Assert.Equal("Camera1 Camera6", Shown("Camera"));
        RCCCarControllerV2 car = Find("Truck1").GetComponent<RCCCarControllerV2>();
        Assert.Equal(0, car.speed);
        Assert.False(car.enabled);
        Assert.Equal(1, Time.timeScale);
        Type("wait 3");
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void FinishIsCancelledWhenFastAndHiddenOnLeaving()
    {
        StartLevel(1);
        // A speed of 6 is too fast and 5 is accepted, so the limit lies between them. Leaving the
        // line hides the animation again.
        Type("set Truck1 RCCCarControllerV2 speed 6", "call PlayerScript OnTriggerStay FinishLine");
        Assert.False(On("FinishAnimation"));
        Type("set Truck1 RCCCarControllerV2 speed 5", "call PlayerScript OnTriggerStay FinishLine");
        Assert.True(On("FinishAnimation"));
        Type("call PlayerScript OnTriggerExit FinishLine");
        Assert.False(On("FinishAnimation"));
    }

    [Fact]
    public void ReplayingALowerLevelKeepsTheSavedLevel()
    {
        PlayerPrefs.SetInt("level", 5);
        StartLevel(2);
        Type("call PlayerScript OnTriggerStay FinishLine", "set FinishFill Image fillAmount 1", "wait 0.1");
        // The saved level only grows, so finishing level 2 with 5 saved keeps 5, but the 300 coins
        // are still awarded.
        Assert.Equal(5, PlayerPrefs.GetInt("level"));
        Assert.Equal(300, Coins);
    }

    [Fact]
    public void HittingTheEnvironmentFailsTheLevel()
    {
        StartLevel(1);
        // A collision with an object tagged or named environment fails the level, plays the fail
        // sound and shows an interstitial.
        string output = Type("call PlayerScript OnCollisionEnter environment");
        Assert.Equal("FailPanel", Shown("Canvas"));
        Assert.Equal(0, Time.timeScale);
        Assert.Contains("sound: fail", output);
        Assert.Contains("AdsManager: interstitial", output);
    }

    [Fact]
    public void TheFailPanelStopsTimeAndShowsOnce()
    {
        StartLevel(1);
        string output = Type("call GamePlay GameFailPanel");
        Assert.True(On("FailPanel"));
        Assert.Equal(0, Time.timeScale);
        // Resuming and then reaching a fail point stops time again but does not repeat the fail
        // sound, so the panel's sound plays once per level.
        output += Type("call GamePlay resumeButton", "call PlayerScript OnTriggerEnter FailPoint");
        Assert.Single(output.Split('\n'), l => l.Trim() == "sound: fail");
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void APanelPointShowsTheStopText()
    {
        StartLevel(1);
        Type("call PlayerScript OnTriggerEnter PannelPoint");
        Assert.True(On("StopText"));
    }

    [Fact]
    public void RollPointsPushTheRollers()
    {
        StartLevel(1);
        // The first 2 seconds let the level settle before the truck sits in each roll point. One
        // second later, rollers 1 and 3 have moved along +z, roller 2 along -x and roller 4 along
        // +x.
        Type("wait 2", "call PlayerScript OnTriggerStay RollPoint1", "call PlayerScript OnTriggerStay RollPoint2",
            "call PlayerScript OnTriggerStay RollPoint3", "call PlayerScript OnTriggerStay RollPoint4", "wait 1");
        Assert.True(Find("Roller1").transform.position.z > 1);
        Assert.True(Find("Roller2").transform.position.x < -0.5f);
        Assert.True(Find("Roller3").transform.position.z > 1);
        Assert.True(Find("Roller4").transform.position.x > 0.5f);
    }

    [Fact]
    public void PauseAndResume()
    {
        StartLevel(1);
        Type("call GamePlay GamePauseButton");
        Assert.Equal("PausePanel", Shown("Canvas"));
        Assert.Equal(0, Time.timeScale);
        Type("call GamePlay resumeButton");
        Assert.Equal("GamePlayPanel", Shown("Canvas"));
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void TheGearFollowsTheSlider()
    {
        StartLevel(1);
        // Slider value 1 selects Gear2 and 0 selects Gear1. GearSlider stays listed because it is
        // always active.
        Type("set GearSlider Slider value 1", "call GamePlay SwitchGear");
        Assert.Equal("Gear2 GearSlider", Shown("GamePlayPanel"));
        Type("set GearSlider Slider value 0", "call GamePlay SwitchGear");
        Assert.Equal("Gear1 GearSlider", Shown("GamePlayPanel"));
    }

    [Fact]
    public void RestartReloadsAndMainMenuLeaves()
    {
        StartLevel(1);
        // Restart after a fail reloads scene 1 with time scale back to 1, and MainMenu returns to
        // the menu's main panel.
        Type("call PlayerScript OnTriggerEnter FailPoint", "call GamePlay Restart", "wait 0.1");
        Assert.Equal(1, Application.loadedLevel);
        Assert.Equal("GamePlayPanel", Shown("Canvas"));
        Assert.Equal(1, Time.timeScale);
        Type("call GamePlay MainMenu", "wait 0.1");
        Assert.Equal("MainPanel", Shown("Canvas"));
    }

    [Fact]
    public void WorkersWalkTheirWaypointsAround()
    {
        StartLevel(1);
        Movementpoints worker = Find("Worker1").GetComponent<Movementpoints>();
        string route = "";
        // 1500 frames at 1/60 s make 25 seconds of game time. Each frame maps the one true target
        // flag to a letter 'a' to 'h' and records it when it changes, so "bcdefghab" means the
        // worker goes from B to H, wraps to A and starts again.
        for (int frame = 0; frame < 1500; frame++)
        {
            bool[] flags = { worker.pA, worker.pB, worker.pC, worker.pD, worker.pE, worker.pF, worker.pG, worker.pH };
            string target = ((char)('a' + Array.IndexOf(flags, true))).ToString();
            if (!route.EndsWith(target))
            {
                route += target;
            }
            Engine.Run(1f / 60);
        }
        Assert.StartsWith("bcdefghab", route);
    }

    [Fact]
    public void PassingNearAnyWaypointJumpsToTheNext()
    {
        StartLevel(1);
        Movementpoints worker = Find("Worker1").GetComponent<Movementpoints>();
        Assert.True(worker.pB);
        // The worker is put half a unit off waypoint E while its target is still B. One frame
        // later its target is F and both B and E are cleared, so nearness to any waypoint advances
        // it.
        worker.transform.position = Find("Point1e").transform.position + new Vector3(0.5f, 0, -0.5f);
        Engine.Run(1f / 60);
        Assert.True(worker.pF);
        Assert.False(worker.pB || worker.pE);
    }

    [Fact]
    public void TheTruckIndexWrapsBothWays()
    {
        // There are three trucks, so left from the first wraps to Truck3 and right from the third
        // wraps back to Truck1.
        Play("call mainmenu Buttons play", "call mainmenu leftRight left");
        Assert.Equal("Truck3", Shown("Trucks"));
        Type("call mainmenu leftRight right");
        Assert.Equal("Truck1", Shown("Trucks"));
    }

    [Fact]
    public void AFailedOrUnreadyRewardVideoGivesNothing()
    {
        Play("call mainmenu Buttons play", "call mainmenu leftRight right");
        ADManager.Instance.ready = false;
        // With ads not ready, the third truck shows no reward buttons and pressing Reward adds no
        // coins.
        Type("call mainmenu leftRight right", "call mainmenu Buttons Reward");
        Assert.False(On("Reward1") || On("Reward2"));
        Assert.Equal(0, Coins);
        Assert.Equal("0", TextOf("Score"));
    }

    [Fact]
    public void OutsideTheAdVersionEveryTruckPlays()
    {
        // Outside the ad version, even a truck never bought shows Play, with no lock, reward or
        // buy button.
        DataManager.isAdVersion = false;
        Play("call mainmenu Buttons play", "call mainmenu leftRight right");
        Assert.False(On("Lock1") || On("Lock2") || On("Reward1") || On("Reward2") || On("Buy"));
        Assert.True(On("Play"));
    }

    [Theory]
    [InlineData(1, "")]
    [InlineData(8, "Camera1")]
    public void LevelsMapToCameraChildren(int level, string cameras)
    {
        // Level 1 turns on no camera children and level 8 turns on Camera1.
        StartLevel(level);
        Assert.Equal(cameras, Shown("Camera"));
    }
}
