/*
 * Fills the build list so that Engine.Load(0) runs Menu and Engine.Load(1) runs Level, and each
 * builder creates its objects through Make, which parents an object and then sets its active flag.
 * Every GameObject constructor adds itself to Engine.objects, which Engine.Load clears before
 * calling the builder, so all objects made here belong to the loaded scene. No behaviour gets
 * Awake while a builder runs, because Engine.Load wakes the active hierarchies only afterwards.
 * Components and fields can therefore be set in any order after Make.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The two scenes, wired as the Inspector would: only the objects and components that the scripts
/// look up, find by tag or reach through their public fields. Builder n is scene n.
/// </summary>
public static class Scenes
{
    public static void Register()
    {
        // Clearing first keeps Menu at index 0 and Level at index 1 even when Register runs more
        // than once.
        SceneManager.buildList.Clear();
        SceneManager.buildList.Add(Menu);
        SceneManager.buildList.Add(Level);
    }

    static GameObject Make(string name, GameObject parent, bool active = true)
    {
        GameObject o = new GameObject(name);
        if (parent != null)
        {
            o.transform.parent = parent.transform;
        }
        // A new object is already active, so SetActive(true) changes nothing. SetActive(false)
        // keeps the object and everything later parented under it out of Engine.Load's wake pass.
        o.SetActive(active);
        return o;
    }

    static GameObject MakeButton(string name, GameObject parent, bool active)
    {
        GameObject o = Make(name, parent, active);
        o.AddComponent<Button>();
        return o;
    }

    static void Menu()
    {
        GameObject menu = Make("Menu", null);
        mainmenu script = menu.AddComponent<mainmenu>();
        script.audio = menu.AddComponent<AudioSource>();
        script.Buttonaudiclip = new AudioClip("click");
        GameObject canvas = Make("Canvas", null);
        script.mainPanel = Make("MainPanel", canvas, false);
        script.TruckSelectionPanel = Make("TruckSelectionPanel", canvas, false);
        script.LevelSelectionPanel = Make("LevelSelectionPanel", canvas, false);
        script.quitPanel = Make("QuitPanel", canvas, false);
        script.settingPanel = Make("SettingPanel", canvas, false);
        script.notEnoughCoinsPanel = Make("NotEnoughCoinsPanel", canvas, false);
        script.LoadingScreenPanel = Make("LoadingScreenPanel", canvas, false);
        script.cash_not_enough = Make("CashNotEnough", script.notEnoughCoinsPanel);
        script.cash_not_enough.AddComponent<Text>();
        script.ScoreText = Make("Score", canvas).AddComponent<Text>();
        script.soundBtn = Make("Sound", script.settingPanel);
        script.soundBtn.AddComponent<Image>();
        script.soundONOff = new Sprite[] { new Sprite("sound on"), new Sprite("sound off") };
        script.Trucks = Make("Trucks", null);
        for (int i = 1; i <= 3; i++)
        {
            Make("Truck" + i, script.Trucks, i == 1);
        }
        script.playButtonTruck = MakeButton("Play", script.TruckSelectionPanel, true);
        script.BuyButton = MakeButton("Buy", script.TruckSelectionPanel, false);
        script.lockButton1 = MakeButton("Lock1", script.TruckSelectionPanel, true);
        script.lockButton2 = MakeButton("Lock2", script.TruckSelectionPanel, true);
        script.rewardVideo1 = MakeButton("Reward1", script.TruckSelectionPanel, false);
        script.rewardVideo2 = MakeButton("Reward2", script.TruckSelectionPanel, false);
        script.TruckPrices = new List<int> { 0, 300, 600 };
        script.lvls = Make("lvls", script.LevelSelectionPanel);
        for (int i = 1; i <= 10; i++)
        {
            MakeButton("Level" + i, script.lvls, true).GetComponent<Button>().interactable = false;
        }
    }

    static void Level()
    {
        GameObject root = Make("GamePlay", null);
        GamePlay game = root.AddComponent<GamePlay>();
        game.audio = root.AddComponent<AudioSource>();
        game.Buttonaudiclip = new AudioClip("click");
        game.completeaudiclip = new AudioClip("complete");
        game.failaudiclip = new AudioClip("fail");
        GameObject canvas = Make("Canvas", null);
        game.GamePlayPannel = Make("GamePlayPanel", canvas);
        game.FailPannel = Make("FailPanel", canvas, false);
        game.PausePannel = Make("PausePanel", canvas, false);
        game.gearSwitch = new GameObject[] { Make("Gear1", game.GamePlayPannel), Make("Gear2", game.GamePlayPannel, false) };
        game.gearSwitchSlider = Make("GearSlider", game.GamePlayPannel).AddComponent<Slider>();
        GameObject finish = Make("FinishAnimation", canvas, false);
        GameObject fill = Make("FinishFill", finish);
        // FinishFill starts empty and sits under the inactive FinishAnimation, so it stays hidden
        // until that parent is activated.
        fill.AddComponent<Image>().fillAmount = 0;
        fill.AddComponent<Animator>();
        GameObject complete = Make("LevelCompletePanel", canvas, false);
        GameObject stop = Make("StopText", canvas, false);
        Text score = Make("Score", canvas).AddComponent<Text>();
        game.players = Make("players", null);
        for (int i = 1; i <= 3; i++)
        {
            // All three trucks carry the tag Truck but start inactive, and FindGameObjectWithTag
            // returns only an object that is active in the hierarchy, so a truck is found by tag
            // only after something activates it.
            GameObject truck = Make("Truck" + i, game.players, false);
            truck.tag = "Truck";
            PlayerScript player = truck.AddComponent<PlayerScript>();
            truck.AddComponent<RCCCarControllerV2>();
            truck.AddComponent<Rigidbody>();
            // The three trucks share one finish animation, one complete panel, one stop text and
            // one score text.
            player.finishAnimation = finish;
            player.LevelCompletePanel = complete;
            player.StopText = stop;
            player.ScoreText = score;
        }
        game.positions = Make("positions", null);
        game.LevelsLevel = Make("Levels", null);
        game.workerLevel = Make("Workers", null);
        game.workerWayPointsLevel = Make("WayPoints", null);
        for (int level = 1; level <= 10; level++)
        {
            // Level n starts at x = 100·n; for example, Start3 is at (300, 0, 0). Positions are
            // world positions and don't follow the parent, so each one is set directly.
            Vector3 start = new Vector3(100 * level, 0, 0);
            Make("Start" + level, game.positions).transform.position = start;
            Make("Level" + level, game.LevelsLevel, false);
            // Each worker sits under its own inactive Workers group, so its Movementpoints gets
            // Awake and OnEnable only when SetActive makes that group active.
            GameObject worker = Make("Worker" + level, Make("Workers" + level, game.workerLevel, false));
            worker.AddComponent<Animator>();
            Movementpoints walk = worker.AddComponent<Movementpoints>();
            walk.speed = 3;
            GameObject points = Make("WayPoints" + level, game.workerWayPointsLevel, false);
            GameObject[] ring = new GameObject[8];
            for (int p = 0; p < 8; p++)
            {
                // Appending a char to a string adds the letter, so the names run Point1a to
                // Point1h for level 1.
                ring[p] = Make("Point" + level + (char)('a' + p), points);
                double angle = p * Math.PI / 4;
                // The eight points lie 45° apart on a circle of radius 10 whose centre is 30 ahead
                // in z of the start; for level 1, p = 0 gives (110, 0, 30) and p = 2 gives (100,
                // 0, 40).
                ring[p].transform.position = start + new Vector3(10 * (float)Math.Cos(angle), 0, 30 + 10 * (float)Math.Sin(angle));
            }
            walk.pointa = ring[0];
            walk.pointb = ring[1];
            walk.pointc = ring[2];
            walk.pointd = ring[3];
            walk.pointe = ring[4];
            walk.pointf = ring[5];
            walk.pointg = ring[6];
            walk.pointh = ring[7];
            worker.transform.position = ring[0].transform.position;
        }
        GameObject camera = Make("Camera", null);
        camera.tag = "Camera";
        for (int i = 1; i <= 6; i++)
        {
            Make("Camera" + i, camera, false);
        }
        for (int i = 1; i <= 4; i++)
        {
            GameObject roller = Make("Roller" + i, null);
            // Each roller is an active root with a Rigidbody, so Engine.Frame moves it by its
            // velocity on every fixed step.
            roller.tag = "b" + i;
            roller.AddComponent<Rigidbody>();
        }
    }
}
