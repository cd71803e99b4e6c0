// The four scenes in build order, each made from the project's components with the inspector
// values their scripts read. Sprites, clips, textures and materials are blank named placeholders.
using System.Collections.Generic;
using System.Linq;
using SWS;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using UnityStandardAssets.Characters.ThirdPerson;

/// <summary>
/// Taps keeps its entries across scene builds until Register clears it. Program.Call skips entries
/// whose button compares equal to null.
/// </summary>
public static class Scenes
{
    /// <summary>Each built button with the "Type.Method [arg]" its onClick calls.</summary>
    public static readonly List<(Button button, string tap)> Taps = new List<(Button, string)>();

    public static void Register()
    {
        // Clearing both lists first means a second call neither duplicates scenes nor keeps old
        // taps. Build indices follow the order below: Splash 0, MainMenu 1, LevelSelection 2,
        // SchoolSceneDay 3.
        Engine.Scenes.Clear();
        Taps.Clear();
        Engine.AddScene("Splash", Splash);
        Engine.AddScene("MainMenu", MainMenu);
        Engine.AddScene("LevelSelection", LevelSelection);
        Engine.AddScene("SchoolSceneDay", SchoolSceneDay);
    }

    static GameObject Make(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0, bool active = true)
    {
        var go = new GameObject(name);
        // With no parent this passes null, leaving a root object, so x, y and z are then world
        // coordinates rather than offsets.
        go.transform.SetParent(parent?.transform);
        go.transform.localPosition = new Vector3(x, y, z);
        go.SetActive(active);
        return go;
    }

    /// <summary>A UI object; x and y are pixels from its parent's position.</summary>
    static GameObject Ui(string name, GameObject parent, float x = 0, float y = 0, bool active = true)
    {
        // Created with a RectTransform from the start, so UI components added later sit on a rect.
        var go = new GameObject(name, typeof(RectTransform));
        go.transform.SetParent(parent?.transform);
        go.transform.localPosition = new Vector3(x, y, 0);
        go.SetActive(active);
        return go;
    }

    static GameObject Canvas(string name, GameObject parent = null, bool active = true)
    {
        // The canvas sits at the screen centre in pixels, so a child's x and y are pixel offsets
        // from the centre. On a 1280x720 screen the canvas is at (640, 360), and a child at (0,
        // 250) lands at y = 610.
        var go = Ui(name, parent, Screen.width / 2f, Screen.height / 2f, active);
        go.AddComponent<Canvas>();
        return go;
    }

    static Image Image(string name, GameObject parent, float x = 0, float y = 0, bool active = true, string sprite = null)
    {
        var image = Ui(name, parent, x, y, active).AddComponent<Image>();
        if (sprite != null) image.sprite = new Sprite(sprite);
        return image;
    }

    static Text Text(string name, GameObject parent, string text = "", float x = 0, float y = 0, bool active = true)
    {
        var t = Ui(name, parent, x, y, active).AddComponent<Text>();
        t.text = text;
        return t;
    }

    static Button Button(string name, GameObject parent, float x = 0, float y = 0, string sprite = null, bool active = true, string tap = null)
    {
        var b = Image(name, parent, x, y, active, sprite).gameObject.AddComponent<Button>();
        // Only buttons given a tap are recorded. Buttons built without one, such as JumpButton or
        // FreezeButton, are never checked by Program.Call.
        if (tap != null) Taps.Add((b, tap));
        return b;
    }

    static T Tween<T>(GameObject go, Vector3 from, Vector3 to) where T : UITweener
    {
        var tween = go.AddComponent<T>();
        // from and to are set by reflection, looking up public fields with exactly those names on
        // T. Every tween built here lasts half a second.
        typeof(T).GetField("from").SetValue(tween, from);
        typeof(T).GetField("to").SetValue(tween, to);
        tween.duration = 0.5f;
        return tween;
    }

    /// <summary>A panel whose box slides in with a TweenPosition.</summary>
    static GameObject Panel(string name, GameObject parent, string text = null)
    {
        // The panel starts inactive, and its sliding box is its first child, starting 600 pixels
        // below and moving to the panel's origin. MainMenu relies on GetChild(0) being this box.
        var panel = Ui(name, parent, active: false);
        var box = Ui(name + "Box", panel);
        Tween<TweenPosition>(box, new Vector3(0, -600, 0), Vector3.zero);
        if (text != null) Text(name + "Text", box, text);
        return panel;
    }

    static AudioSource Audio(GameObject go, string clip = null, float length = 30)
    {
        var source = go.AddComponent<AudioSource>();
        if (clip != null) source.clip = new AudioClip(clip, length);
        return source;
    }

    static AudioClip Clip(string name, float length = 1) { return new AudioClip(name, length); }

    static void Splash()
    {
        var canvas = Canvas("Canvas");
        Image("SplashLogo", canvas, sprite: "Logo");
        // The splash is told which scene comes next. Its loading group starts hidden, 250 pixels
        // below centre, with an empty fill bar.
        var splash = Make("Splash").AddComponent<splashscreen>();
        splash.sceneName = "MainMenu";
        splash.Loading = Ui("Loading", canvas, 0, -250, false);
        splash.loadingFillBar = Image("LoadingBar", splash.Loading);
        splash.loadingFillBar.fillAmount = 0;
    }

    static void MainMenu()
    {
        Make("Global").AddComponent<Global>();
        var canvas = Canvas("Canvas");
        var go = Make("MainMenu");
        Audio(go);
        var menu = go.AddComponent<Main_Menu>();
        menu.buttonClip = Clip("Click");
        menu.bgm = Clip("MenuMusic", 20);
        menu.volOn = new Sprite("VolumeOn");
        menu.volOff = new Sprite("VolumeOff");
        // The title grows from zero scale to full, and the Play button slides up from 400 pixels
        // below.
        menu.scaleTweenObjects = new[] { Tween<TweenScale>(Image("Title", canvas, 0, 250, sprite: "Title").gameObject, Vector3.zero, Vector3.one) };
        menu.positionTweenObjects = new[] { Tween<TweenPosition>(Button("PlayButton", canvas, 0, 0, "Play", tap: "Main_Menu.Play").gameObject, new Vector3(0, -400, 0), Vector3.zero) };
        Button("RateButton", canvas, -200, -200, "Rate", tap: "Main_Menu.RateUs");
        Button("SettingsButton", canvas, 200, -200, "Settings", tap: "Main_Menu.Settings");
        // This button both carries MyIAP and taps "MyIAP.MyBuyProduct removeads". Program.Call
        // invokes the first enabled MyIAP found, passing "removeads" as its argument.
        menu.removeAdBtn = Button("RemoveAdsButton", canvas, 500, 300, "RemoveAds", tap: "MyIAP.MyBuyProduct removeads").gameObject;
        menu.removeAdBtn.AddComponent<MyIAP>();
        menu.panel = Panel("QuitPanel", canvas, "Do you want to quit?");
        menu.RateUsPanel = Panel("RateUsPanel", canvas, "Rate us");
        menu.NotePenal = Panel("NotePanel", canvas, "Note: ask a grown-up before buying anything.");
        menu.CharacterPanel = Panel("CharacterPanel", canvas, "Choose your character");
        menu.BoyCharacter = Make("BoyPreview", null, -1, 0, 5, false);
        menu.GirlCharacter = Make("GirlPreview", null, 1, 0, 5, false);
        menu.SettingsPanel = Panel("SettingsPanel", canvas, "Settings");
        // Settings controls go into the panel's sliding box, so they move in with it.
        var box = menu.SettingsPanel.transform.GetChild(0).gameObject;
        // Two buttons share one tap, so Program.Call accepts VolumeOffOn while either of them is
        // shown and interactable.
        menu.Volume = new[] { Button("VolumeButton", canvas, 500, -300, "VolumeOn", tap: "Main_Menu.VolumeOffOn"), Button("SettingsVolumeButton", box, 0, 100, "VolumeOn", tap: "Main_Menu.VolumeOffOn") };
        menu.QDropDown = Ui("QualityDropDown", box, 0, 0).AddComponent<Dropdown>();
        // The listener drops the new index and calls the menu method with no arguments; the
        // resolution dropdown below is wired the same way.
        menu.QDropDown.onValueChanged.AddListener(v => menu.QualitySetting());
        menu.QImage = Image("QualityImage", box, 150, 0, sprite: "Low");
        menu.QualitySprites = new[] { new Sprite("Low"), new Sprite("Medium"), new Sprite("High") };
        menu.RDropDown = Ui("ResolutionDropDown", box, 0, -100).AddComponent<Dropdown>();
        menu.RDropDown.onValueChanged.AddListener(v => menu.ResolutionSetting());
    }

    static void LevelSelection()
    {
        Make("Global").AddComponent<Global>();
        var canvas = Canvas("Canvas");
        var go = Make("LevelSelection");
        var selection = go.AddComponent<EnvoirnmentSelection>();
        Audio(go);
        selection.buttonClip = Clip("Click");
        selection.bgm = Clip("SelectionMusic", 20);
        var levels = Ui("LevelsPanel", canvas);
        selection.positionTweenObjects = new[] { Tween<TweenPosition>(levels, new Vector3(0, 600, 0), Vector3.zero) };
        // Level 1 is built outside the loop and stays interactable.
        Button("Level1", levels, -400, 0, "Day1", tap: "EnvoirnmentSelection.Level 1");
        // Range(2, 4) yields 2 to 5. x = -400 + 200i - 200 gives -200, 0, 200 and 400, continuing
        // Level1's -400 in 200-pixel steps. Each of these buttons starts non-interactable with a
        // Lock image as its child, so locks[0] belongs to level 2.
        selection.locks = Enumerable.Range(2, 4).Select(i =>
        {
            var button = Button("Level" + i, levels, -400 + 200 * i - 200, 0, "Day" + i, tap: "EnvoirnmentSelection.Level " + i);
            button.interactable = false;
            return Image("Lock" + i, button.gameObject, sprite: "Lock").gameObject;
        }).ToArray();
        // The positional arguments here are sprite "Play", active false and the tap, so the Play
        // button starts hidden.
        selection.PlayBtn = Button("PlayButton", canvas, 0, -250, "Play", false, "EnvoirnmentSelection.Play").gameObject;
        selection.loading = Ui("Loading", canvas, active: false);
        selection.lodingBar = Image("LoadingBar", selection.loading);
        selection.lodingBar.fillAmount = 0;
        selection.volOn = new Sprite("VolumeOn");
        selection.volOff = new Sprite("VolumeOff");
        selection.Volume = Button("VolumeButton", canvas, 500, -300, "VolumeOn", tap: "EnvoirnmentSelection.VolumeOffOn");
        selection.WathBtn = Button("WatchVideoButton", canvas, 500, 300, "Video", tap: "EnvoirnmentSelection.WatchVideoToUnlockLevel").gameObject;
    }

    static void SchoolSceneDay()
    {
        var light = Make("Directional Light");
        // The camera starts at (0, 6, -25) looking at the origin. All three camera scripts added
        // below start disabled, so none of them moves it at first.
        var cam = Make("Main Camera", null, 0, 6, -25);
        cam.tag = "MainCamera";
        cam.AddComponent<Camera>();
        var orbit = cam.AddComponent<ThirdPersonOrbitCamBasic>();
        orbit.enabled = false;
        var classCam = cam.AddComponent<ClassCameraController>();
        classCam.enabled = false;
        var rotate = cam.AddComponent<RotateCamEffect>();
        rotate.speed = 5;
        rotate.enabled = false;
        cam.transform.LookAt(Vector3.zero);

        var audio = Make("AudioManager");
        Audio(audio);
        audio.AddComponent<AudioManager>();
        Make("Arrow", null, 0, 3, 0).AddComponent<DirectionArrow>();
        var fadeCanvas = Canvas("FadeCanvas");
        // The fade image starts as fully transparent black over the whole canvas.
        var fade = Image("Fade", fadeCanvas);
        fade.color = new Color(0, 0, 0, 0);
        fade.gameObject.AddComponent<Fade>();

        var go = Make("Manager");
        var m = go.AddComponent<Manager>();
        Audio(go);
        m.GamePlayMusic = Audio(Make("GamePlayMusic"), "LevelMusic");
        m.GamePlayMusic.loop = true;
        m.TPSCamControl = orbit;
        m.CCamCont = classCam;
        m.DirectionalLight = light;
        // The arrow is found by name, so it must already exist and be active. It was made above.
        m.Arrow = GameObject.Find("Arrow");
        m.showCutscene = true;
        m.levelCompleteSound = Clip("LevelComplete", 2);
        m.levelFailSound = Clip("LevelFail", 2);
        m.buttonClickSound = Clip("Click");
        m.PuzzleElementStickSound = Clip("Stick");
        m.QuizTypeSound = Clip("Type");
        m.BellSound = Clip("Bell", 2);
        m.WrongQuesetionBuzzer = Clip("Buzzer");
        m.volOn = new Sprite("VolumeOn");
        m.volOff = new Sprite("VolumeOff");

        // The canvas is stored on the manager before CutScene runs, because StopBus takes it from
        // m.canvas.
        var canvas = m.canvas = Canvas("Canvas");
        Text("Dialogue", canvas, "", 0, 300).gameObject.AddComponent<Dialogue>();
        m.Volume = Button("VolumeButton", canvas, 580, 300, "VolumeOn", tap: "Manager.VolumeOffOn");
        Button("PauseButton", canvas, -580, 300, "Pause", tap: "Manager.Pause");
        Button("ObjectiveButton", canvas, -480, 300, "Objective", tap: "Manager.obj");
        // The joystick image and the jump button are the on-screen controls listed here.
        m.ControlsToOff = new[] { Image("Joystick", canvas, -500, -250, sprite: "Joystick").gameObject, Button("JumpButton", canvas, 500, -250, "Jump").gameObject };
        // The pick and freeze buttons start hidden. Only pick is wired to a tap.
        m.pickButton = Button("PickButton", canvas, 400, -150, "Pick", false, "Manager.Pick").gameObject;
        m.freezeBtn = Button("FreezeButton", canvas, 400, -50, "Freeze", false).gameObject;
        var good = Make("GoodGame", canvas).AddComponent<GoodGame>();
        // The good-game message starts hidden, 100 pixels above centre.
        good.message = Image("GoodGameMessage", canvas, 0, 100, false, "GoodGame").gameObject;
        m.ObjectivePenal = Panel("ObjectivePanel", canvas);
        // This text is placed on the objective panel itself, not in its sliding box.
        Text("O", m.ObjectivePenal, "O").gameObject.AddComponent<ObjectiveTextPrint>();
        m.PausePenal = Panel("PausePanel", canvas, "Paused");
        m.LevelCompletePenal = Panel("LevelCompletePanel", canvas, "Level Complete");
        m.nextLevelBtn = Button("NextButton", m.LevelCompletePenal, 200, -200, "Next", tap: "Manager.NextLevel").gameObject;
        m.LevelFailPenal = Panel("LevelFailPanel", canvas, "Level Failed");
        // One video button on the fail panel. pauseVidBtns is an empty array rather than null.
        m.failVidBtns = new[] { Button("FailVideoButton", m.LevelFailPenal, 200, -200, "Video", tap: "Manager.WatchVideoToResume").gameObject };
        m.pauseVidBtns = new GameObject[0];
        m.RateUsPenal = Panel("RateUsPanel", canvas, "Rate us");
        m.loading = Panel("Loading", canvas, "Loading...");
        m.vidNotPanel = Ui("VidNotPanel", canvas, 0, -300, false);
        Text("VidNotText", m.vidNotPanel, "Video not available");
        // The notice slides from 400 to 300 pixels below centre, which is where the panel is
        // placed.
        Tween<TweenPosition>(m.vidNotPanel, new Vector3(0, -400, 0), new Vector3(0, -300, 0));
        m.ResumePanel = Panel("ResumePanel", canvas);
        m.resumeLoading = Image("ResumeLoading", m.ResumePanel);

        // Index 0 is the boy and index 1 the girl. CutScene reads m.Characters, so this line must
        // come first.
        m.Characters = new[] { Character("Boy"), Character("Girl") };
        m.CutScene = CutScene(m);
        // Range(1, 5) builds levels 1 to 5, so levels[0] is Level1, and level 5 takes the default
        // case.
        m.levels = Enumerable.Range(1, 5).Select(Level).ToArray();
    }

    static Transform Character(string name)
    {
        // The character starts inactive and tagged Player. Its hand child, tagged Grab, sits 0.5
        // up and 0.5 ahead.
        var go = Make(name, null, 0, 0, 0, false);
        go.tag = "Player";
        go.AddComponent<BoxCollider>().size = new Vector3(0.6f, 1.8f, 0.6f);
        go.AddComponent<Rigidbody>();
        go.AddComponent<Animator>();
        go.AddComponent<ThirdPersonCharacter>();
        go.AddComponent<ThirdPersonUserControl>();
        var hand = Make(name + "Hand", go, 0, 0.5f, 0.5f);
        hand.tag = "Grab";
        hand.AddComponent<BoxCollider>().size = new Vector3(0.4f, 0.4f, 0.4f);
        return go.transform;
    }

    /// <summary>The bus drives through the stop, where StopBus boards the kids and the player.</summary>
    static GameObject CutScene(Manager m)
    {
        var cut = Make("CutScene");
        var stop = Make("BusStop", cut, 0, 0, 0);
        stop.AddComponent<BoxCollider>().size = new Vector3(4, 3, 2);
        var stopBus = stop.AddComponent<StopBus>();
        stopBus.stopRate = 4;
        stopBus.CutScene = cut;
        stopBus.canvas = m.canvas;
        stopBus.DoorSound = Clip("Door");
        var gate = Make("BusGate", cut, 1, 0, 0);
        stopBus.BusGateAnim = gate.AddComponent<Animator>();
        stopBus.BusGateAnim.enabled = false;
        stopBus.HootingSound = Audio(Make("Hooting", cut), "Hooting", 10);
        // Four kids stand hidden in a line at x = 2, z = -1 to -4.
        stopBus.kids = Enumerable.Range(1, 4).Select(i => Make("Kid" + i, cut, 2, 0, -i, false)).ToArray();
        stopBus.PlayerBoy = Make("BusBoy", cut, 2, 0, 0, false);
        stopBus.PlayerGirl = Make("BusGirl", cut, 2, 0, 0, false);
        // The original characters are passed along with the bus copies, in the same boy-then-girl
        // order.
        stopBus.OrgPlayerBoy = m.Characters[0];
        stopBus.OrgPlayerGirl = m.Characters[1];
        // Both school gates stand at z = 60 and swing from 0 to 90 degrees about y. Their tweens
        // start disabled, so they do not move yet.
        stopBus.GatesClose = new[] { Make("SchoolGateLeft", cut, -3, 0, 60), Make("SchoolGateRight", cut, 3, 0, 60) }
            .Select(g =>
            {
                var tween = Tween<TweenRotation>(g, Vector3.zero, new Vector3(0, 90, 0));
                tween.enabled = false;
                return tween;
            }).ToArray();
        var bus = Make("Bus", cut);
        // The bus is tagged "Bus" and has a box collider, so it can meet the stop's collider.
        bus.tag = "Bus";
        bus.AddComponent<BoxCollider>().size = new Vector3(2.5f, 3, 10);
        var spline = bus.AddComponent<splineMove>();
        spline.speed = 10;
        // Waypoints at z = -60, 0 and 200, all at x = -1, so the bus passes through the stop at z
        // = 0. Moving starts as soon as the scene is built.
        spline.waypoints = new[] { -60, 0, 200 }.Select(z => Make("Waypoint" + z, cut, -1, 0, z).transform).ToArray();
        spline.StartMove();
        return cut;
    }

    /// <summary>
    /// Each spot starts inactive with a 2-unit box. TaskWithoutSitting is true only for a task
    /// above 0 without sitting. TeacherDesk (5, no sit) gives true, QuizDesk (1, sit) gives false,
    /// and ClassDoor (0) gives false.
    /// </summary>
    static PositioningEventTrigger Spot(LevelManager level, string name, float x, float z, string dlg, int task = 0, bool sit = false)
    {
        var go = Make(name, level.gameObject, x, 0, z, false);
        go.AddComponent<BoxCollider>().size = new Vector3(2, 2, 2);
        var spot = go.AddComponent<PositioningEventTrigger>();
        spot.PositionParticles = Make(name + "Particles", go);
        spot.Dlg = dlg;
        spot.taskIndex = task;
        spot.Sit = sit;
        spot.TaskWithoutSitting = task > 0 && !sit;
        spot.sittingPosition = Make(name + "Seat", go, 0, 0, 0.5f).transform;
        spot.camPosition = Make(name + "CamPosition", go, 0, 3, -4).transform;
        spot.camTarget = Make(name + "CamTarget", go, 0, 1, 2).transform;
        return spot;
    }

    static GameObject Level(int n)
    {
        var go = Make("Level" + n, active: false);
        var level = go.AddComponent<LevelManager>();
        // Each level gets its own canvas as a child of the level object, so it shows and hides
        // with that level.
        var ui = Canvas("Level" + n + "Canvas", go);
        switch (n)
        {
            case 1:
                level.ProgressingPositions = new[] { Spot(level, "ClassDoor", 0, 10, "Go To Your Class."), Spot(level, "QuizDesk", 10, 10, "Sit At Your Desk.", 1, true) };
                level.Quiz = Quiz(ui);
                break;
            case 2:
                var playground = Spot(level, "Playground", -10, 10, "Go To The Playground.", 2);
                // Playground is built first so the game can hook it, but SportsHall is listed
                // before it.
                level.ProgressingPositions = new[] { Spot(level, "SportsHall", -20, -10, "Go To The Sports Hall.", 7), playground };
                var game = FreezeTag(go, ui);
                // Reaching the playground spot starts freeze tag, and the same spot is the game's
                // starting position.
                playground.OnReaching_Triger.AddListener(game.CallStartGame);
                game.startingPosition = playground;
                level.SportHallPlay = Make("SportsHallArea", go, -20, 0, -10).AddComponent<PlayInSportsHall>();
                level.SportHallPlay.gameObject.AddComponent<BoxCollider>().size = new Vector3(10, 4, 10);
                break;
            case 3:
                level.ProgressingPositions = new[] { Spot(level, "TeacherDesk", 20, 0, "Get Your Assignment From The Teacher.", 5), Spot(level, "PuzzleDesk", 10, -10, "Sit And Solve The Puzzle.", 3, true) };
                level.puzzle = Puzzle(go, ui);
                var assignment = Make("Assignment", go, 20, 0, 0);
                assignment.AddComponent<BoxCollider>().size = new Vector3(2, 2, 2);
                level.assignment = assignment.AddComponent<GiveAssignment>();
                break;
            case 4:
                level.ProgressingPositions = new[] { Spot(level, "BagSpot", 0, -20, "Pick Up Your Bag.", 6), Spot(level, "LunchTable", -10, -10, "Sit At The Lunch Table.", 4, true) };
                level.lunch = Lunch(go);
                var bag = Make("Bag", go, 0, 0, -20);
                bag.AddComponent<BoxCollider>().size = new Vector3(2, 2, 2);
                bag.AddComponent<MeshRenderer>().materials = new[] { new Material("BagCloth"), new Material("BagStrap") };
                level.pickableObject = bag.AddComponent<PickAble>();
                level.pickableObject.renderer = new[] { bag.GetComponent<MeshRenderer>() };
                break;
            default:
                level.ProgressingPositions = new[] { Spot(level, "ClassDoor", 0, 10, "Go To Your Class."), Spot(level, "SchoolGate", 0, -5, "Go Home Through The Gate.") };
                break;
        }
        return go;
    }

    static QuizStarter Quiz(GameObject ui)
    {
        // The starter goes on the level object, the parent of the level's canvas.
        var starter = Make("QuizStarter", ui.transform.parent.gameObject).AddComponent<QuizStarter>();
        starter.blackBoardTarget = Make("Blackboard", starter.gameObject, 10, 2, 16).transform;
        starter.blackBoardCamPosition = Make("BlackboardCamPosition", starter.gameObject, 10, 2, 12).transform;
        // The classroom camera controller is looked up here, so SchoolSceneDay must build the
        // camera before the levels.
        starter.CCamCont = Object.FindObjectsOfType(typeof(ClassCameraController)).Cast<ClassCameraController>().First();
        var screen = Ui("QuizScreen", ui, active: false);
        starter.QuizScreen = screen;
        var quiz = starter.Quiz = screen.AddComponent<NamePictureQuiz>();
        quiz.TotalNumQuestion = 3;
        quiz.NumOfHints = 3;
        quiz.hintCountTxt = Text("HintCount", screen, "", 500, 250);
        quiz.hintBtn = Button("HintButton", screen, 400, 250, "Hint", tap: "NamePictureQuiz.ShowHint").gameObject;
        quiz.videoBtn = Button("HintVideoButton", screen, 400, 150, "Video", tap: "NamePictureQuiz.WatchVideoToGetHints").gameObject;
        // Four questions are available for three asked. Apple and Ball get an empty second name.
        quiz.AllQuestions = new[] { ("Cat", "Kitten"), ("Dog", "Puppy"), ("Apple", ""), ("Ball", "") }
            .Select(q => new PictureNameQuestion { Pic = new Sprite(q.Item1 + "Picture"), Name = q.Item1, Name1 = q.Item2 }).ToArray();
        quiz.Elements = Enumerable.Range(1, 2).Select(i =>
        {
            // Two slots at x = -300 and 300, each with its hint text and answer field 150 pixels
            // below.
            var slot = Ui("QuizSlot" + i, screen, -300 + 600 * (i - 1), 0);
            var hint = Text("Hint" + i, slot, "Enter Name...", 0, -150);
            hint.gameObject.AddComponent<VanishingEffect>().myType = VanishingEffect.Type.Text;
            hint.GetComponent<VanishingEffect>().numOfBlinks = 3;
            var cross = Image("Cross" + i, slot, 100, 0, false, "Cross").gameObject;
            cross.AddComponent<Animator>();
            var input = Ui("Answer" + i, slot, 0, -150).AddComponent<InputField>();
            // Slot 1's listener passes 0 and slot 2's passes 1, whatever text was entered.
            int index = i - 1;
            input.onEndEdit.AddListener(text => quiz.OnEdit(index));
            return new QuizUIElements { input = input, Hint = hint, hintDuration = 2, Img = Image("Picture" + i, slot, active: false), Tick = Image("Tick" + i, slot, 100, 0, false, "Tick"), Cross = cross };
        }).ToArray();
        return starter;
    }

    static FreezeTagGame FreezeTag(GameObject level, GameObject ui)
    {
        var game = Make("FreezeTag", level, -10, 0, 20).AddComponent<FreezeTagGame>();
        game.FadeImg = Image("FreezeFade", ui, active: false);
        game.FadeImg.color = new Color(0, 0, 0, 0);
        var ending = Make("FreezeEnd", level, -10, 0, 15).transform;
        // Three friends at x = -10, -6 and -2, z = 20. Their agents start with speed 0.
        game.allPlayers = Enumerable.Range(1, 3).Select(i =>
        {
            var friend = Make("Friend" + i, level, -14 + 4 * i, 0, 20);
            friend.AddComponent<BoxCollider>().size = new Vector3(0.6f, 1.8f, 0.6f);
            friend.AddComponent<Animator>();
            var agent = friend.AddComponent<NavMeshAgent>();
            agent.speed = 0;
            agent.stoppingDistance = 0.5f;
            var f = friend.AddComponent<FriendsController>();
            // Targets at x = -18 + 8i - 8 give -18, -10 and -2, all at z = 28 and hidden.
            f.target = Make("Friend" + i + "Target", level, -18 + 8 * i - 8, 0, 28, false).transform;
            f.maxSpeed = 3;
            f.MrFreezeSprite = new Sprite("MrFreeze");
            f.MrFreeze = Make("Friend" + i + "Freeze", friend, 0, 2.2f, 0, false);
            f.MrFreeze.AddComponent<SpriteRenderer>();
            f.GameEndingPositions = ending;
            return f;
        }).ToArray();
        return game;
    }

    static Puzzle Puzzle(GameObject level, GameObject ui)
    {
        var puzzle = Make("Puzzle", level).AddComponent<Puzzle>();
        // The board and the camera position share x = 10, y = 2, with the camera 4 units further
        // back at z = -8.
        puzzle.tartget = Make("PuzzleBoard", level, 10, 2, -4).transform;
        puzzle.position = Make("PuzzleCamPosition", level, 10, 2, -8).transform;
        var screen = puzzle.PuzzleCanvasScreen = Canvas("PuzzleScreen", level, false);
        puzzle.look = Image("PuzzleLook", screen, 0, 250, false, "WellDone").gameObject;
        puzzle.PuzzleLookToShow = Image("PuzzlePicture", screen, 400, 250, false, "PuzzlePicture").gameObject;
        puzzle.NumOfHints = 2;
        puzzle.hintCountTxt = Text("PuzzleHintCount", screen, "", 550, -250);
        puzzle.hintBtn = Button("PuzzleHintButton", screen, 450, -250, "Hint", tap: "Puzzle.ShowHint").gameObject;
        puzzle.videoBtn = Button("PuzzleVideoButton", screen, 450, -150, "Video", tap: "Puzzle.WatchVideoToGetHints").gameObject;
        puzzle.BaseElements = new PBaseElement[3];
        puzzle.UperElements = new DragElement[3];
        for (int i = 0; i < 3; i++)
        {
            // Slots sit at x = -200, 0 and 200 and are tagged DroppingPosition. Their scale tweens
            // to 1.2 start disabled.
            var slot = Image("Slot" + (i + 1), screen, -200 + 200 * i, 100, sprite: "Slot" + (i + 1));
            slot.tag = "DroppingPosition";
            slot.gameObject.AddComponent<BoxCollider2D>().size = new Vector2(50, 50);
            Tween<TweenScale>(slot.gameObject, Vector3.one, new Vector3(1.2f, 1.2f, 1)).enabled = false;
            puzzle.BaseElements[i] = slot.gameObject.AddComponent<PBaseElement>();
            puzzle.BaseElements[i].myPuzzle = puzzle;
            // Pieces are laid out in reverse, x = 200, 0 and -200, so Piece1 starts under Slot3
            // rather than under its own slot.
            var piece = Image("Piece" + (i + 1), screen, 200 - 200 * i, -160, sprite: "Piece" + (i + 1));
            piece.gameObject.AddComponent<BoxCollider2D>().size = new Vector2(50, 50);
            Tween<TweenScale>(piece.gameObject, Vector3.one, new Vector3(1.2f, 1.2f, 1)).enabled = false;
            puzzle.UperElements[i] = piece.gameObject.AddComponent<DragElement>();
        }
        return puzzle;
    }

    static Lunch Lunch(GameObject level)
    {
        // The lunch canvas starts inactive. myCanvas is the Canvas component on that same object.
        var canvas = Canvas("Lunch", level, false);
        var lunch = canvas.AddComponent<Lunch>();
        lunch.myCanvas = canvas.GetComponent<Canvas>();
        lunch.TotalNumFoods = 3;
        lunch.Fruits = new[] { new Sprite("Apple"), new Sprite("Banana"), new Sprite("Orange") };
        lunch.background = Image("LunchBackground", canvas, active: false, sprite: "Tray").gameObject;
        lunch.FruitImage = Image("Fruit", canvas, 0, -250, false);
        lunch.MovingFruit = Image("MovingFruit", canvas, 0, -250, false);
        lunch.myRect = (RectTransform)lunch.MovingFruit.transform;
        // The moving fruit's shrink tween to 0.3 starts disabled.
        Tween<TweenScale>(lunch.MovingFruit.gameObject, Vector3.one, new Vector3(0.3f, 0.3f, 1)).enabled = false;
        return lunch;
    }
}
