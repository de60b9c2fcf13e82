// The host's scenes: Unity's scene files are not written, so each scene is built here in code with just
// the objects, names, tags, components and inspector wiring that the game's scripts look up or use.
// Art and sound are blank placeholders.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class Scenes
{
    /// <summary>
    /// Maps each scene name to the method that builds it; the loader set in Start looks names up
    /// here, so a scene left out of this table loads with no objects and a console note.
    /// </summary>
    static readonly Dictionary<string, Action> builders = new Dictionary<string, Action> {
        { "Loading", Loading }, { "MainMenu", MainMenu }, { "Level1", Level1 }, { "Police", Police } };

    // How far ahead of the camera the 3D HUD stands: near in Level1, in front of the ground; far in Police,
    // where the begin button's punch is 0.5 wide.
    static float hud;

    // Every object a builder made, by name, for the host and the tests.
    public static readonly Dictionary<string, GameObject> named = new Dictionary<string, GameObject>();

    // Starts the game at a scene: the assets are placed, the screen set, and the scene loaded on the next frame.
    public static void Start(string scene)
    {
        // Gives each scene its build index, Loading 0 through Police 3, which LoadLevel(int) and
        // loadedLevel go by.
        Application.levels = new[] { "Loading", "MainMenu", "Level1", "Police" };
        // Runs when a queued load is carried out, after the old scene's objects are gone; clearing
        // named first keeps a lookup from reaching an object of the scene before.
        Application.loader = name =>
        {
            named.Clear();
            if (builders.ContainsKey(name)) builders[name]();
            else Console.WriteLine("Loaded \"" + name + "\": its screen is not in the project, the scene ends here.");
        };
        // The same 800 by 480 that Utils lays sizes out for, so its scale factors start at 1, and
        // At works with an aspect of 800 / 480 ≈ 1.67.
        Screen.width = 800;
        Screen.height = 480;
        // Every frame's step is multiplied by timeScale and clicks are read from these flags, so
        // both are put back before the first frame.
        Time.timeScale = 1;
        Input.mouseDown = Input.mouseHeld = Input.mouseUp = false;
        Resources.Add("Images/Gameplay/Fire", new Texture2D(128, 128) { name = "Fire" });
        Resources.Add("Images/Gameplay/Zoom", new Texture2D(100, 100) { name = "Zoom" });
        Resources.Add("Prefabs/Loading", new GameObject("Loading"));
        // Effect records each impact in named, but the load clears named; Resources.Add takes the
        // object out of the scene's object list, so the sweep that ends a scene never destroys it.
        foreach (string impact in new[] { "impactDirt", "impactWater2", "impactMetal", "impactBlood" })
            Resources.Add("3D/BulletImpacts/Resources/effects/" + impact, Effect(impact, null));
        Application.LoadLevel(scene);
    }

    public static void Loading()
    {
        GameObject screen = Make("LoadingScreen", null, Vector3.zero);
        // The blocks sit at x = -2, 0 and 2 (i * 2 - 2) as children of the screen.
        for (int i = 0; i < 3; i++) Make("Block" + (i + 1), screen, new Vector3(i * 2 - 2, 0, 0));
        screen.AddComponent<LoadingScript>();
    }

    public static void MainMenu()
    {
        var traffic = Make("Traffic", null, Vector3.zero).AddComponent<MainMenuVehicles>();
        traffic.spawnPoints = new GameObject[4];
        traffic.vehicles = new GameObject[4];
        string[] vehicles = { "Car", "Bus", "Taxi", "Truck" };
        for (int i = 0; i < 4; i++)
        {
            // i % 3 == 0 holds for i = 0 and 3, so spawn points 1 and 4 stand at x = -20 and
            // points 2 and 3 at x = 20, with z rising 0, 5, 10, 15.
            traffic.spawnPoints[i] = Make("SpawnPoint" + (i + 1), null, new Vector3(i % 3 == 0 ? -20 : 20, 0, i * 5));
            traffic.vehicles[i] = Make(vehicles[i], null, Vector3.zero);
            // Each vehicle is made inactive, so no component on it starts or updates until
            // something activates it.
            traffic.vehicles[i].SetActive(false);
        }
        // Both rings share one point, each with its own script.
        Make("FireRing1", null, new Vector3(3, -2, 5)).AddComponent<FireButtonRotationScript1>();
        Make("FireRing2", null, new Vector3(3, -2, 5)).AddComponent<FireButtonRotationScript2>();
    }

    public static void Level1()
    {
        // Set before any HUD element, since At and Button read it: every HUD point below lies 1
        // ahead of the camera.
        hud = 1;
        // A 400 by 400 slab 1 thick, centred at y = -0.5, so its top face is the ground at y = 0.
        Box(Make("Dirt", null, new Vector3(0, -0.5f, 0), "Dirt"), new Vector3(400, 1, 400));
        GameObject rig = Make("Player", null, new Vector3(0, 1, 0));
        // A child of the rig at its origin, so the camera stands at (0, 1, 0) facing +z; the
        // MainCamera tag is what Camera.main finds, and Frame casts each click from it.
        GameObject cam = Make("PlayerCamera", rig, Vector3.zero, "MainCamera");
        cam.AddComponent<Camera>();
        cam.AddComponent<Animation>();
        GameObject gun = Make("Gun", cam, new Vector3(0.2f, -0.2f, 0.5f));
        gun.AddComponent<AudioSource>();
        Animation gunAnimation = gun.AddComponent<Animation>();
        // Clip registers each clip under its own name, so it can be played by that name.
        Clip(gunAnimation, "Idle", 2, WrapMode.Loop);
        Clip(gunAnimation, "Single_Shot", 0.4f, WrapMode.Once);
        AnimationClip reload = Clip(gunAnimation, "Reload", 1.5f, WrapMode.Once);
        // An event at 1.5, the clip's full length, naming AnimationEventComplete with the
        // parameter Reload.
        reload.AddEvent(new AnimationEvent { functionName = "AnimationEventComplete", stringParameter = "Reload", time = 1.5f });
        FPS fps = gun.AddComponent<FPS>();
        fps.nosel = Make("nosel", gun, new Vector3(0, 0, 0.5f)).transform;
        Make("GunModel", gun, Vector3.zero);
        fps.playerCamera = cam;
        fps.crosshair = new Texture2D(64, 64) { name = "crosshair" };
        fps.crosshair2 = new Texture2D(64, 64) { name = "crosshair_enemy" };
        fps.crosshair3 = new Texture2D(64, 64) { name = "crosshair_vehicle" };
        fps.startgun = new AudioClip { name = "startgun" };
        fps.sound_fire = new AudioClip { name = "fire" };
        fps.reloading = new AudioClip { name = "reloading" };
        fps.civilianDeathSound = new AudioClip { name = "civilianDeath" };
        fps.healthDemageEffect = Make("DamageEffect", cam, new Vector3(0, 0, 1));
        fps.healthDemageEffect.AddComponent<MeshRenderer>();
        fps.muzzleFlash = Effect("Muzzle", cam);
        fps.scope = Make("ScopeChild", cam, new Vector3(0, 0, 1));
        fps.scope.AddComponent<MeshRenderer>();
        // The slow-motion bullet is built once and left inactive; its first child must be the
        // camera, because Bullet.showCamera turns on child 0.
        fps.prefab_bullet = Make("SlowMotionBullet", null, Vector3.zero);
        fps.prefab_bullet.AddComponent<Bullet>();
        Make("BulletCamera", fps.prefab_bullet, Vector3.zero).AddComponent<Camera>();
        // named holds the camera just made; it stays off until Bullet.showCamera turns it on.
        named["BulletCamera"].SetActive(false);
        fps.prefab_bullet.SetActive(false);
        fps.Detonators = new[] { Make("BarrelDetonator", null, Vector3.zero), Make("JetDetonator", null, Vector3.zero) };
        foreach (GameObject detonator in fps.Detonators) detonator.AddComponent<DetonatorForce>();
        Make("Timer", null, Vector3.zero).AddComponent<Timer>();
        // HUD points come from At at distance 1: At(400, 240, 1) is (0, 0, 1), straight ahead, and
        // At(700, 240, 1) is about (0.72, 0, 1).
        Make("bar", cam, At(400, 460, hud));
        Make("LeftScratch", cam, At(100, 240, hud));
        Make("RightScratch", cam, At(700, 240, hud));
        Make("HeadshotText", cam, At(400, 300, hud)).AddComponent<MeshRenderer>();
        Text("ObjectiveText", cam, At(400, 440, hud));
        Text("Text_Kill", cam, At(700, 440, hud));
        Text("Text_Time", cam, At(550, 440, hud));
        Button("PauseButton", cam, 40, 440);

        // The three buttons are wired into the dialog's fields; its objective text is found later
        // by name in GamePauseDialog.Awake, so the name pause_objective_text must stay as it is.
        var pause = Make("GamePauseDialog", cam, Vector3.zero).AddComponent<GamePauseDialog>();
        pause.pause_resume_button = Button("pause_resume_button", pause.gameObject, 400, 260);
        pause.pause_restart_button = Button("pause_restart_button", pause.gameObject, 400, 200);
        pause.pause_quit_button = Button("pause_quit_button", pause.gameObject, 400, 140);
        Text("pause_objective_text", pause.gameObject, At(400, 380, hud));
        Text("Text_Level", pause.gameObject, At(300, 330, hud));
        Text("Text_Score", pause.gameObject, At(500, 330, hud));

        // The three texts are made in the order that GameOverDialog.Awake reads them as texts[0],
        // [1] and [2]; the buttons carry no TextMesh and so take no index.
        var over = Make("GameOverDialog", cam, Vector3.zero).AddComponent<GameOverDialog>();
        Text("over_objective_text", over.gameObject, At(400, 380, hud));
        Text("over_reward_text", over.gameObject, At(400, 330, hud));
        Text("over_total_text", over.gameObject, At(400, 280, hud));
        over.nextButton = Button("next_button", over.gameObject, 500, 150);
        over.restartButton = Button("over_restart_button", over.gameObject, 300, 150);

        GameObject objective = Make("ObjectiveDialog", cam, Vector3.zero, "GameObjectiveDialog");
        // Only the title gets its text here.
        Text("objective_title", objective, At(400, 400, hud)).text = "Objective";
        Button("objective_begin_button", objective, 400, 150);
        Text("objective_dialog_text", objective, At(400, 330, hud));
        Text("objective_dialog_reward", objective, At(400, 280, hud));

        string[] enemies = { "Enemy1", "Enemy2", "Enemy3", "Enemy4", "Enemy5" };
        for (int i = 0; i < enemies.Length; i++)
        {
            // The enemies stand 25 away at -30, -15, 0, 15 and 30 degrees; Enemy1, at -30, comes
            // out at about (-12.5, 0, 21.65).
            GameObject enemy = Make(enemies[i], null, Ahead(i * 15 - 30, 25, 0), "Enemy");
            // The model is made first so that it is child 0, where Enemy.Start and Enemy.HitMe
            // look for the Animation.
            Animation model = Make(enemies[i] + "Model", enemy, Vector3.zero).AddComponent<Animation>();
            Clip(model, "Walk", 1, WrapMode.Loop);
            Clip(model, "Death", 1, WrapMode.Once);
            // Head and body are direct children of the enemy, so Bullet reaches the Enemy through
            // the hit collider's parent; since these names repeat, named keeps only Enemy5's head
            // and body.
            Box(Make("EnemyHead", enemy, new Vector3(0, 1.8f, 0), "EnemyCollider"), new Vector3(0.4f, 0.4f, 0.4f));
            Box(Make("EnemyBody", enemy, new Vector3(0, 1, 0), "EnemyCollider"), new Vector3(0.6f, 1.2f, 0.4f));
            enemy.AddComponent<Enemy>();
        }
        // Person places both 25 away like the enemies, at -50 and -65 degrees.
        Person("Civilian", "PersonCollider", -50);
        Person("PoliceMan", "PoliceMan", -65).AddComponent<Swat>();
        // Each barrel is 1.6 tall with its centre at 0.8, so it stands on the ground; Barrel, at
        // 40 degrees, is about 4.4 from Enemy5 at 30 and about 10.8 from Enemy4, so OilTank's
        // radius of 10 takes in only Enemy5.
        Box(Make("Barrel", null, Ahead(40, 25, 0.8f), "Barrel"), new Vector3(1, 1.6f, 1)).gameObject.AddComponent<OilTank>();
        // Barrel2, at -57.5, lies between the Civilian at -50 and the PoliceMan at -65, about 3.4
        // from each and about 11.9 from Enemy1 at -30, so its blast reaches the two people only.
        Box(Make("Barrel2", null, Ahead(-57.5f, 25, 0.8f), "Barrel"), new Vector3(1, 1.6f, 1)).gameObject.AddComponent<OilTank>();
        // The water covers x -10 to 10 and z -30 to -2, behind the player, with its top at y =
        // 0.1.
        Box(Make("Water", null, new Vector3(0, 0.05f, -16), "Water"), new Vector3(20, 0.1f, 28));
        GameObject jet = Make("Jet", null, Ahead(60, 25, 0), "vehicle");
        // The Plane-tagged body holds the collider and JetF16, so DoDamage deactivates the body,
        // not the Jet parent tagged vehicle.
        Box(Make("JetBody", jet, new Vector3(0, 1, 0), "Plane"), new Vector3(4, 2, 4)).gameObject.AddComponent<JetF16>();

        // The launcher stands 20 behind the player; the missile is its child, with the Smoke
        // effect under the missile.
        GameObject missile = Make("Missile", Make("Launcher", null, new Vector3(0, 0, -20)), Vector3.zero);
        missile.AddComponent<LauncherMissile>().Smoke = Effect("Smoke", missile);
    }

    public static void Police()
    {
        // Every HUD point in this scene lies 10 ahead of the camera, and Button's size becomes
        // 1.2.
        hud = 10;
        // The camera is unparented at z = -10, so world z = 0 is the plane 10 ahead of it.
        GameObject cam = Make("MainCamera", null, new Vector3(0, 0, -10), "MainCamera");
        cam.AddComponent<Camera>();
        // The dialogs and controls below are wired into GUIcontrol's fields.
        var gui = Make("GUIControl", null, Vector3.zero).AddComponent<GUIcontrol>();
        Button("PauseButton", cam, 40, 440);
        Text("ObjectiveTextOnBar", cam, At(400, 460, hud));
        gui.gamePauseDialog = Make("PauseDialog", cam, Vector3.zero);
        Button("pause_resume_button", gui.gamePauseDialog, 400, 260);
        Button("pause_restart_button", gui.gamePauseDialog, 400, 200);
        Button("pause_quit_button", gui.gamePauseDialog, 400, 140);
        Text("pause_objective_text", gui.gamePauseDialog, At(400, 380, hud));
        gui.gameObjectiveDialog = Make("ObjectiveDialog", cam, Vector3.zero);
        Button("begin_button", gui.gameObjectiveDialog, 400, 150);
        Text("objective_text", gui.gameObjectiveDialog, At(400, 330, hud));
        Text("text_reward", gui.gameObjectiveDialog, At(400, 280, hud));
        // At(400, 400, 10) is about (0, 3.85, 10); the added 20 in x puts both objective panels at
        // about (20, 3.85, 10), outside the view, whose edge at that distance is at x ≈ 9.6.
        gui.policeManObjectiveDialog = Make("PoliceManObjective", cam, At(400, 400, hud) + new Vector3(20, 0, 0));
        Text("police_objective_text", gui.policeManObjectiveDialog, Vector3.zero);
        gui.policeJeepObjectiveDialog = Make("PoliceJeepObjective", cam, At(400, 400, hud) + new Vector3(20, 0, 0));
        gui.healthDemageEffect = Make("DamageEffect", cam, new Vector3(0, 0, 1));
        gui.scopeChild = Make("ScopeChild", cam, new Vector3(0, 0, 1));
        gui.LoadingBackground = Make("LoadingBackground", cam, new Vector3(0, 0, 1));
        gui.HeahShotText = Make("HeadshotText", cam, At(400, 300, hud));
        gui.HeahShotText.AddComponent<MeshRenderer>();

        // The controls lie in the plane 10 ahead of the camera, the joystick's knob at rest in the middle,
        // hidden until the begin button.
        gui.PoliceManControler = Make("PoliceManControler", null, Vector3.zero);
        GameObject controls = Make("Controls", gui.PoliceManControler, Vector3.zero);
        var knob = Make("Knob", Make("JoyStickBase", controls, Vector3.zero), Vector3.zero).AddComponent<JoyStick>();
        knob.cameraObject = cam;
        // At gives a camera-relative point; taking 10 from z moves it into the frame of the
        // controller at the world origin, so the jump button sits at about (7.70, -3.85, 0) and is
        // 1.2 wide, matching Button's size at hud 10.
        Button("JumpButton", controls, At(720, 80, 10) - new Vector3(0, 0, 10), 1.2f);
        gui.PoliceManControler.SetActive(false);

        // The ground is centred at x = 1000 with its top at y = 0, and the police scene is laid
        // out around that point.
        Box(Make("Ground", null, new Vector3(1000, -0.5f, 0), "Ground"), new Vector3(200, 1, 400));
        // The hurdle is 4 tall with its centre at 2, so it stands on the ground.
        Box(Make("Hurdle", null, new Vector3(995, 2, 12), "Hurdle"), new Vector3(20, 4, 1));
        // The poles stand at x 990, 1000 and 1010, with z 20, 40 and 60.
        for (int i = 0; i < 3; i++) Make("LightPole" + (i + 1), null, new Vector3(990 + i * 10, 0, 20 + i * 20), "LightPole");
        // The police man stands at y = 1; his model's local y of -1 puts the model at y = 0.
        gui.PoliceMan = Make("PoliceMan", null, new Vector3(1000, 1, 0), "PoliceMan");
        gui.PoliceMan.AddComponent<Swat>();
        var walker = gui.PoliceMan.AddComponent<JoyStickCharacter>();
        walker.moveJoystickObject = knob.gameObject;
        walker.camera = cam;
        walker.jumpSpeed = 6;
        walker.CharacterToMove = Make("PoliceModel", gui.PoliceMan, new Vector3(0, -1, 0));
        // Kinematic, so physics does not move the model.
        walker.CharacterToMove.AddComponent<Rigidbody>().isKinematic = true;
        Animation model = walker.CharacterToMove.AddComponent<Animation>();
        foreach (string clip in new[] { "Idle", "Walk", "RunnAimed", "Backward" }) Clip(model, clip, 1, WrapMode.Loop);
    }

    static GameObject Make(string name, GameObject parent, Vector3 localPosition, string tag = "Untagged")
    {
        // The tag is set at creation and is Untagged unless given; the parent is set before
        // localPosition, so the position is taken in the parent's frame.
        var go = new GameObject(name) { tag = tag };
        if (parent != null) go.transform.parent = parent.transform;
        go.transform.localPosition = localPosition;
        // When an object is made under a name already present, it replaces the earlier entry.
        named[name] = go;
        return go;
    }

    // The point seen at that screen point, d ahead of a camera that looks along +z.
    static Vector3 At(float x, float y, float d)
    {
        // tan 30 degrees, about 0.577, is half of a 60-degree vertical view; the screen x is
        // mapped to -1..1 and widened by the aspect, so At(800, 480, 1) is about (0.962, 0.577,
        // 1).
        float tan = (float)Math.Tan(Math.PI / 6);
        return new Vector3((x / Screen.width * 2 - 1) * tan * Screen.width / Screen.height * d, (y / Screen.height * 2 - 1) * tan * d, d);
    }

    // The ground point at that angle from straight ahead of the player, and that far.
    static Vector3 Ahead(float degrees, float distance, float height)
    {
        // 0 degrees points straight along +z, and positive angles turn toward +x: Ahead(30, 25, 0)
        // is about (12.5, 0, 21.65).
        double a = degrees * Math.PI / 180;
        return new Vector3((float)Math.Sin(a) * distance, height, (float)Math.Cos(a) * distance);
    }

    static BoxCollider Box(GameObject go, Vector3 size)
    {
        // Returns the collider so that a caller can reach its gameObject and chain on it.
        var box = go.AddComponent<BoxCollider>();
        box.size = size;
        return box;
    }

    static TextMesh Text(string name, GameObject parent, Vector3 localPosition)
    {
        return Make(name, parent, localPosition).AddComponent<TextMesh>();
    }

    // A 3D button seen at that screen point, the HUD's distance ahead of the camera that is its parent's frame.
    static DialogButton Button(string name, GameObject parent, float x, float y)
    {
        // The size grows with distance, 0.12 at hud 1 and 1.2 at hud 10, so the button takes the
        // same share of the screen in both scenes.
        return Button(name, parent, At(x, y, hud), 0.12f * hud);
    }

    static DialogButton Button(string name, GameObject parent, Vector3 localPosition, float size)
    {
        GameObject button = Make(name, parent, localPosition);
        // A thin slab, one tenth as deep as it is wide, for the click raycast to hit.
        Box(button, new Vector3(size, size, size / 10));
        return button.AddComponent<DialogButton>();
    }

    static GameObject Effect(string name, GameObject parent)
    {
        GameObject effect = Make(name, parent, Vector3.zero);
        effect.AddComponent<ParticleSystem>();
        return effect;
    }

    static AnimationClip Clip(Animation animation, string name, float length, WrapMode wrapMode)
    {
        // The clip is added under its own name, so Play(name) and animation[name] find it.
        var clip = new AnimationClip { name = name, length = length, wrapMode = wrapMode };
        animation.AddClip(clip, name);
        return clip;
    }

    static GameObject Person(string name, string tag, float degrees)
    {
        // The person stands 25 away at that angle, on the ground, and the root carries the tag, so
        // OilTank's searches for PersonCollider or PoliceMan find the root.
        GameObject person = Make(name, null, Ahead(degrees, 25, 0), tag);
        // OilTank counts a person as alive while this Animator is enabled; Swat.HitMePolice
        // disables it.
        person.AddComponent<Animator>();
        // Kinematic until Swat.HitMePolice hands the body to physics.
        person.AddComponent<Rigidbody>().isKinematic = true;
        // The collider sits on an untagged Body child, 1.8 tall and centred at y = 1.
        Box(Make(name + "Body", person, new Vector3(0, 1, 0)), new Vector3(0.6f, 1.8f, 0.4f));
        return person;
    }
}
