// The start: does Unity's part. It builds the game's scenes in code from the project's own
// components, wired as the inspector would, loads MainMenu and plays on typed lines:
// `wait SECONDS`, `key NAME`, `load SCENE`, or a UI button `METHOD [ARG]`; a frame runs after each.
// `android` as argument runs the game as on Android, with its ads.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using DancingEngine;

/// <summary>
/// Builds each scene with Make, so every object starts where Unity would: parented first, then
/// shown or hidden, then given its component.
/// </summary>
public static class Program
{
    /// <summary>
    /// Main sets the platform, registers the scene builders and loads MainMenu. It runs one frame
    /// before reading input, so the menu's Start methods have run before the first command.
    /// </summary>
    public static void Main(string[] args)
    {
        // This comes before the load so that the platform is already Android while MainMenu is
        // built and its components wake.
        if (args.Contains("android")) Application.platform = RuntimePlatform.Android;
        Register();
        Application.LoadLevel("MainMenu");
        Host.Frame();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            // RemoveEmptyEntries turns "  wait   2 " into ["wait", "2"]. A blank line gives an
            // empty array, which the next check skips without running a frame.
            string[] words = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            float seconds;
            KeyCode key;
            if (words.Length == 0) continue;
            // Invariant culture makes "0.5" parse the same under any locale. For "wait 2",
            // Host.Run runs Round(2 / (1/64)) = 128 frames, and then one more frame follows below.
            // A "wait", "key" or "load" line with a bad or missing argument falls through to
            // Press, so "wait x" is reported as a missing button named wait.
            if (words[0] == "wait" && words.Length == 2 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out seconds)) Host.Run(seconds);
            else if (words[0] == "key" && words.Length == 2 && Enum.TryParse(words[1], out key)) Host.HoldKey(key);
            else if (words[0] == "load" && words.Length == 2) Application.LoadLevel(words[1]);
            else Press(words[0], words.Length > 1 ? words[1] : null);
            // Host.Frame clears held keys after Update, so a key from "key F" is seen only during
            // this one frame.
            Host.Frame();
        }
    }

    // A UI button: the public method of that name on a component of an active object.
    static void Press(string method, string arg)
    {
        // Components of active objects are searched in creation order, and the first one that
        // declares the method wins. DeclaredOnly means inherited members such as Invoke or
        // StartCoroutine never count as buttons.
        foreach (var c in GameObject.Active())
        {
            MethodInfo m = c.GetType().GetMethod(method, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
            if (m == null) continue;
            ParameterInfo[] p = m.GetParameters();
            // Only the first parameter is filled from arg. For example, "SelectLevel 3" converts
            // "3" to an int. A null arg for a value-type parameter, or a method with more
            // parameters, fails inside the try and is printed. An exception thrown by the button
            // itself arrives wrapped by Invoke, which is why its inner message is shown.
            try { m.Invoke(c, p.Length == 0 ? null : new[] { Convert.ChangeType(arg, p[0].ParameterType, CultureInfo.InvariantCulture) }); }
            catch (Exception e) { Console.WriteLine("Cannot " + method + ": " + (e.InnerException ?? e).Message); }
            // The search stops at the first match, even when that call failed.
            return;
        }
        Console.WriteLine("No button " + method + " on screen");
    }

    /// <summary>
    /// Application.LoadLevel and the additive loads look these names up through Host.Build. A scene
    /// name missing here is still logged as loaded, but nothing is built for it.
    /// </summary>
    public static void Register()
    {
        Host.scenes["MainMenu"] = MainMenu;
        Host.scenes["Loading"] = Loading;
        Host.scenes["Gameplay"] = Gameplay;
    }

    /// <summary>
    /// Because the parent is set before SetActive, an object made under a hidden parent counts as
    /// inactive in the hierarchy right away.
    /// </summary>
    static GameObject Make(string name, GameObject parent = null, bool active = true)
    {
        var g = new GameObject(name);
        if (parent != null) g.transform.parent = parent.transform;
        g.SetActive(active);
        return g;
    }

    /// <summary>
    /// The component is added after activation is set. A component on an object made inactive
    /// therefore gets no OnEnable until that object is shown.
    /// </summary>
    static T Make<T>(string name, GameObject parent = null, bool active = true) where T : Component, new()
    {
        return Make(name, parent, active).AddComponent<T>();
    }

    static AudioClip Clip(string name) { return new AudioClip { name = name }; }

    static Vector3 At(float x, float y, float z) { return new Vector3(x, y, z); }

    /// <summary>
    /// SoundManager is added, and woken, before its tag, AudioSource and sounds are set, so its
    /// OnEnable sees none of them. Start runs on the next frame, when all of them are in place.
    /// </summary>
    public static void MainMenu()
    {
        var sound = Make<SoundManager>("SoundManager");
        sound.gameObject.tag = "SoundManager";
        sound.gameObject.AddComponent<AudioSource>();
        sound.gameObject.AddComponent<DontDestroyOnLoadC>();
        // The eight HUD clips are named "HUD Sound 0" to "HUD Sound 7".
        sound.gameplaySounds = new SoundManager.GameplaySounds
        {
            HUDSounds = Enumerable.Range(0, 8).Select(i => Clip("HUD Sound " + i)).ToArray(),
            successSound = Clip("Success Sound"),
            failSound = Clip("Fail Sound")
        };
        Make<InterstitialAdTest>("Audience Network").gameObject.AddComponent<DontDestroyOnLoadC>();
        var dancers = new[] { Make<Animator>("Menu Dancer 1"), Make<Animator>("Menu Dancer 2") };
        foreach (var d in dancers) d.enabled = false;
        Make<MenuAction>("Menu").models = dancers.Select(d => d.gameObject).ToArray();
    }

    public static void Loading()
    {
        var loading = Make<loadingscene>("Loading");
        loading.levelName = "Gameplay";
        loading.loadobj = Make("Loading Panel");
    }

    /// <summary>
    /// The Task Panel sits under the hidden Combo Panel, so it shows only when both are active. The
    /// Timer Bar is active itself but hidden with the Combo Panel.
    /// </summary>
    public static void Gameplay()
    {
        var canvas = Make("Canvas");
        var hud = Make("HUD", canvas);
        var scorePanel = Make<Animator>("Score Panel", hud).gameObject;
        var combo = Make("Combo Panel", hud, false);
        var task = Make("Task Panel", combo, false);
        var buttons = Make("Button Panel", hud, false);
        var popUps = Make("Canvas 2");

        var player = Make<DancerController>("Player").gameObject;
        var models = new[] { Make<Animator>("Player Model 1", player, false).gameObject, Make<Animator>("Player Model 2", player, false).gameObject };

        // Ten hidden levels, each with a rival child and the same three animation names. Each
        // level's sequence and duration use the default values of their types.
        var levels = new GameObject[10];
        for (int i = 0; i < levels.Length; i++)
        {
            var level = Make<Level>("Level " + (i + 1), null, false);
            var rival = Make<DancerController>("Rival " + (i + 1), level.gameObject);
            rival.mainModel = Make<Animator>("Rival " + (i + 1) + " Model", rival.gameObject).transform;
            level.animationSequence = new[] { "HipHop", "Salsa", "Robot" };
            level.sequenceToPlay = new Level.SequenceToPlay();
            level.duration = new Level.LevelDuration();
            level.levelAudioTrack = Clip("Level " + (i + 1) + " Music");
            level.rival = new[] { rival.gameObject };
            levels[i] = level.gameObject;
        }

        // The waypoint parent stays at the origin, so the points' local and world positions match.
        var waypoint = Make("Camera Waypoint");
        Make("Point 1", waypoint).transform.position = At(0, 3, -10);
        Make("Point 2", waypoint).transform.position = At(8, 3, -6);
        Make("Point 3", waypoint).transform.position = At(0, 3, -4);
        var cam = Make<CameraWaypoint>("Main Camera");
        cam.transform.position = At(0, 3, -20);
        cam.camWaypoint = new[] { waypoint.transform };
        cam.constantLookAtPoint = Make("Stage Centre").transform;

        var lights = new[] { Make<CamLookAt>("Player Spotlight"), Make<CamLookAt>("Rival Spotlight") };
        lights[0].transform.position = At(-2, 6, -2);
        lights[1].transform.position = At(2, 6, -2);
        foreach (var l in lights) l.gameObject.AddComponent<Light>();
        var spots = new[] { Make("Player Spot"), Make("Rival Spot") };
        spots[0].transform.position = At(-2, 0, 0);
        spots[1].transform.position = At(2, 0, 0);
        // FindGameObjectsWithTag returns objects in creation order, so the player spot comes
        // before the rival spot.
        foreach (var s in spots) s.tag = "SpotPoint";

        // GameManager is added before the components it works with and before its fields are set.
        // Only its Start, on the next frame, sees the scene fully wired.
        var manager = Make<GameManager>("GameManager");
        var g = manager.gameObject;
        var active = g.AddComponent<ActivePlayers>();
        active.player = player;
        active.playerModels = models;
        var decorator = g.AddComponent<SceneDecorator>();
        decorator.playerSpotLight = lights[0].gameObject;
        decorator.rivalSpotLight = lights[1].gameObject;
        g.AddComponent<CLProgress>();
        g.AddComponent<watchvideo>();

        manager.mainCanvas = canvas;
        manager.HUD = hud;
        manager.startInfoPanel = Make("Start Panel", canvas, false);
        manager.startSeqPopUp1 = Make("Sequence 1 Pop-Up", canvas, false);
        manager.startSeqPopUp2 = Make("Sequence 2 Pop-Up", canvas, false);
        manager.pausePanel = Make("Pause Panel", canvas, false);
        manager.rateUsPanel = Make("Rate Us Panel", popUps, false);
        manager.successPanel = Make("Success Panel", popUps, false);
        manager.failedPanel = Make("Failed Panel", popUps, false);
        manager.noVideoPanel = Make("No Video Panel", popUps, false);
        manager.skipPanel = Make("Skip Panel", popUps, false);
        manager.danceControlUI = new[] { combo, buttons, Make("Swipe Panel", hud, false) };
        manager.danceSequenceFirst = new GameManager.DanceSequenceFirst
        {
            controls = Make("Combo Controls", combo, false),
            taskPanel = task,
            timerFillerBar = Make<Image>("Timer Bar", combo).gameObject,
            taskImage1 = Make<Image>("Task Image 1", task).gameObject,
            taskImage2 = Make<Image>("Task Image 2", task).gameObject,
            taskImage3 = Make<Image>("Task Image 3", task).gameObject,
            spritePerImage = Enumerable.Range(1, 3).Select(i => new Sprite { name = "Move " + i }).ToArray()
        };
        manager.danceSequenceSecond = new GameManager.DanceSequenceSecond
        {
            randomButtons = Enumerable.Range(1, 4).Select(i => Make("Button " + i, buttons, false)).ToArray()
        };
        manager.scoreUI = new GameManager.ScoreUI
        {
            playerScore = Make<Text>("Player Score", scorePanel),
            rivalScore = Make<Text>("Rival Score", scorePanel)
        };
        manager.scorePanel = scorePanel;
        manager.CountdownText = Make<Text>("Countdown", canvas, false);
        manager.commentText = Make<Text>("Comment", canvas, false);
        manager.player = player.transform;
        manager.mainCam = cam.gameObject;
        manager.successCam = Make("Success Camera", null, false);
        manager.gameplayLevels = levels;
    }
}
