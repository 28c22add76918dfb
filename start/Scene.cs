/*
 * Assembles every object of the Game scene in code and wires their references the way serialized
 * Inspector fields would. Build makes the camera rig and ground, then the GameManager object with
 * its sprite, vibration, level and effect helpers, then the canvas with its UI component, and
 * hands that UI and the manager to the builders for the hole, the sample level, the menus and the
 * editor panels. The small helpers at the end make plain objects, prefabs, holable blocks, pickups
 * and UI controls with fixed sizes that the level's numbers rely on.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Builds the one scene as its Unity scene file would: the level, the hole, the UI and the editor.
/// Art is blank placeholders. The camera looks straight down at the rig.
/// </summary>
public static class Scene
{
    /// <summary>
    /// Program registers and loads the scene under this name.
    /// </summary>
    public const string Name = "Game";

    public static void Build()
    {
        var rig = Make("CameraRig", null, 0, 0, 12);
        // The camera hangs 24 units above the rig at (0,0,12), over the middle of the sample
        // level, which spans z 0 to 25.
        var camera = Make("Main Camera", rig.transform, 0, 24, 0);
        camera.tag = "MainCamera";
        camera.transform.localRotation = Quaternion.Euler(90, 0, 0);
        camera.AddComponent<Camera>();
        Make("EventSystem").AddComponent<EventSystem>();
        // Centred at x -100 and 500 wide, the ground spans x -350 to 150, covering both the level
        // near x 0 and the test copy 200 units to the left; its top face lies at y 0.
        var ground = Make("Ground", null, -100, -0.5f, 12);
        ground.AddComponent<BoxCollider>().size = new Vector3(500, 1, 200);
        ground.AddComponent<MeshRenderer>();

        // The GameManager comes first, so its Awake runs before the others'.
        var managerObject = Make("GameManager");
        managerObject.AddComponent<Sprites>().RoundSprite = Prefab("Dot").AddComponent<SpriteRenderer>();
        var manager = managerObject.AddComponent<GameManager>();
        manager.vibration = managerObject.AddComponent<VibrationManager>();
        manager.LevelGenerator = managerObject.AddComponent<LevelGenerator>();
        // LevelGenerator picks scheme (level - 1) % 2: level 1 red, level 2 blue, level 3 red
        // again.
        manager.LevelGenerator.Shemes = new[]
        {
            new LevelGenerator.ColorSheme { EnemyPathColor = new Color(1, 0.3f, 0.3f) },
            new LevelGenerator.ColorSheme { EnemyPathColor = new Color(0.3f, 0.5f, 1) }
        };
        manager.IsEditor = true;
        manager.WinEffect = new[] { Prefab("Confetti").AddComponent<ParticleSystem>(), Prefab("Stars").AddComponent<ParticleSystem>() };

        var canvas = Make("Canvas");
        // The UI component exists before BuildUI fills it; Player.InitLevel reaches its
        // Progression through UI.Instance.
        var ui = canvas.AddComponent<UI>();
        manager.player = BuildHole();
        BuildLevel();
        BuildUI(ui, manager);
        BuildEditor(canvas.transform);
    }

    static Player BuildHole()
    {
        var hole = Make("Hole");
        // Layer 2 is Unity's Ignore Raycast layer, so default raycasts pass through the hole and
        // its shredder.
        hole.layer = 2;
        var player = hole.AddComponent<Player>();
        var trigger = hole.AddComponent<SphereCollider>();
        trigger.isTrigger = true;
        // The hole's radius-1 trigger is met before the child shredder's radius-0.4 one, so
        // Player.OnTriggerEnter can strip a DangerItem during invincibility before the shredder
        // sees the block.
        trigger.radius = 1;
        var holeTrigger = hole.AddComponent<HandleHoleTrigger>();
        holeTrigger.LayerOnEnter = 9;
        holeTrigger.ForEnemy = true;
        hole.AddComponent<DrawPlayerMovePath>().ArrowSprite = Prefab("Arrow").AddComponent<SpriteRenderer>();

        var shredder = Make("Shredder", hole.transform);
        shredder.layer = 2;
        var mouth = shredder.AddComponent<SphereCollider>();
        mouth.isTrigger = true;
        mouth.radius = 0.4f;
        shredder.AddComponent<HoleShredder>();

        var rings = Make("Rings", hole.transform).AddComponent<HoleRotation>();
        rings.RenderFirst = Make("RingFirst", rings.transform).AddComponent<MeshRenderer>();
        rings.RenderSecond = Make("RingSecond", rings.transform).AddComponent<MeshRenderer>();
        // The bar sits 1.5 units toward -z from the hole and 0.1 above it.
        player.InvincibleBar = Make("InvincibleBar", hole.transform, 0, 0.1f, -1.5f).AddComponent<InvincibleBar>();

        // The path object stays at the origin, so the hole starts at (0,0,0); its legs are 10,
        // about 7.07 and 9 long, giving GetPathDistance about 26.07.
        player.MovePath = Make("Path").AddComponent<MovePathEditor>();
        player.MovePath.Positions = Points(new Vector3(0, 0, 10), new Vector3(5, 0, 15), new Vector3(5, 0, 24));
        return player;
    }

    static void BuildLevel()
    {
        var spawner = Make("Spawner").AddComponent<Spawner>();
        spawner.CollectablePrefab = Pickup("Coin", Collectable.ItemType.Default);
        spawner.CollectableBigPrefab = Pickup("Shield", Collectable.ItemType.Invincible);
        spawner.Interval = 2;
        spawner.CollectableNumber = 2;
        spawner.BigProbability = 1;

        // The cubes at z 6 and 7 and the gem at z 8.5 lie on the first leg, x 0; (3,13) lies on
        // the second leg from (0,10) to (5,15).
        Block("Cube", 0, 6);
        Block("Cube", 0, 7);
        Block("Cube", 3, 13);
        var gem = Block("Gem", 0, 8.5f);
        gem.AddComponent<Rigidbody>();
        gem.AddComponent<CollectableV2>();
        // The danger block sits on the third leg, x 5, between z 15 and 24.
        var danger = Block("Danger", 5, 19);
        danger.AddComponent<Rigidbody>();
        danger.AddComponent<DangerItem>();
        // Finish lies one unit past the last point (5,24); the hole keeps its last direction
        // there, so it runs on into it.
        Block("Finish", 5, 25).AddComponent<WinObject>();

        var mover = Block("Mover", -3, 12);
        mover.AddComponent<Rigidbody>();
        // Once released, the mover shuttles between (-3,12) and (3,12), crossing the second leg at
        // x 2.
        mover.AddComponent<MovingItem>().MovePath.Add(new Vector3(3, 0.3f, 12));

        // Like the editor's TrainSpot prefab, the train stands under an object of its own.
        var train = BuildTrain(Make("LevelTrain").transform, new Vector3(8, 0.46f, 8), true, new Vector3(-4, 0.46f, 8));
        // The train's path runs from (8,8) to (-4,8), across the first leg at (0,8) near the gem;
        // LevelTrain stands at the origin, so its local start is also world.
        train.gameObject.AddComponent<DrawMovePath>();
        train.gameObject.AddComponent<TrainStartFix>();

        var bridge = Make("Bridge", null, -6, 0.3f, 4);
        bridge.AddComponent<Rigidbody>();
        bridge.AddComponent<ConnectChildren>();
        Make("Plank", bridge.transform, -0.5f, 0, 0).AddComponent<FixedJoint>();
        Make("Plank", bridge.transform, 0.5f, 0, 0).AddComponent<FixedJoint>();
        Make("EditorHint", null, -6, 0, 0).AddComponent<HideOnPlay>();
    }

    // A train, its From and To markers at the path's ends and its hidden car.
    static EnemyTrain BuildTrain(Transform parent, Vector3 start, bool playing, params Vector3[] path)
    {
        // Make places the train relative to parent, so start is local, while the markers below are
        // made in world space.
        var train = Make("Train", parent, start.x, start.y, start.z);
        var movePath = train.AddComponent<MovePathEditor>();
        movePath.Positions = Points(path);
        var enemyTrain = train.AddComponent<EnemyTrain>();
        enemyTrain.IsPlaying = enemyTrain.AutoStart = playing;
        // With no path points both markers fall on the train's own position.
        var end = path.Length > 0 ? path.Last() : train.transform.position;
        // Markers drop 0.46 to ground level and are made unparented at world positions; assigning
        // parent keeps their world positions, so they stay put under the train.
        enemyTrain.From = Make("From", null, start.x, start.y - 0.46f, start.z).transform;
        enemyTrain.To = Make("To", null, end.x, end.y - 0.46f, end.z).transform;
        enemyTrain.From.parent = enemyTrain.To.parent = train.transform;
        enemyTrain.From.gameObject.AddComponent<BoxCollider>();
        enemyTrain.To.gameObject.AddComponent<BoxCollider>();

        var car = Make("Car", train.transform);
        // The car starts inactive and is tagged Holable like the blocks; EnemyTrain gets its
        // MoveByPath through SphereObject.
        car.SetActive(false);
        car.tag = "Holable";
        car.AddComponent<MeshRenderer>();
        car.AddComponent<MeshCollider>();
        enemyTrain.SphereObject = car.AddComponent<MoveByPath>();
        return enemyTrain;
    }

    static void BuildUI(UI ui, GameManager manager)
    {
        var canvas = ui.transform;
        ui.MainMenu = Make("MainMenu", canvas);
        var hand = ui.MainMenu.AddComponent<HandAnimation>();
        hand.ImageHand = Make("Hand", ui.MainMenu.transform).AddComponent<Image>();
        hand.ImageRound = Make("Round", ui.MainMenu.transform).AddComponent<Image>();
        hand.TapAndHold = Label("TapAndHold", ui.MainMenu.transform, "Tap and hold");
        hand.Release = Label("Release", ui.MainMenu.transform, "Release");
        hand.ColorTextEnabled = Color.white;
        hand.ColorTextDisabled = new Color(0.5f, 0.5f, 0.5f);

        ui.InGameMenu = Make("InGameMenu", canvas);
        // The in-game menu, holding the progress labels and bar, starts hidden; the bar starts
        // empty.
        ui.InGameMenu.SetActive(false);
        ui.Progression = Make("Progression", ui.InGameMenu.transform).AddComponent<UIProgression>();
        ui.Progression.CurrentLevel = Label("CurrentLevel", ui.Progression.transform, "");
        ui.Progression.NextLevel = Label("NextLevel", ui.Progression.transform, "");
        ui.Progression.ProgressionImage = Make("Bar", ui.Progression.transform).AddComponent<Image>();
        ui.Progression.ProgressionImage.fillAmount = 0;

        Make("Input", canvas).AddComponent<InputTarget>();
        // The fail and win labels start hidden and are handed to the manager.
        manager.failed = Label("Failed", canvas, "Level failed").gameObject;
        manager.failed.SetActive(false);
        manager.Win = Label("Win", canvas, "Level complete!").gameObject;
        manager.Win.SetActive(false);

        var rateText = Label("RateText", canvas, "");
        var rate = Make("RateButton", canvas);
        var rateTest = rate.AddComponent<RateTest>();
        rateTest.InfoText = rateText;
        // Program's release of RateButton invokes this onClick, which calls
        // RateTest.RateButtonClicked.
        rate.AddComponent<Button>().onClick.AddListener(rateTest.RateButtonClicked);
    }

    static void BuildEditor(Transform canvas)
    {
        var debugPanel = Make("DebugPanel", canvas);
        var panel = debugPanel.AddComponent<DebugPanel>();
        // Each field takes its default as text in an InputField beside its title.
        panel.DefaultSpeed = Field(debugPanel, "DefaultSpeed", "3");
        panel.DefaultSize = Field(debugPanel, "DefaultSize", "1");
        panel.TransitionInTime = Field(debugPanel, "TransitionInTime", "0.3");
        panel.HoldSpeed = Field(debugPanel, "HoldSpeed", "8");
        panel.EnemySpeed = Field(debugPanel, "EnemySpeed", "2");
        panel.EnemyTrainSpeed = Field(debugPanel, "EnemyTrainSpeed", "2");
        panel.EnemyTrainFreq = Field(debugPanel, "EnemyTrainFreq", "4");
        panel.EnemyTrainSize = Field(debugPanel, "EnemyTrainSize", "3");
        panel.HoleRotationItSelf = Field(debugPanel, "HoleRotation", "2");
        panel.FirstColor = panel.SecondColor = Color.white;
        panel.FirstRSlider = ColorSlider(panel, "FirstR", 1);
        panel.FirstGSlider = ColorSlider(panel, "FirstG", 0.5f);
        panel.FirstBSlider = ColorSlider(panel, "FirstB", 0);
        panel.SecondRSlider = ColorSlider(panel, "SecondR", 0.2f);
        panel.SecondGSlider = ColorSlider(panel, "SecondG", 0.2f);
        panel.SecondBSlider = ColorSlider(panel, "SecondB", 0.2f);
        // Settings not given in a preset, such as EnemyTrainSize, keep GameDebugConfig's defaults.
        Preset(debugPanel, "PresetSlow", new DebugPanel.GameDebugConfig
        {
            DefaultSpeed = 2, DefaultSize = 1, TransitionInTime = 0.5f, HoldSpeed = 5,
            EnemySpeed = 1, EnemyTrainSpeed = 1, EnemyTrainFreq = 6
        });
        Preset(debugPanel, "PresetFast", new DebugPanel.GameDebugConfig
        {
            DefaultSpeed = 4, DefaultSize = 1.2f, TransitionInTime = 0.2f, HoldSpeed = 10,
            EnemySpeed = 3, EnemyTrainSpeed = 3, EnemyTrainFreq = 3
        });

        var editor = Make("Editor");
        // All editor handlers share one object; SaveHandler.Awake clears its static list of placed
        // objects at each load.
        var save = editor.AddComponent<SaveHandler>();
        var undo = editor.AddComponent<UndoHandler>();
        editor.AddComponent<LineRenderer>();
        editor.AddComponent<DrawHolePathHandler>();
        editor.AddComponent<DragAndDropHandler>();
        editor.AddComponent<DragAndDropMoveCubeHandler>();
        editor.AddComponent<TrainHandler>();
        editor.AddComponent<DrawCubesHandler>().CubePrefab = EditorBlock("Block");
        editor.AddComponent<DeliteHandler>();
        editor.AddComponent<DrawDeliteHandler>();

        var placePanel = Make("PlacePanel", canvas);
        var drawPanel = Make("DrawPanel", canvas);
        var cameraPanel = Make("CameraPanel", canvas);
        var switches = new[]
        {
            Switch(canvas, "DebugButton", debugPanel), Switch(canvas, "PlaceButton", placePanel),
            Switch(canvas, "DrawButton", drawPanel), Switch(canvas, "CameraButton", cameraPanel)
        };
        // Each switch gets the other three, e.g. PlaceButton gets Debug, Draw and Camera; index 1
        // is PlaceButton and 2 DrawButton.
        foreach (var s in switches)
            s.OtherPanels = switches.Where(other => other != s).ToArray();

        var cube = Make("CubeButton", placePanel.transform).AddComponent<DragAndDropCube>();
        cube.SwitchDebug = switches[1];
        cube.prefab = EditorBlock("PlacedBlock");
        var movingCube = Make("MovingCubeButton", placePanel.transform).AddComponent<DragAndDropMoveCube>();
        movingCube.SwitchDebug = switches[1];
        movingCube.PrefabCube = EditorMovingBlock();
        var trainButton = Make("TrainButton", placePanel.transform).AddComponent<DragAndDropTrain>();
        trainButton.SwitchDebug = switches[1];
        trainButton.PrefabCube = Prefab("TrainSpot");
        // The TrainSpot prefab gets a stopped train with no path, so its From and To markers
        // coincide.
        BuildTrain(trainButton.PrefabCube.transform, new Vector3(0, 0.46f, 0), false);

        // These four toggles go to TestGame below.
        var drawCubes = Toggle<DrawCubes>(drawPanel, "DrawCubesToggle");
        var delete = Toggle<DeliteObject>(drawPanel, "DeleteToggle");
        var drawDelete = Toggle<DrawDeliteButton>(drawPanel, "DrawDeleteToggle");
        Button<DrawHolePathButton>(drawPanel.transform, "DrawPathButton").SwitchDebug = switches[2];

        var move = Toggle<CameraMovement>(cameraPanel, "MoveToggle");
        Button<CameraMovement>(cameraPanel.transform, "MoveReset").IsReset = true;
        // One rotate button per CameraRotation.Side value, named Rotate plus the value's name.
        foreach (var side in Enum.GetValues<CameraRotation.Side>())
            Button<CameraRotation>(cameraPanel.transform, "Rotate" + side).sides = side;
        Button<CameraRotation>(cameraPanel.transform, "RotateReset").Reset = true;
        var zoom = Make("Zoom", cameraPanel.transform);
        zoom.AddComponent<Slider>();
        zoom.AddComponent<CameraZoom>();

        // Clicking UndoButton calls UndoHandler.UndoLastEvent.
        Button<UndoButton>(canvas, "UndoButton").GetComponent<Button>().onClick.AddListener(undo.UndoLastEvent);
        var test = Button<TestGame>(canvas, "TestButton");
        test.NewScene = Make("TestLevel");
        // TestGame gets an empty TestLevel object and a TestPath prefab carrying MovePath.
        test.NewPath = Prefab("TestPath").AddComponent<MovePath>();
        test.Toggles = new[] { drawCubes, delete, drawDelete, move };
        Button<BackToEditor>(canvas, "BackButton");
    }

    // A block for the editor: the placed object is the root, its collider sits on a child.
    static GameObject EditorBlock(string name)
    {
        var root = Prefab(name);
        // The root stands 0.15 up and carries the Rigidbody; the Body child is pulled back to the
        // root's origin from the y 0.3 Block gives it.
        root.transform.localPosition = new Vector3(0, 0.15f, 0);
        root.AddComponent<Rigidbody>();
        Block("Body", 0, 0, root.transform).transform.localPosition = Vector3.zero;
        return root;
    }

    static GameObject EditorMovingBlock()
    {
        var root = Prefab("MovingBlock");
        root.transform.localPosition = new Vector3(0, 0.3f, 0);
        var body = Block("Body", 0, 0, root.transform);
        body.transform.localPosition = Vector3.zero;
        // Here the Rigidbody and MovingItem sit on the Body, and PointB is 3 units along x from
        // the root.
        body.AddComponent<Rigidbody>();
        var item = body.AddComponent<MovingItem>();
        item.Speed = 2;
        item.PointB = Make("PointB", root.transform, 3, 0, 0).transform;
        return root;
    }

    static GameObject Make(string name, Transform parent = null, float x = 0, float y = 0, float z = 0)
    {
        var go = new GameObject(name);
        // The position is set after parenting, so it is local to parent, or world when there is
        // none.
        go.transform.parent = parent;
        go.transform.localPosition = new Vector3(x, y, z);
        return go;
    }

    static GameObject Prefab(string name) => Engine.Prefab(new GameObject(name));

    static GameObject Block(string name, float x, float z, Transform parent = null)
    {
        // At y 0.3 the 0.6-unit collider's bottom meets the ground's top at y 0.
        var block = Make(name, parent, x, 0.3f, z);
        block.tag = "Holable";
        block.AddComponent<BoxCollider>().size = Vector3.one * 0.6f;
        block.AddComponent<MeshRenderer>();
        return block;
    }

    static Collectable Pickup(string name, Collectable.ItemType type)
    {
        var pickup = Prefab(name);
        var collider = pickup.AddComponent<SphereCollider>();
        collider.isTrigger = true;
        collider.radius = 0.3f;
        pickup.AddComponent<MeshRenderer>();
        var collectable = pickup.AddComponent<Collectable>();
        collectable.itemType = type;
        return collectable;
    }

    /// <summary>
    /// Each point becomes one PathPosition EndPoint, in the given order.
    /// </summary>
    static System.Collections.Generic.List<MovePathEditor.PathPosition> Points(params Vector3[] points) =>
        points.Select(p => new MovePathEditor.PathPosition { EndPoint = p }).ToList();

    static Text Label(string name, Transform parent, string text)
    {
        var label = Make(name, parent).AddComponent<Text>();
        label.text = text;
        return label;
    }

    static DebugField Field(GameObject panel, string title, string value)
    {
        var field = Make(title, panel.transform);
        var debugField = field.AddComponent<DebugField>();
        debugField.TitleText = field.AddComponent<Text>();
        debugField.TitleText.text = title;
        debugField.ValueText = field.AddComponent<InputField>();
        debugField.ValueText.text = value;
        return debugField;
    }

    // The scene wires each colour slider to the panel, as the Inspector would.
    static Slider ColorSlider(DebugPanel panel, string name, float value)
    {
        var slider = Make(name, panel.transform).AddComponent<Slider>();
        slider.value = value;
        // The listener ignores the value and calls OnValueChange for every change, including those
        // the slider command sends.
        slider.onValueChanged.AddListener(_ => panel.OnValueChange());
        return slider;
    }

    static void Preset(GameObject panel, string name, DebugPanel.GameDebugConfig config)
    {
        // The preset's config rides on a button that Program's click can press.
        Button<DebugConfigButton>(panel.transform, name).config = config;
    }

    static SwitchDebug Switch(Transform canvas, string name, GameObject panel)
    {
        var switchDebug = Button<SwitchDebug>(canvas, name);
        switchDebug.DebugPanel = panel;
        return switchDebug;
    }

    static T Button<T>(Transform parent, string name) where T : Component
    {
        var button = Make(name, parent);
        // Button goes on first and T after on the same object; T is returned, while Release
        // invokes the Button's onClick.
        button.AddComponent<Button>();
        return button.AddComponent<T>();
    }

    static Toggle Toggle<T>(GameObject parent, string name) where T : Component
    {
        var toggle = Make(name, parent.transform);
        toggle.AddComponent<T>();
        // The Toggle, not T, is returned; Program's release flips it.
        return toggle.AddComponent<Toggle>();
    }
}
