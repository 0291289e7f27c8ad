// The host: does what Unity and the game's saved scenes would. It registers the two scenes in
// build order, builds them in code, loads the main menu and runs frames on typed commands.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Console driver for the game: Start registers both scenes and loads the menu, and Main then
/// passes each input line to Execute, which advances frames or acts on objects by name.
/// </summary>
public static class GameHost
{
    /// <summary>
    /// Runs until a quit is requested or input ends. Any exception a command throws is printed, and
    /// the next line is read. Such exceptions include a missing word, an unparsable number or an
    /// unknown object.
    /// </summary>
    public static void Main()
    {
        Start();
        // The quit flag is tested before reading, so a quit raised by the last command ends the
        // loop without waiting for another line.
        for (string line; !StandIn.QuitRequested && (line = Console.ReadLine()) != null; )
        {
            try { Execute(line); }
            catch (Exception e) { Console.WriteLine(e.Message); }
        }
    }

    public static void Start()
    {
        StandIn.Reset();
        // Scenes are registered in the order of the Scenes enum, MainMenu then GamePlay, so each
        // scene's index equals its enum value and index 0 below is the main menu.
        StandIn.AddScene("MainMenu", BuildMainMenu);
        StandIn.AddScene("GamePlay", BuildGamePlay);
        // Loads the main menu by index and runs one frame before any command is read.
        SceneManager.LoadScene(0);
        StandIn.Frame();
    }

    // wait S | click OBJECT METHOD [ARG] | touch A B | press KEY | show
    public static void Execute(string line)
    {
        // Empty entries are dropped, so runs of spaces don't shift the words. A blank line gives
        // no words, FirstOrDefault returns null, and the null case does nothing.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        switch (words.FirstOrDefault())
        {
            case null: break;
            case "wait":
                // Seconds become a whole number of frames by rounding seconds / FrameTime. With a
                // FrameTime of 0.02, "wait 0.5" runs 25 frames and "wait 0.005" runs none. The
                // invariant culture reads a dot as the decimal point whatever the locale, and a
                // quit request stops the wait early.
                for (int frames = (int)Math.Round(float.Parse(words[1], CultureInfo.InvariantCulture) / StandIn.FrameTime); frames > 0 && !StandIn.QuitRequested; frames--)
                    StandIn.Frame();
                break;
            // The optional fourth word is passed as the message argument, or null when absent.
            // SendMessage uses its default RequireReceiver here, so a method no behaviour on the
            // object has is logged as an error.
            case "click": Active(words[1]).SendMessage(words[2], words.ElementAtOrDefault(3)); break;
            case "touch": Touch(Active(words[1]), Active(words[2])); break;
            // Key names parse case-insensitively; an unknown name throws, and Main prints the
            // message.
            case "press": StandIn.Press(Enum.Parse<KeyCode>(words[1], true)); break;
            // Starts from the active scene's root objects; Show recurses into their children.
            case "show": Show(SceneManager.GetActiveScene().GetRootGameObjects(), ""); break;
            default: Console.WriteLine("commands: wait S, click OBJECT METHOD [ARG], touch A B, press KEY, show"); break;
        }
    }

    /// <summary>
    /// Find only returns objects active in the hierarchy, so an object that is inactive, or under
    /// an inactive parent, counts as missing. The exception reaches Main, which prints it.
    /// </summary>
    static GameObject Active(string name)
    {
        return GameObject.Find(name) ?? throw new ArgumentException("no active object named " + name);
    }

    // A contact: each object gets OnTriggerEnter with the other's collider.
    static void Touch(GameObject a, GameObject b)
    {
        Collider colliderA = a.GetComponent<Collider>(), colliderB = b.GetComponent<Collider>();
        // Both sides need a collider that exists and is enabled. A missing component compares
        // equal to null, and the contact is then refused with a message instead of half-delivered.
        if (colliderA == null || colliderB == null || !colliderA.enabled || !colliderB.enabled)
        {
            Console.WriteLine("no contact: " + a.name + " and " + b.name + " need enabled colliders");
            return;
        }
        // Each side gets the other's collider, a first. DontRequireReceiver keeps an object with
        // no OnTriggerEnter from being reported as an error.
        a.SendMessage("OnTriggerEnter", colliderB, SendMessageOptions.DontRequireReceiver);
        b.SendMessage("OnTriggerEnter", colliderA, SendMessageOptions.DontRequireReceiver);
    }

    static void Show(GameObject[] objects, string indent)
    {
        // Inactive objects are skipped together with their whole subtree, because the recursion
        // happens only inside this loop.
        foreach (GameObject o in objects.Where(o => o.activeSelf))
        {
            Text text = o.GetComponent<Text>();
            CanvasGroup group = o.GetComponent<CanvasGroup>();
            Image image = o.GetComponent<Image>();
            Light light = o.GetComponent<Light>();
            Animator animator = o.GetComponent<Animator>();
            // Each test uses Object's bool conversion, so an absent component adds nothing to the
            // line. A panel whose CanvasGroup has alpha 0 and no other listed component prints
            // just its name and " alpha 0".
            Console.WriteLine(indent + o.name
                + (text ? " text \"" + text.text + "\"" : "")
                + (group ? " alpha " + group.alpha : "")
                + (image ? " fill " + image.fillAmount : "")
                + (light ? " intensity " + light.intensity : "")
                + (animator ? " animator " + (animator.enabled ? "on" : "off") : ""));
            // Children are listed beneath their parent, two spaces deeper.
            Show(Enumerable.Range(0, o.transform.childCount).Select(i => o.transform.GetChild(i).gameObject).ToArray(), indent + "  ");
        }
    }

    /// <summary>
    /// x and z are world coordinates at height 0, not offsets from the parent.
    /// </summary>
    static GameObject Make(string name, Transform parent = null, float x = 0, float z = 0, bool active = true)
    {
        GameObject o = new GameObject(name);
        o.transform.parent = parent;
        o.transform.position = new Vector3(x, 0, z);
        o.SetActive(active);
        return o;
    }

    static GameObject UI(string name, GameObject parent, bool active = true)
    {
        GameObject o = new GameObject(name);
        // The RectTransform is added before parenting because adding it replaces the object's
        // Transform; the parent is then set on the RectTransform that stays. UI objects are left
        // at the origin.
        o.AddComponent<RectTransform>();
        o.transform.parent = parent == null ? null : parent.transform;
        o.SetActive(active);
        return o;
    }

    static CanvasGroup Panel(string name, GameObject canvas)
    {
        // A panel starts hidden: fully transparent, not interactable and not blocking raycasts.
        CanvasGroup group = UI(name, canvas).AddComponent<CanvasGroup>();
        group.alpha = 0;
        group.interactable = group.blocksRaycasts = false;
        return group;
    }

    static void BuildMainMenu()
    {
        GameObject canvas = UI("MenuCanvas", null);
        // The menu behaviour sits on its own root object, outside the canvas, and holds the help
        // screen and exit dialogue built under the canvas.
        GSF_MainMenu menu = Make("MainMenu").AddComponent<GSF_MainMenu>();
        menu.NextScene = Scenes.GamePlay;
        menu.HelpScreen = UI("HelpScreen", canvas);
        menu.ExitDialogue = UI("ExitDialogue", canvas);

        PromoFeature promo = UI("PromoPanel", canvas).AddComponent<PromoFeature>();
        promo.gametext = UI("PromoName", promo.gameObject).AddComponent<Text>();
        promo.promoIcon = UI("PromoIcon", promo.gameObject).AddComponent<Image>();
        // Three promo entries numbered 1 to 3, each with an icon sprite named after its number.
        for (int i = 1; i <= 3; i++)
            promo.promoGames.Add(new PromoGame { Icon = new Sprite { name = "PromoIcon" + i }, Name = "Promo Game " + i, Package = "com.example.promo" + i });
        // The game's own icon: its entry is never shown.
        promo.skippedGame = new Sprite { name = "PromoIcon1" };
    }

    static GameObject Vehicle(string name, string vehicleName, bool helicopter)
    {
        // Vehicles start inactive at the origin, so their child points below are laid out around
        // the world origin.
        GameObject vehicle = Make(name, null, 0, 0, false);
        vehicle.layer = 20;
        vehicle.AddComponent<Rigidbody>();
        vehicle.AddComponent<BoxCollider>();
        // Only helicopters get a HeliController and a child body with its own collider and
        // Buildings component.
        if (helicopter)
        {
            vehicle.AddComponent<HeliController>();
            GameObject body = Make(name + "Body", vehicle.transform);
            body.AddComponent<BoxCollider>();
            body.AddComponent<Buildings>();
        }
        VehicleDestroy destroy = vehicle.AddComponent<VehicleDestroy>();
        // Fire starts inactive. The health bar image hangs under HealthObj, which also carries the
        // DamageTrigger animator.
        destroy.Fire = Make(name + "Fire", vehicle.transform, 0, 0, false);
        destroy.HealthObj = Make(name + "Health", vehicle.transform);
        destroy.HealthBar = Make(name + "HealthBar", destroy.HealthObj.transform).AddComponent<Image>();
        destroy.DamageTrigger = destroy.HealthObj.AddComponent<Animator>();

        VehiclePassenger passengers = vehicle.AddComponent<VehiclePassenger>();
        passengers.EntryPoint = Make(name + "Entry", vehicle.transform, 1.5f).transform;
        // Four seats form a two-by-two grid. i % 2 - 0.5 gives x of -0.5, 0.5, -0.5, 0.5, and
        // integer i / 2 - 0.5 gives z of -0.5, -0.5, 0.5, 0.5.
        passengers.PassengerSeats = Enumerable.Range(0, 4).Select(i => Make(name + "Seat" + (i + 1), vehicle.transform, i % 2 - 0.5f, i / 2 - 0.5f).transform).ToArray();
        passengers.DoorAnim = Make(name + "Door", vehicle.transform).AddComponent<Animator>();
        passengers.Camera = Make(name + "LoadingCam", vehicle.transform, 0, 0, false);
        passengers.VehicleName = vehicleName;
        return vehicle;
    }

    static Light BrakeLight(GameObject vehicle)
    {
        Light light = Make(vehicle.name + "BrakeLight", vehicle.transform).AddComponent<Light>();
        // Intensity 0 makes each brake light start off.
        light.intensity = 0;
        return light;
    }

    // A point with its passengers (Pick) or the spots they walk to (Drop, HalfDrop).
    public static Objective_Data Objective(GameObject level, string tag, int count, float z, string instruction)
    {
        // The point is a child of the level at depth z, and its tag names the kind of objective.
        GameObject point = Make(level.name + tag, level.transform, 0, z);
        point.tag = tag;
        point.AddComponent<MeshRenderer>();
        point.AddComponent<BoxCollider>();
        point.AddComponent<bl_MiniMapItem>();
        // Only the exact tag "Pick" yields passengers; any other tag, such as Drop or HalfDrop,
        // yields spots.
        bool pick = tag == "Pick";
        point.AddComponent<FinishPoint>().Passengers = Enumerable.Range(1, count).Select(i =>
        {
            // Pick passengers are children of the level, not the point, and get a
            // HumanoidAnimator; spots are children of the point. Both line up at x = 2 + i at the
            // point's z, so with count 2 they stand at x 3 and 4.
            GameObject o = Make(point.name + (pick ? "Passenger" : "Spot") + i, pick ? level.transform : point.transform, 2 + i, z);
            if (pick) o.AddComponent<HumanoidAnimator>();
            return o;
        }).ToArray();
        return new Objective_Data { FinishPoint = point, Instruction = instruction };
    }

    static void BuildGamePlay()
    {
        GSF_GameController controller = Make("GameController").AddComponent<GSF_GameController>();
        controller.PreviousScene = Scenes.MainMenu;
        // NextScene is GamePlay itself, so moving on reloads this same scene.
        controller.NextScene = Scenes.GamePlay;
        // Eight playable levels, matching the eight Level_Data entries built below.
        controller.PlayableLevels = 8;
        controller.DelayTime = 1;

        // Order matters: the brake lights below take Players[0], the Truck, and Players[2], the
        // Jeep. The Jeep shares the vehicle name "Truck", and the CargoHelicopter shares "Heli".
        controller.Players = new[]
        {
            Vehicle("Truck", "Truck", false), Vehicle("Helicopter", "Heli", true), Vehicle("Jeep", "Truck", false),
            Vehicle("Aeroplane", "Aeroplane", false), Vehicle("CargoHelicopter", "Heli", true),
        };
        // Every camera object starts inactive.
        controller.VehicleCam = Make("VehicleCam", null, 0, 0, false).AddComponent<RCC_Camera>();
        controller.HeliCam = Make("HeliCam", null, 0, 0, false).AddComponent<CameraSmoothFollow>();
        controller.AeroplaneCam = Make("AeroplaneCam", null, 0, 0, false).AddComponent<FollowCamera>();
        controller.cargoHeli = Make("CargoHeliCam", null, 0, 0, false).AddComponent<CameraSmoothFollow>();
        controller.HeliCameraTemp = Make("HeliCamLevel7", null, 0, 0, false).AddComponent<CameraSmoothFollow>();
        controller.HeliCameraTemp2 = Make("HeliCamLevel8", null, 0, 0, false).AddComponent<CameraSmoothFollow>();

        GameObject canvas = UI("Canvas", null);
        // The HUD starts inactive, as does the minimap below.
        controller.HUD = UI("HUD", canvas, false);
        // The fields below are written into the Game_Elements object the controller already holds,
        // not into a new one.
        Game_Dialogues dialogues = controller.Game_Elements;
        dialogues.InstructionText = UI("Instruction", controller.HUD).AddComponent<Text>();
        dialogues.Timer = UI("Timer", controller.HUD);
        dialogues.Timer_txt = UI("TimerText", dialogues.Timer).AddComponent<Text>();
        BrakeLights brake = UI("BrakeButton", controller.HUD).AddComponent<BrakeLights>();
        brake.TruckLights = new[] { BrakeLight(controller.Players[0]) };
        brake.JeepLights = new[] { BrakeLight(controller.Players[2]) };
        controller.MiniMap = UI("MiniMap", canvas, false);
        controller.Map = controller.MiniMap.AddComponent<bl_MiniMap>();
        // Three hidden control panels, kept as game objects in the order truck, helicopter,
        // aeroplane.
        controller.CanvasControls = new[] { Panel("TruckControls", canvas), Panel("HeliControls", canvas), Panel("AeroplaneControls", canvas) }.Select(p => p.gameObject).ToArray();
        dialogues.LevelComplete = UI("LevelComplete", canvas);
        dialogues.FinalComplete = UI("FinalComplete", canvas);
        dialogues.LevelFailed = UI("LevelFailed", canvas);
        dialogues.GameExit = UI("GameExit", canvas);
        dialogues.LoadingScreen = UI("LoadingScreen", canvas);
        dialogues.PauseMenu = UI("PauseMenu", canvas);
        dialogues.HelpScreen = UI("HelpScreen", canvas);
        GameObject fader = UI("Fader", canvas);
        // The CanvasGroup is added before Fader so that Fader's Awake finds it as its overlay.
        // Alpha 0 makes the overlay start clear.
        fader.AddComponent<CanvasGroup>().alpha = 0;
        fader.AddComponent<Fader>();

        GameObject sfx = Make("SFXController");
        // The countdown sound object starts inactive; the background music object starts active.
        controller.SFX_Elements.CountDown = Make("CountDownSFX", sfx.transform, 0, 0, false);
        controller.SFX_Elements.BGMusicLoops = new[] { Make("BGMusic", sfx.transform) };
        controller.SFX_Elements.LevelCompleteSFX = new AudioClip { name = "LevelCompleteSFX" };
        controller.SFX_Elements.LevelFailedSFX = new AudioClip { name = "LevelFailedSFX" };

        // Eight inactive levels; level n spawns at z = 10n, so level 1 at 10 and level 8 at 80.
        // Level 4 picks up four soldiers and drops two at a HalfDrop point, then two at a Drop
        // point. Every other level picks up two and drops two. Objective points sit at z 40, 80
        // and 120.
        controller.Levels = Enumerable.Range(1, 8).Select(n =>
        {
            GameObject level = Make("Level" + n, null, 0, 0, false);
            return new Level_Data
            {
                LevelObject = level,
                SpawnPoint = Make(level.name + "Spawn", level.transform, 0, 10 * n).transform,
                Objectives = n == 4
                    ? new[] { Objective(level, "Pick", 4, 40, "Pick up the four soldiers"), Objective(level, "HalfDrop", 2, 80, "Drop two soldiers at the outpost"), Objective(level, "Drop", 2, 120, "Drop the others at the base") }
                    : new[] { Objective(level, "Pick", 2, 40, "Pick up the soldiers"), Objective(level, "Drop", 2, 80, "Drop the soldiers at the base") },
            };
        }).ToArray();
        // Index 1 is level 2, since levels are numbered from 1: a one-minute timed level that
        // gives rewards.
        Level_Data timed = controller.Levels[1];
        timed.isTimeBased = timed.GiveReward = true;
        timed.Minutes = 1;
        // Tiers start at 0, 34 and 67 percent and end 33 higher, at 33, 67 and 100. Coins are 100
        // + 3 × start, giving 100, 202 and 301.
        timed.RewardLevels = new[] { 0, 34, 67 }.Select(min => new RewardLevel_Data
        {
            MinTime = min, MaxTime = min + 33, RewardInfo = new[] { new Reward_Data { RewardType = RewardType.Coins, RewardAmount = 100 + 3 * min } },
        }).ToArray();

        // Index 0 is level 1; its gate is tagged "Gate" and has a disabled animator.
        GameObject gate = Make("Level1Gate", controller.Levels[0].LevelObject.transform, 0, 20);
        gate.tag = "Gate";
        gate.AddComponent<BoxCollider>();
        gate.AddComponent<Animator>().enabled = false;
        // Index 2 is level 3, with water at z 60.
        GameObject water = Make("Level3Water", controller.Levels[2].LevelObject.transform, 0, 60);
        water.AddComponent<BoxCollider>();
        water.AddComponent<Water>();
        // Index 5 is level 6, with an obstacle at z 60.
        GameObject obstacle = Make("Level6Obstacle", controller.Levels[5].LevelObject.transform, 0, 60);
        obstacle.AddComponent<BoxCollider>();
        obstacle.AddComponent<CollisionDetection>();
        // Two root objects outside every level, both at x 20, z 20: one tagged "building" and
        // named Building, the other tagged "terrain" and named Terrain.
        foreach (string tag in new[] { "building", "terrain" })
        {
            GameObject ground = Make(tag == "building" ? "Building" : "Terrain", null, 20, 20);
            ground.tag = tag;
            ground.AddComponent<BoxCollider>();
        }
    }
}
