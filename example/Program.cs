// The host's part, which Unity plays in the game: it loads a scene, builds the objects that the scene
// file would hold with their inspector fields, runs frames and presses what a player presses.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    static GameObject Make(string name, GameObject parent = null)
    {
        GameObject g = new GameObject(name);
        // A null parent leaves the object at the root, and Application.LoadLevel kills only root
        // objects, whose children die with them.
        g.transform.parent = parent?.transform;
        return g;
    }
    /// <summary>
    /// Builds a fresh object named name, under parent if one is given, and returns the one
    /// component added to it.
    /// </summary>
    static T Add<T>(string name, GameObject parent = null) where T : Component, new() => Make(name, parent).AddComponent<T>();
    // A panel that starts hidden, shown by its UITween of the same name.
    static GameObject Panel(string name, GameObject parent = null)
    {
        GameObject panel = Add<UITween>(name, parent).gameObject;
        panel.transform.localScale = Vector3.zero;
        return panel;
    }

    /// <summary>
    /// The scene is loaded before anything is built, since LoadLevel kills every root object that
    /// is not kept and would take the new ones with it.
    /// </summary>
    public static Cover Cover()
    {
        Application.LoadLevel("Cover");
        Cover cover = Add<Cover>("Cover");
        cover.gameObject.AddComponent<UITween>();
        cover.sound = Add<Toggle>("Sound");
        cover.music = Add<Toggle>("Music");
        Add<BGMStayCtrl>("BGM");
        // Coins gets its label from a separate root object, which Main later finds by the name
        // CoinsText.
        Add<Coins>("Coins").text = Add<Text>("CoinsText");
        Panel("Setting");
        return cover;
    }

    public static CarParkGameRule Level()
    {
        Application.LoadLevel("Scene1");
        GameObject level = Make("Level");
        GameObject start = Make("CarStartPoint", level);
        start.transform.position = new Vector3(0, 0, -20);
        // Euler(0, 90, 0) turns the forward axis (0, 0, 1) to (1, 0, 0), so the start point faces
        // along +x.
        start.transform.rotation = Quaternion.Euler(new Vector3(0, 90, 0));
        Make("MissionPoint", level).tag = "MissionPoint";
        // global:: is needed because inside Program the name Main means Program's own Main method;
        // with the default nowlevel of 1 the path is Level/Level1. Resources.Add takes level and
        // its children out of the scene, so they are neither found nor run until the asset is
        // instantiated.
        Resources.Add("Level/Level" + global::Main.Sington().GetUserData().nowlevel, level);
        GameObject bus = Make("Bus");
        bus.AddComponent<RCCCarControllerV2>();
        bus.AddComponent<Rigidbody>();
        Add<DanJiaCtrl>("DanJia", bus).gameObject.AddComponent<Animator>();
        Resources.Add("Bus/1", bus);
        Resources.Add("Tip3", Make("Tip3"));

        SmoothFollow camera = Add<SmoothFollow>("Camera");
        // Distance and height grow with the index: Camera1 gets 6 and 3, Camera3 8 and 8, Camera2
        // 10 and 13, and Dead 12 and 18.
        camera.views = new[] { "Camera1", "Camera3", "Camera2", "Dead" }
            .Select((n, i) => new SmoothFollow.View { name = n, distance = 6 + 2 * i, height = 3 + 5 * i }).ToArray();
        camera.fade = Add<SpriteRenderer>("Fade", camera.gameObject);
        // Alpha 0 keeps the black sprite invisible until a fade raises it.
        camera.fade.color = new Color(0, 0, 0, 0);

        CarParkUICtrl ui = Add<CarParkUICtrl>("UI");
        ui.gameTimeText = Add<Text>("Time");
        ui.goodText = Add<Text>("Goods");
        ui.infoText = Add<Text>("ShowInfo");
        ui.infoText.gameObject.AddComponent<UITween>();
        ui.pause = Panel("Pause");
        ui.fail = Panel("Fail");
        ui.win = Panel("win");
        // Inactive panels also hide their children from GameObject.Find and the frame loop, since
        // an object is active only while every parent is.
        foreach (GameObject panel in new[] { ui.pause, ui.fail, ui.win }) panel.SetActive(false);
        foreach (string name in new[] { "winOver", "winOverButton", "Star1", "Star2", "Star3" }) Panel(name, ui.win);
        ui.starBonue = Add<Text>("StarBonus", ui.win);
        ui.timeBonus = Add<Text>("GoodsBonus", ui.win);
        ui.totalBonus = Add<Text>("TotalBonus", ui.win);
        ui.starInfo = Add<Text>("StarInfo", ui.win);
        ui.timeInfo = Add<Text>("GoodsInfo", ui.win);
        ui.blackmask = Make("BlackMask");
        ui.ctrls = new[] { Make("Buttons"), Make("Wheel") };
        Panel("Door");
        Add<UITween>("OpenBusDoor");

        CarParkGameRule rule = Add<CarParkGameRule>("GameRule");
        rule.followCamera = camera;
        rule.uiCtrl = ui;
        // The rule and the UI point at each other, so either can be reached from the other.
        ui.gameRule = rule;
        rule.cameraList = new[] { "Camera1", "Camera3" };
        rule.peoples = new[] { new Material(), new Material(), new Material() };
        rule.skinList = Enumerable.Range(1, 4).Select(i => new Texture { name = "Skin" + i }).ToList();

        BusParkMission stop = Add<BusParkMission>("BusStop");
        stop.info = Add<BusRoadInfo>("Road", stop.gameObject);
        stop.info.list = new[] { Make("Point0", stop.info.gameObject).transform, Make("Point1", stop.info.gameObject).transform };
        stop.info.list[0].position = new Vector3(5, 0, 0);
        stop.info.list[1].position = new Vector3(5, 0, 4);
        Make("ParkArea", stop.gameObject);
        stop.list = new List<DancePeople>();
        // Two passengers, People1 and People2, each get their own Animator and a child Police
        // Animator.
        for (int i = 1; i <= 2; i++)
        {
            DancePeople people = Add<DancePeople>("People" + i, stop.gameObject);
            people.danceArray = new[] { "Dance1", "Dance2" };
            people.people = people.gameObject.AddComponent<Animator>();
            people.police = Add<Animator>("Police", people.gameObject);
            stop.list.Add(people);
        }
        return rule;
    }

    public static void Main()
    {
        Cover cover = Cover();
        // One second is 50 frames of 0.02 s; the first frame calls Awake and then Start on every
        // behaviour built so far.
        Engine.Step(1);
        Console.WriteLine("Coins: " + GameObject.Find("CoinsText").GetComponent<Text>().text);
        // OnPlayer is pressed as the player would press it; 2.5 s, which is 125 frames, then pass
        // before the loaded scene's name is printed.
        cover.OnPlayer();
        Engine.Step(2.5f);
        Console.WriteLine("Play leads to " + Application.loadedLevelName);

        CarParkGameRule rule = Level();
        CarParkUICtrl ui = rule.uiCtrl;
        Engine.Step(3);
        Console.WriteLine("Time " + ui.gameTimeText.text + ", goods " + ui.goodText.text);
        // SendMessage calls Over on every behaviour of the BusStop object that has such a method,
        // the BusParkMission among them.
        GameObject.Find("BusStop").SendMessage("Over");
        Engine.Step(3);
        Console.WriteLine("Passenger boarded: time " + ui.gameTimeText.text + ", goods " + ui.goodText.text);
        // The sender is null; the notice reaches every observer that registered for
        // MissionComplete and still exists.
        NotificationCenter.DefaultCenter.PostNotification(null, "MissionComplete");
        // Five seconds is 250 frames; tweens run on unscaled time, so they advance even while the
        // time scale is 0.
        Engine.Step(5);
        Console.WriteLine("Win: stars " + ui.starInfo.text + " = " + ui.starBonue.text + ", goods " + ui.timeInfo.text
            + " = " + ui.timeBonus.text + ", total " + ui.totalBonus.text);
    }
}
