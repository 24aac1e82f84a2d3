/*
 * Builds each scene's objects from code. Register pairs every scene name with its builder, and
 * every builder starts with EnsureKept, which creates the cross-load controllers only when they
 * are missing. Each builder then makes its own GameObjects, fills script fields and adds Button
 * listeners that call script methods. The private helpers make named objects, UI objects with a
 * RectTransform, labels, buttons, images, animators, colliders and clips. The two bowling scenes
 * share BowlingStage, Loader and DropLimits, so their geometry matches, and Rounds builds the
 * 28-round table that the progression scene gives its RoundDefinitionManager.
 */
using System;
using System.Collections.Generic;
using Facebook.Unity;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// The scenes, built in code as the Unity editor would have laid them out: each scene's objects, the
/// inspector values of their scripts, and the Buttons wired to the methods the scene calls.
/// Art, sound and textures are blank placeholders.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// These strings are used in three places: Register keys each builder by them, Program starts
    /// the game at Menu, and EnsureKept gives Menu to SocialController as FBdataRequestScene.
    /// Changing a value changes the name all of those use.
    /// </summary>
    public const string Menu = "1.Menu", Loading = "2.Loading", Progression = "3.ProgessionScene", TargetBrief = "4.TargetBrief",
        Gameplay = "5.Gameplay", WinLose = "6.WinLose", Tutorial = "7.Tutorial";

    /// <summary>
    /// Program calls this before Host.Start(Menu), so all seven names already have builders when
    /// the first scene is started.
    /// </summary>
    public static void Register()
    {
        Host.RegisterScene(Menu, BuildMenu);
        Host.RegisterScene(Loading, BuildLoading);
        Host.RegisterScene(Progression, BuildProgression);
        Host.RegisterScene(TargetBrief, BuildTargetBrief);
        Host.RegisterScene(Gameplay, BuildGameplay);
        Host.RegisterScene(WinLose, BuildWinLose);
        Host.RegisterScene(Tutorial, BuildTutorial);
    }

    #region helpers
    static GameObject Obj(string name, Transform parent = null, bool active = true)
    {
        GameObject go = new GameObject(name);
        // worldPositionStays is false, so a child keeps the local position, rotation and scale it
        // was made with rather than being adjusted to hold its world pose.
        if (parent != null) go.transform.SetParent(parent, false);
        if (!active) go.SetActive(false);
        return go;
    }

    static GameObject UI(string name, Transform parent = null, bool active = true)
    {
        GameObject go = Obj(name, parent, active);
        // The RectTransform is added so UI code can read one from these objects, as Loader does
        // with GetComponent<RectTransform>.
        go.AddComponent<RectTransform>();
        return go;
    }

    static Text Label(string name, Transform parent, string text = "", bool active = true)
    {
        Text t = UI(name, parent, active).AddComponent<Text>();
        t.text = text;
        return t;
    }

    static Button Btn(string name, Transform parent, UnityAction click, bool active = true)
    {
        Button b = UI(name, parent, active).AddComponent<Button>();
        // A null click leaves the Button with no listener. Callers that need more than one
        // listener add them afterwards, as the pause and resume buttons do.
        if (click != null) b.onClick.AddListener(click);
        return b;
    }

    static Image Img(string name, Transform parent, string sprite = null, bool active = true)
    {
        Image i = UI(name, parent, active).AddComponent<Image>();
        // Only a Sprite carrying the given name is made, and that name is what Commands.Show
        // prints. With no name the sprite stays null and Show reports "(none)".
        if (sprite != null) i.sprite = new Sprite { name = sprite };
        return i;
    }

    static Animator Anim(GameObject go, string defaultState, float length = 1f)
    {
        Animator a = go.AddComponent<Animator>();
        a.defaultState = defaultState;
        // A null default state records no length. A named one gets the given length, 1 unless
        // stated, so TargetIn runs for 1 while BarIn runs for 0.5.
        if (defaultState != null) a.stateLengths[defaultState] = length;
        return a;
    }

    static T Comp<T>(string name, Transform parent = null) where T : Component
    {
        return Obj(name, parent).AddComponent<T>();
    }

    static Transform Point(string name, Transform parent, float x, float y, float z)
    {
        // With a null parent the local position is also the world position; DropLimits and the
        // bowling positions rely on this.
        Transform t = Obj(name, parent).transform;
        t.localPosition = new Vector3(x, y, z);
        return t;
    }

    static BoxCollider Box(GameObject go, Vector3 size, bool trigger = false)
    {
        BoxCollider c = go.AddComponent<BoxCollider>();
        c.size = size;
        c.isTrigger = trigger;
        return c;
    }

    static AudioClip[] Clips(string name, int count, float length)
    {
        AudioClip[] clips = new AudioClip[count];
        // Names are numbered from 1: Clips("cheer", 2, 3f) gives cheer1 and cheer2, each 3 long.
        for (int i = 0; i < count; i++) clips[i] = new AudioClip(name + (i + 1), length);
        return clips;
    }

    static Camera MainCamera(Vector3 position, Vector3 euler)
    {
        Camera cam = Comp<Camera>("Main Camera");
        // The MainCamera tag is what Camera.main looks for.
        cam.tag = "MainCamera";
        cam.transform.position = position;
        cam.transform.eulerAngles = euler;
        return cam;
    }

    /// <summary>The pitch, on layer 8: the layer the drop-point raycast looks for.</summary>
    static BoxCollider Pitch()
    {
        GameObject pitch = Obj("Pitch");
        // Centred at z 12 with a box 16 deep, the pitch spans z 4 to 20. That covers the drop
        // limits (z 7 to 13), the batsman at z 5 and the bowling positions at z 20.
        pitch.transform.position = new Vector3(0, 0, 12);
        pitch.tag = "pitch";
        pitch.layer = 8;
        // The pitch is 3 wide, so it spans x -1.5 to 1.5, and it is a trigger rather than a solid
        // floor.
        return Box(pitch, new Vector3(3, 0.1f, 16), true);
    }

    /// <summary>What both bowling scenes open with: the cameras looking down the pitch, the pitch, and the ball.</summary>
    static GameObject BowlingStage(string ballName, out Camera uiCam, out BoxCollider pitchCollider)
    {
        // Yaw 180 turns the camera at z 24 back down the pitch toward the batsman at z 5. The 20
        // degree pitch tilts it down from its height of 5.
        MainCamera(new Vector3(0, 5, 24), new Vector3(20, 180, 0));
        // The UI camera keeps its default pose; in this document only the swipe trail controllers
        // are handed it.
        uiCam = Comp<Camera>("UICamera");
        pitchCollider = Pitch();
        return Ball(ballName);
    }

    static GameObject Ball(string name)
    {
        GameObject ball = Obj(name);
        // The "ball" tag is how Commands.Hit finds the ball in both bowling scenes, whatever the
        // object is named.
        ball.tag = "ball";
        ball.AddComponent<MeshRenderer>();
        ball.AddComponent<Rigidbody>();
        // This is a solid 0.1 cube. The pitch, bat, stumps and wide boxes it can meet are
        // triggers, while the fields and the batsman's body are solid.
        Box(ball, new Vector3(0.1f, 0.1f, 0.1f));
        ball.AddComponent<TrailRenderer>();
        return ball;
    }

    /// <summary>The drop point's hold loader: a filled Image.</summary>
    static RectTransform Loader(Transform canvas)
    {
        Image loader = Img("Loader", canvas);
        // Filled is what lets Commands.Show print its fillAmount. The drop controllers store the
        // RectTransform, not the Image.
        loader.type = Image.Type.Filled;
        return loader.GetComponent<RectTransform>();
    }

    /// <summary>Where the ball may land: near left, near right, far left, far right.</summary>
    static Transform[] DropLimits()
    {
        // Callers read this array by position, so the order NearL, NearR, FarL, FarR must stay.
        // Together the points mark x -1 to 1 and z 7 to 13 in world space.
        return new[] { Point("NearL", null, -1, 0, 7), Point("NearR", null, 1, 0, 7), Point("FarL", null, -1, 0, 13), Point("FarR", null, 1, 0, 13) };
    }

    /// <summary>The objects Unity keeps across loads, made by whichever scene comes first.</summary>
    static void EnsureKept()
    {
        // A new GameSceneController is made when either test is true: the static name has never
        // been set, or no instance is found.
        if (GameSceneController.mainMenuSceneNameST == null || UnityEngine.Object.FindObjectOfType<GameSceneController>() == null)
        {
            GameSceneController gsc = Comp<GameSceneController>("GameSceneController");
            // Only this object is marked to survive loads here. The analytics and social objects
            // are created only while their static instance is null.
            UnityEngine.Object.DontDestroyOnLoad(gsc.gameObject);
        }
        if (GoogleAnalyticsV4.instance == null) Comp<GoogleAnalyticsV4>("GoogleAnalytics");
        if (SocialController.instance == null)
        {
            GameObject social = Obj("SocialController");
            SocialController sc = social.AddComponent<SocialController>();
            sc.leaderboardPermission = SocialController.LeaderboardType.nonRealtimeLeaderboard;
            sc.scoreMode = SocialController.GameMode.absolute;
            sc.gameLink = "https://cricket.example/play";
            sc.pictureLink = "https://cricket.example/brag.png";
            sc.FBdataRequestScene = Menu;
            social.AddComponent<SocialPropertyManager>();
            // The popup is registered only when Resources.Load finds nothing at popUpPrefabPath,
            // so a later scene build does not register it again.
            if (Resources.Load(sc.popUpPrefabPath) == null) Host.RegisterResource(sc.popUpPrefabPath, PopupPrefab());
        }
    }

    static GameObject PopupPrefab()
    {
        // The popup root is made without a parent, so it sits under no scene canvas; it is handed
        // to the host as a resource.
        GameObject root = UI("GUIpopup");
        Popup popup = root.AddComponent<Popup>();
        popup.messageTXT = Label("PopupText", root.transform);
        popup.g = root;
        return root;
    }
    #endregion

    static void BuildMenu()
    {
        EnsureKept();
        Transform canvas = UI("MenuCanvas").transform;
        MainMenuUIcontroller menu = Comp<MainMenuUIcontroller>("MainMenu", canvas);
        UI_Controller ui = Comp<UI_Controller>("UI_Controller", canvas);

        // The play button's scale tween, toward 1.2 on every axis, is not stored on the menu, and
        // neither is the button itself.
        Btn("PlayButton", canvas, menu.PressPlayButton).gameObject.AddComponent<TweenScale>().to = new Vector3(1.2f, 1.2f, 1.2f);
        menu.leaderboardButton = Btn("LeaderboardButton", canvas, menu.PressLeaderboardButton);
        // Quit calls Application.Quit directly, with no menu method in between.
        menu.quitButton = Btn("QuitButton", canvas, Application.Quit);
        // The loader and the network-error label start inactive and are reached only through menu
        // fields.
        menu.loader = UI("Loader", canvas, false);
        menu.networkErrorNotif = Label("NetworkError", canvas, "Network error! Loading offline...", false).gameObject;
        menu.mainMenuSoundSRC = menu.gameObject.AddComponent<AudioSource>();
        // These are ten name and score slots. Index i holds the labels Name(i+1) and Score(i+1),
        // so nameUser[0] is Name1 and nameUser[9] is Name10.
        menu.nameUser = new Text[10];
        menu.scoreUser = new Text[10];
        Transform board = UI("Leaderboard", canvas).transform;
        for (int i = 0; i < 10; i++)
        {
            menu.nameUser[i] = Label("Name" + (i + 1), board);
            menu.scoreUser[i] = Label("Score" + (i + 1), board);
        }

        // The registration panel starts inactive and is shared: UI_Controller holds the panel,
        // while the menu script holds its inputs, submit button and the two error labels, which
        // also start hidden.
        GameObject panel = UI("RegistrationPanel", canvas, false);
        ui.registrationPanel = panel;
        menu.userNameRegistration = Label("NameInput", panel.transform);
        menu.userMobileNoRegistration = Label("MobileInput", panel.transform);
        menu.registrationSubmitButton = Btn("SubmitButton", panel.transform, menu.PressRegistrationSubmitButton);
        Btn("OkArrowButton", panel.transform, menu.PressOkArrowRegistrationButton);
        menu.nameErrorNotif = Label("NameError", panel.transform, "Name: 4 to 14 letters", false).gameObject;
        menu.mobNumErrorNotif = Label("MobileError", panel.transform, "Mobile: 10 to 14 digits", false).gameObject;

        SrvControl srv = Comp<SrvControl>("SrvControl");
        // LEADERBOARD_FORMAT picks the parse mode. "xml" gives md_xml with str_sp_users "player",
        // and "json" gives md_json. Any other value, including unset (which becomes "normal"),
        // gives md_normal. The raw value also goes into the query string, so format=abc asks the
        // server for abc but parses as normal.
        string format = Environment.GetEnvironmentVariable("LEADERBOARD_FORMAT") ?? "normal";
        srv.md_parse = format == "xml" ? Mood_Parse.md_xml : format == "json" ? Mood_Parse.md_json : Mood_Parse.md_normal;
        srv.str_url_to_parse = "http://game-server.example/api/leaderboard?format=" + format;
        srv.str_sp_users = format == "xml" ? "player" : ";";
        srv.str_sp_user_data = ",";

        FBUIHandler fb = Comp<FBUIHandler>("FacebookPanel", canvas);
        // The menu holds the login button as facebookLoginButton, but the button calls the panel's
        // PressLoginButton.
        menu.facebookLoginButton = Btn("FacebookButton", fb.transform, fb.PressLoginButton);
        Btn("ShareButton", fb.transform, fb.PressShareButton);
        Btn("InviteButton", fb.transform, fb.PressInviteButton);
        fb.playerName = Label("FBPlayerName", fb.transform);
        fb.playerScore = Label("FBPlayerScore", fb.transform);
        fb.answerText = Label("FBAnswer", fb.transform);
        fb.playerPicture = UI("FBPlayerPicture", fb.transform).AddComponent<RawImage>();
        // These are three friend slots, laid out like the leaderboard: index 0 is FBFriend1 and
        // index 2 is FBFriend3.
        fb.friendNames = new Text[3];
        fb.friendScores = new Text[3];
        fb.friendPictures = new RawImage[3];
        for (int i = 0; i < 3; i++)
        {
            fb.friendNames[i] = Label("FBFriend" + (i + 1) + "Name", fb.transform);
            fb.friendScores[i] = Label("FBFriend" + (i + 1) + "Score", fb.transform);
            fb.friendPictures[i] = UI("FBFriend" + (i + 1) + "Picture", fb.transform).AddComponent<RawImage>();
        }

        // The SDK example components sit on their own object outside the canvas, with no fields
        // set.
        GameObject examples = Obj("FacebookExamples");
        examples.AddComponent<Facebook.Unity.Example.AccessTokenMenu>();
        examples.AddComponent<Facebook.Unity.Example.AppEvents>();
        examples.AddComponent<Facebook.Unity.Example.AppLinks>();
    }

    static void BuildLoading()
    {
        EnsureKept();
        Transform canvas = UI("LoadingCanvas").transform;
        Scr_Loading loading = Comp<Scr_Loading>("Loading", canvas);
        Scr_Button_Clicks clicks = Comp<Scr_Button_Clicks>("ButtonClicks", canvas);
        loading.ui_back = Img("LoadingBack", canvas);
        // The bar is a Filled child of the backdrop, so Show prints its fillAmount.
        loading.ui_loading = Img("LoadingBar", loading.ui_back.transform);
        loading.ui_loading.type = Image.Type.Filled;
        GameObject spinner = UI("LoadingSpinner", loading.ui_back.transform);
        TweenRotate spin = spinner.AddComponent<TweenRotate>();
        spin.transform_space = TransformMode.rect;
        spin.to = new Vector3(0, 0, 175);
        spinner.AddComponent<RotationTween>();

        // Both choice panels start active. The Tutorial and StartTutorial buttons call the same
        // clk_btn_tutorial.
        loading.ui_play_tutorial = UI("PlayTutorialChoice", canvas);
        Btn("PlayButton", loading.ui_play_tutorial.transform, clicks.clk_btn_play);
        Btn("TutorialButton", loading.ui_play_tutorial.transform, clicks.clk_btn_tutorial);
        loading.ui_tutorial = UI("TutorialPanel", canvas);
        Btn("StartTutorialButton", loading.ui_tutorial.transform, clicks.clk_btn_tutorial);

        Scr_Facts facts = Comp<Scr_Facts>("Facts", canvas);
        facts.img_facts = Img("FactImage", facts.transform);
        facts.lst_facts_images = new List<Image>();
        // Four inactive images named fact1 to fact4 are listed in that order, beside the active
        // FactImage.
        for (int i = 1; i <= 4; i++) facts.lst_facts_images.Add(Img("Fact" + i, facts.transform, "fact" + i, false));

        // ScoreUploader gets its own object outside the canvas, with no fields set.
        Comp<ScoreUploader>("ScoreUploader");
    }

    /// <summary>28 rounds: 7 stadiums of 4 matches; each stadium's last match is a drop-wicket round.</summary>
    public static List<Round> Rounds()
    {
        List<Round> rounds = new List<Round>();
        // Opponents cycle in the order Enum.GetValues returns: round i faces opponents[i % count].
        OpponentCountries[] opponents = (OpponentCountries[])Enum.GetValues(typeof(OpponentCountries));
        for (int i = 0; i < 28; i++)
        {
            // Integer division groups four matches per stadium: i = 13 gives stadium 3 and match
            // 1, the fourteenth round.
            int stadium = i / 4, match = i % 4;
            // Match 3, the fourth of each stadium, is the drop-wicket round: i = 3, 7, and so on
            // up to 27.
            bool dropWicket = match == 3;
            // Arguments are positional. For i = 13 (stadium 3, match 1): first 6 * (1 + 1) = 12,
            // second 2 + 3 / 2 = 3, third 10 + 12 + 2 = 24, fourth 280, eighth 7, last flag false.
            // For i = 15 the drop-wicket branch gives second 2 + 3 / 3 = 3 and third 28. Match 2
            // adds 6 to the first, so i = 14 gives 18. The last flag is true from stadium 4 on,
            // which is rounds 17 to 28.
            Round r = new Round(6 * (1 + stadium / 2) + (match == 2 ? 6 : 0), dropWicket ? 2 + stadium / 3 : 2 + stadium / 2, 10 + 4 * stadium + 2 * match,
                150 + 10 * i, 0, 0, opponents[i % opponents.Length], 4 + stadium,
                dropWicket ? WinningCondition.dropWicket : WinningCondition.runWicketBallAllSatisfy, 0f, stadium >= 4);
            // Names run Round1 to Round28, one above the index.
            r.roundName = "Round" + (i + 1);
            // Stadiums 0 and 1 give mode 0, stadiums 2 and 3 give 1, stadiums 4 and 5 give 2, and
            // stadium 6 gives 3. Math.Min holds it at 3.
            r.batsman_AI_mode = (AImode)Math.Min(3, stadium / 2);
            rounds.Add(r);
        }
        return rounds;
    }

    static void BuildProgression()
    {
        EnsureKept();
        // A fresh Rounds list is built every time this scene is built.
        Comp<RoundDefinitionManager>("RoundDefinitionManager").allRoundDefinitions = Rounds();
        // The camera starts at x -60, which is Stadium1's x.
        CameraPosition camPos = MainCamera(new Vector3(-60, 10, -30), Vector3.zero).gameObject.AddComponent<CameraPosition>();
        Transform canvas = UI("ProgressionCanvas").transform;

        StadiumHightlightController highlight = Comp<StadiumHightlightController>("HighlightController");
        MatchesController matches = Comp<MatchesController>("MatchesController");
        ProgressionManager progression = Comp<ProgressionManager>("ProgressionManager");
        // The references run both ways: the camera and highlight controllers each hold the other,
        // and the manager holds all three.
        progression.matchController = matches;
        progression.camPos = camPos;
        progression.highlightController = highlight;
        progression.HiddenColor = new Color(0.3f, 0.3f, 0.3f);
        camPos.highlightController = highlight;
        highlight.matchesController = matches;
        highlight.Camposition = camPos;

        progression.StadiumObject = Obj("Stadiums").transform;
        for (int i = 0; i < 7; i++)
        {
            // Copying the loop variable gives each listener its own index. A lambda capturing i
            // itself would see the loop's final value, 7, on every button.
            int index = i;
            GameObject stadium = UI("Stadium" + (i + 1), progression.StadiumObject);
            // Stadiums are spaced 18 apart along x: Stadium1 at -60 and Stadium7 at 48.
            stadium.transform.position = new Vector3(-60 + 18 * i, 0, 0);
            StadiumHighlight sh = stadium.AddComponent<StadiumHighlight>();
            stadium.AddComponent<Button>().onClick.AddListener(() => highlight.SetStadium(index));
            // Every stadium image starts in HiddenColor (0.3 grey), and every stadium lock starts
            // active.
            Img("Stadium", stadium.transform).color = progression.HiddenColor;
            UI("Tfx", stadium.transform).AddComponent<TextFx.TextFxUGUI>().text = "Stadium " + (i + 1);
            Anim(UI("TFXBG", stadium.transform), null);
            UI("Ring", stadium.transform).AddComponent<RingAnimation>();
            sh.lockObject = Img("Lock", stadium.transform, "lock").gameObject;
        }

        highlight.ButtonsPanel = UI("ButtonsPanel", canvas);
        // MatchesButton is made inactive and registered in the panel animator's activeWhile map
        // under "Show". It is the only button here that calls GoToTargetBriefScene.
        Anim(highlight.ButtonsPanel, null).activeWhile["Show"] = Btn("MatchesButton", highlight.ButtonsPanel.transform, highlight.GoToTargetBriefScene, false).gameObject;
        highlight.BGImage = Img("MatchesBG", canvas);
        Anim(highlight.BGImage.gameObject, null);
        matches.BGImage = highlight.BGImage.gameObject;
        matches.DarkColor = new Color(0.2f, 0.2f, 0.2f);
        matches.Matches = UI("Matches", canvas);
        for (int s = 0; s < 7; s++)
        {
            GameObject list = UI("MatchList" + (s + 1), matches.Matches.transform);
            Anim(list, null);
            for (int m = 0; m < 4; m++)
            {
                // round is 1-based and declared inside the loop, so each lambda keeps its own
                // value. Stadium 6, match 3 gives 28, matching the button name Match28.
                int round = s * 4 + m + 1;
                Button match = Btn("Match" + round, list.transform, () => matches.PlayMatchAgainst(round));
                Image image = Img("Image", match.transform, "opponent");
                // Unlike the stadium locks, each match lock starts inactive under its opponent
                // image.
                image.gameObject.AddComponent<LockIMG>().lockObject = Img("Lock", image.transform, "lock", false).gameObject;
            }
            Btn("CloseButton", list.transform, matches.MatchList_CloseButton);
        }

        Comp<SubtleMoveScript>("Cloud1", canvas).x = 1;
        SubtleMoveScript cloud = Comp<SubtleMoveScript>("Cloud2", canvas);
        cloud.x = -1;
        cloud.y = 1;
        Btn("HomeButton", canvas, matches.HomeButtonPressed);
    }

    static void BuildTargetBrief()
    {
        EnsureKept();
        Transform canvas = UI("TargetCanvas").transform;
        ControllerTargetVS ctrl = Comp<ControllerTargetVS>("ControllerTargetVs", canvas);
        ctrl.txt_bd_run = Label("TopLine", canvas);
        ctrl.txt_needs = Label("BottomLine", canvas);
        ctrl.mat_sky = new Material();
        ctrl.img_opponent = Img("OpponentImage", canvas);
        ctrl.lst_img_opponets = new List<Image>();
        // The "None" image and one image per OpponentCountries name are all made inactive as
        // children of OpponentImage, in Enum.GetNames order.
        Img("None", ctrl.img_opponent.transform, "none", false);
        foreach (string country in Enum.GetNames(typeof(OpponentCountries))) Img(country, ctrl.img_opponent.transform, "flag-" + country, false);

        Scr_target target = Comp<Scr_target>("Target", canvas);
        // Each animator names one method as its event. TargetIn lasts 1 and names
        // AnimationFinished, BarIn lasts 0.5 and names ShowVS at time 0, and VSIn lasts 1.5 and
        // names showTargetPanel.
        Anim(target.gameObject, "TargetIn").AddEvent("TargetIn", "AnimationFinished");
        Scr_bottom_bar bar = Comp<Scr_bottom_bar>("BottomBar", canvas);
        bar.img_vs = Img("VS", bar.transform, "vs", false);
        Anim(bar.gameObject, "BarIn", 0.5f).AddEvent("BarIn", "ShowVS", 0f);
        Scr_img_vs_animation_end vsEnd = Comp<Scr_img_vs_animation_end>("VSAnimation", canvas);
        // TargetPanel and HeaderPanel start inactive; they are the pnl_target fields of the
        // objects whose animators name showTargetPanel.
        vsEnd.pnl_target = Img("TargetPanel", canvas, null, false);
        Anim(vsEnd.gameObject, "VSIn", 1.5f).AddEvent("VSIn", "showTargetPanel");
        HeaderWinLooseAnimScript header = Comp<HeaderWinLooseAnimScript>("Header", canvas);
        header.pnl_target = UI("HeaderPanel", canvas, false);
        Anim(header.gameObject, "HeaderIn").AddEvent("HeaderIn", "showTargetPanel");
        Btn("PlayButton", canvas, ctrl.NowLoadGameScene);
    }

    static void BuildGameplay()
    {
        EnsureKept();
        // GameDebugger is created only while its static instance is null, like the kept objects.
        if (GameDebugger.instance == null) Comp<GameDebugger>("GameDebugger");
        Camera uiCam;
        BoxCollider pitchCollider;
        GameObject ball = BowlingStage("Ball", out uiCam, out pitchCollider);
        Transform canvas = UI("HUDCanvas").transform;
        Rigidbody ballBody = ball.GetComponent<Rigidbody>();
        TrailRenderer ballTrail = ball.GetComponent<TrailRenderer>();
        ball.AddComponent<BallRotate>();
        ball.AddComponent<CricketBallBounceControl>();
        Comp<BallPhysicsController>("BallPhysics");

        GameObject batsman = Obj("Batsman");
        batsman.transform.position = new Vector3(0, 0, 5);
        Animator batsmanAnim = Anim(batsman, "idle");
        // Forward and backward last 0.5, and idle keeps Anim's default of 1.
        batsmanAnim.stateLengths["forward"] = batsmanAnim.stateLengths["backward"] = 0.5f;
        GameObject bat = Obj("BatCollider", batsman.transform);
        // The bat is a 1-unit trigger box. The body beside it is a solid box carrying
        // BatsmanBodyHitWide.
        Box(bat, Vector3.one, true);
        Box(Obj("BatsmanBody", batsman.transform), new Vector3(0.5f, 1.8f, 0.3f)).gameObject.AddComponent<BatsmanBodyHitWide>();

        GameController gc = Comp<GameController>("GameController");
        gc.pitchCollider = pitchCollider;
        // Both fields are solid 100 by 100 boxes, where the tutorial uses mesh colliders.
        gc.field1 = Box(Obj("Field1"), new Vector3(100, 0.1f, 100));
        gc.field2 = Box(Obj("Field2"), new Vector3(100, 0.1f, 100));
        gc.trailOfTheBall = ballTrail;
        gc.batsmanAnim = batsmanAnim;
        gc.touchTrail = Comp<TrailRenderer>("TouchTrail");
        gc.appearSplash = UI("AppearSplash", canvas, false);
        gc.disAppearSplash = UI("DisappearSplash", canvas, false);
        // The single bat object is the whole allBatColliders array.
        Comp<GameManager>("GameManager").allBatColliders = new[] { bat };

        AIcontroller ai = Comp<AIcontroller>("AI");
        ai.batCollider = bat.GetComponent<BoxCollider>();
        // There are four bat sizes, scaling uniformly from 1 to 2.
        ai.easySizeBat = new Vector3(1, 1, 1);
        ai.normalSizeBat = new Vector3(1.3f, 1.3f, 1.3f);
        ai.hardSizeBat = new Vector3(1.6f, 1.6f, 1.6f);
        ai.hardestSizeBat = new Vector3(2, 2, 2);

        UIcontroller hud = Comp<UIcontroller>("HUD", canvas);
        hud.selectedColor = Color.white;
        hud.unselectedColor = new Color(0.5f, 0.5f, 0.5f);
        hud.statusPanel = UI("StatusPanel", canvas);
        hud.statusText = Label("StatusText", hud.statusPanel.transform);
        hud.runText = Label("RunText", canvas);
        hud.wicketText = Label("WicketText", canvas);
        hud.ballText = Label("BallText", canvas);
        GameObject sides = UI("SideButtons", canvas);
        hud.leftRightButtonAnim = Anim(sides, null);
        // Show and Hide each last 0.5, and no default state is set.
        hud.leftRightButtonAnim.stateLengths["Show"] = hud.leftRightButtonAnim.stateLengths["Hide"] = 0.5f;

        Comp<BallThrowByScript>("BallThrower");
        BallStartPositionSelectController start = Comp<BallStartPositionSelectController>("BallStart");
        // The two bowling positions mirror each other across x = 0 at height 2, z 20.
        // OverTheWicketButton passes true and RoundTheWicketButton passes false.
        start.overTheWicketPos = Point("OverTheWicketPos", null, -0.6f, 2, 20);
        start.roundTheWicketPos = Point("RoundTheWicketPos", null, 0.6f, 2, 20);
        hud.overTheWicket_BTN = Btn("OverTheWicketButton", sides.transform, () => start.PressBallStartPosUIButton(true));
        hud.roundTheWicket_BTN = Btn("RoundTheWicketButton", sides.transform, () => start.PressBallStartPosUIButton(false));
        hud.overWicketPosIMG = Img("OverTheWicketImage", sides.transform);
        hud.roundWicketPosIMG = Img("RoundTheWicketImage", sides.transform);

        BallDropPointCalculationController drop = Comp<BallDropPointCalculationController>("DropPoint");
        drop.marker = Comp<MarkerRotator>("Marker").transform;
        // 1 << 8 is 256, the bit for layer 8, which Pitch sets.
        drop.mask = 1 << 8;
        drop.loader = Loader(canvas);
        Transform[] limits = DropLimits();
        drop.ballDropLimitNearL = limits[0];
        drop.ballDropLimitNearR = limits[1];
        drop.ballDropLimitFarL = limits[2];
        drop.ballDropLimitFarR = limits[3];
        // The drop controller shares GameController's touch trail object.
        drop.touchTrail = gc.touchTrail;

        BatsmanMoveController mover = batsman.AddComponent<BatsmanMoveController>();
        mover.batsmanAnim = batsmanAnim;
        // The right-hand limits give x 0 to 1.5, and the Lefty pair mirrors them as -1.5 to 0, all
        // at z 5 beside the batsman.
        mover.leftLimit = Point("LeftLimit", null, 0, 0, 5);
        mover.rightLimit = Point("RightLimit", null, 1.5f, 0, 5);
        mover.leftLimitForLefty = Point("LeftLimitForLefty", null, -1.5f, 0, 5);
        mover.rightLimitForLefty = Point("RightLimitForLefty", null, 0, 0, 5);
        mover.leftWideColliders = Obj("LeftWideColliders");
        mover.rightWideColliders = Obj("RightWideColliders");
        // Each side group holds one 1-unit Wide trigger. A separate WideChecker trigger sits at
        // the origin.
        Box(Obj("Wide", mover.leftWideColliders.transform), Vector3.one, true).gameObject.AddComponent<WideControl>();
        Box(Obj("Wide", mover.rightWideColliders.transform), Vector3.one, true).gameObject.AddComponent<WideControl>();
        Box(Obj("WideChecker"), Vector3.one, true).gameObject.AddComponent<WideFlagChecker>();

        GameObject stumps = Obj("Stumps");
        Box(stumps, new Vector3(0.3f, 0.8f, 0.1f), true);
        stumps.AddComponent<OutTriggerControl>();
        StampControl stampControl = stumps.AddComponent<StampControl>();
        Transform parts = Obj("StumpParts").transform;
        stampControl.stampParts = new Rigidbody[3];
        // Three stump bodies sit at x -0.1, 0 and 0.1, height 0.4, z 4, under StumpParts at the
        // origin. They are separate from the Stumps trigger.
        for (int i = 0; i < 3; i++) stampControl.stampParts[i] = Point("Stump" + (i + 1), parts, -0.1f + 0.1f * i, 0.4f, 4).gameObject.AddComponent<Rigidbody>();

        Comp<InputController>("Input");
        Comp<TimeController>("Time");
        PauseResumeController pause = Comp<PauseResumeController>("PauseResume");
        // The ball's Rigidbody is the only entry in rigidbodyTrackList.
        pause.rigidbodyTrackList = new[] { ballBody };
        GameObject pausePanel = UI("PausePanel", canvas, false);
        // Listeners run in the order added. PauseButton shows the panel, then calls PauseGame;
        // ResumeButton hides it, then calls ResumeGame.
        hud.pauseMenu_BTN = Btn("PauseButton", canvas, () => pausePanel.SetActive(true));
        hud.pauseMenu_BTN.onClick.AddListener(pause.PauseGame);
        Btn("ResumeButton", pausePanel.transform, () => pausePanel.SetActive(false)).onClick.AddListener(pause.ResumeGame);
        BallFollowCameraController follow = Comp<BallFollowCameraController>("CameraFollow");
        follow.zDist = 4;
        follow.ballFollowSpeed = 10;
        follow.revertSpeed = 20;
        SwipeBringButtonController swipeBring = Comp<SwipeBringButtonController>("SwipeBring");
        swipeBring.heightMin = 0.2f;
        swipeBring.heightMax = 0.8f;
        swipeBring.widthMin = 0.15f;
        swipeBring.widthMax = 0.85f;
        SwipeTrailController swipeTrail = Comp<SwipeTrailController>("SwipeTrail");
        swipeTrail.uiCam = uiCam;
        swipeTrail.target = Obj("TrailTarget", swipeTrail.transform).transform;
        // The pause controller's swipeTrail is the TrailRenderer added to the SwipeTrail object,
        // not GameController's touchTrail.
        pause.swipeTrail = swipeTrail.gameObject.AddComponent<TrailRenderer>();

        AudioController audio = Comp<AudioController>("Audio");
        // Six AudioSources share one object, so each sound kind has a source of its own.
        audio.ambientAudioSRC = audio.gameObject.AddComponent<AudioSource>();
        audio.ballBatHitAudioSRC = audio.gameObject.AddComponent<AudioSource>();
        audio.ballDropAudioSRC = audio.gameObject.AddComponent<AudioSource>();
        audio.crowdCheerAudioSRC = audio.gameObject.AddComponent<AudioSource>();
        audio.buttonSliderSRC = audio.gameObject.AddComponent<AudioSource>();
        audio.swipeAudioSRC = audio.gameObject.AddComponent<AudioSource>();
        // Every clip set has two clips except slide, which has one.
        audio.ambientSounds = Clips("ambient", 2, 60f);
        audio.ballBatHitSounds = Clips("batHit", 2, 1f);
        audio.cheersSound = Clips("cheer", 2, 3f);
        audio.swipeSounds = Clips("swipe", 2, 0.5f);
        audio.buttonSlideAudioClips = Clips("slide", 1, 0.3f);
        audio.ballDropSound = new AudioClip("ballDrop", 0.5f);

        CountrywisePropsController props = Comp<CountrywisePropsController>("CountryProps");
        // There are 28 sky textures and 28 jerseys, as many as Rounds returns, named sky1 to sky28
        // and jersey1 to jersey28.
        props.allSkyTextures = new Texture2D[28];
        props.batsmanJersyList = new Texture2D[28];
        for (int i = 0; i < 28; i++)
        {
            props.allSkyTextures[i] = new Texture2D(1, 1) { name = "sky" + (i + 1) };
            props.batsmanJersyList[i] = new Texture2D(1, 1) { name = "jersey" + (i + 1) };
        }
        // skyMat holds the same material reference as RenderSettings.skybox.
        props.skyMat = RenderSettings.skybox;
        props.skyMat2 = new Material();
        props.batsmanMaterial1 = new Material();
        props.batsmanMaterial2 = new Material();
        props.batsmanMaterial3 = new Material();

        Text newsText = Label("News", canvas);
        ScrollNewsControl news = newsText.gameObject.AddComponent<ScrollNewsControl>();
        news.newsList = new[] { string.Empty, string.Empty, string.Empty, "Bowl them out!" };
        TweenPosition scroll = newsText.gameObject.AddComponent<TweenPosition>();
        scroll.transform_space = TransformMode.rect;
        scroll.from = new Vector3(700, 0, 0);
        // The text scrolls 1400 units in rect space, from x 700 to -700. The new OnFinishOnceCycle
        // event is given news.ShuffleNews as its listener.
        scroll.to = new Vector3(-700, 0, 0);
        scroll.speed = 40;
        scroll.delay_from_start = 0f;
        scroll.OnFinishOnceCycle = new TweenPosition.TweenPositionEvent();
        scroll.OnFinishOnceCycle.AddListener(news.ShuffleNews);
        Image alert = Img("NewsAlert", canvas);
        TweenColor blink = alert.gameObject.AddComponent<TweenColor>();
        blink.to = new Color(1, 0.2f, 0.2f);
        TweenScale pulse = alert.gameObject.AddComponent<TweenScale>();
        pulse.to = new Vector3(1.2f, 1.2f, 1.2f);
        news.tweens = new MonoBehaviour[] { blink, pulse };

        Comp<Rotate>("StadiumFan");
    }

    static void BuildWinLose()
    {
        EnsureKept();
        Transform canvas = UI("WinLoseCanvas").transform;
        WinLooseController wl = Comp<WinLooseController>("WinLoose", canvas);
        // Nine result labels, one per stat field of the controller.
        wl.txt_result = Label("ResultText", canvas);
        wl.txt_status = Label("StatusText", canvas);
        wl.txt_runs = Label("RunsText", canvas);
        wl.txt_balls = Label("BallsText", canvas);
        wl.txt_wickets = Label("WicketsText", canvas);
        wl.txt_fours = Label("FoursText", canvas);
        wl.txt_sixes = Label("SixesText", canvas);
        wl.txt_wides = Label("WidesText", canvas);
        wl.txt_score = Label("ScoreText", canvas);
        // Win and Lose start inactive, each with its own controller.
        wl.winObject = UI("Win", canvas, false);
        wl.winObject.AddComponent<WinController>();
        wl.looseObject = UI("Lose", canvas, false);
        wl.looseObject.AddComponent<LooseController>();

        StatScript stats = Comp<StatScript>("Stats", canvas);
        stats.Ctlr_main = wl;
        // StatsIn lasts 2 and names AnimationFinished. This scene's header panel is named
        // TargetPanel, where the target brief names it HeaderPanel.
        Anim(stats.gameObject, "StatsIn", 2f).AddEvent("StatsIn", "AnimationFinished");
        HeaderWinLooseAnimScript header = Comp<HeaderWinLooseAnimScript>("Header", canvas);
        header.pnl_target = UI("TargetPanel", canvas, false);
        Anim(header.gameObject, "HeaderIn").AddEvent("HeaderIn", "showTargetPanel");

        GameObject effect = Obj("CFX_Firework");
        effect.AddComponent<ParticleSystem>().duration = 1.5f;
        effect.AddComponent<CFX_AutoDestructShuriken>();
        CFX_InspectorHelp help = effect.AddComponent<CFX_InspectorHelp>();
        help.Title = "CFX_AutoDestructShuriken";
        help.HelpText = "Destroys the effect once its particles are dead.";
        // The effect is made a prefab before PrefabLooping is given it as FXLoop.
        Host.MakePrefab(effect);
        PrefabLooping looping = Comp<PrefabLooping>("FXSpawner");
        looping.FXLoop = effect;
        looping.intervalMin = 1f;
        looping.intervalMax = 2f;
        looping.positionFactor = 2f;
        looping.killtime = 5f;
    }

    static void BuildTutorial()
    {
        EnsureKept();
        Camera uiCam;
        BoxCollider pitchCollider;
        // This is the same stage as gameplay, but the ball is named CricketBall; its "ball" tag is
        // unchanged.
        GameObject ball = BowlingStage("CricketBall", out uiCam, out pitchCollider);
        Transform canvas = UI("TutorialCanvas").transform;
        Rigidbody ballBody = ball.GetComponent<Rigidbody>();
        TrailRenderer ballTrail = ball.GetComponent<TrailRenderer>();
        ball.AddComponent<TutorialBallRotate>();
        ball.AddComponent<TutorialCricketBallShotType>();

        GameObject batsman = Obj("Batsman");
        batsman.transform.position = new Vector3(0, 0, 5);
        Animator batsmanAnim = Anim(batsman, "idle");
        GameObject bat = Obj("Bat", batsman.transform);
        Box(bat, Vector3.one, true);
        bat.AddComponent<TutorialBatsmanBatCollider>();

        TutorialGameController gc = Comp<TutorialGameController>("TutorialGameController");
        gc.pitchCollider = pitchCollider;
        // The tutorial fields are mesh colliders with no size set, where gameplay uses 100 by 100
        // boxes.
        gc.field1 = Obj("Field1").AddComponent<MeshCollider>();
        gc.field2 = Obj("Field2").AddComponent<MeshCollider>();
        gc.trailOfTheBall = ballTrail;
        gc.batsmanAnim = batsmanAnim;
        Comp<TutorialGameManager>("TutorialGameManager");
        TutorialAIcontroller ai = Comp<TutorialAIcontroller>("AI");
        ai.batCollider = bat.GetComponent<BoxCollider>();

        TutorialUIController ui = Comp<TutorialUIController>("TutorialUI", canvas);
        ui.selectedColor = Color.white;
        ui.unselectedColor = new Color(0.5f, 0.5f, 0.5f);
        // The four instruction panels are text labels, and all are active when built.
        ui.leftRightBallPosPanel = Label("SidePanel", canvas, "Pick the side you bowl from").gameObject;
        ui.touchNHoldPanel = Label("TouchHoldPanel", canvas, "Touch and hold where the ball should land").gameObject;
        ui.swipePanel = Label("SwipePanel", canvas, "Swipe to spin the ball").gameObject;
        ui.allGoodPanel = Label("AllGoodPanel", canvas, "All good!").gameObject;
        ui.RetryPanel = UI("RetryPanel", canvas);
        Btn("RetryButton", ui.RetryPanel.transform, ui.RetryButtonPressed);
        Btn("DoneButton", ui.RetryPanel.transform, ui.DoneButtonPressed);
        GameObject sides = UI("SideButtons", canvas);
        ui.leftRightButtonAnim = Anim(sides, null);

        Comp<TutorialBallThrowByScript>("BallThrower");
        TutorialBallStartPositionSelectController start = Comp<TutorialBallStartPositionSelectController>("BallStart");
        // Only the tutorial start controller is handed the side-buttons panel itself.
        start.selectLeftRightButtonsPanel = sides;
        start.overTheWicketPos = Point("OverTheWicketPos", null, -0.6f, 2, 20);
        start.roundTheWicketPos = Point("RoundTheWicketPos", null, 0.6f, 2, 20);
        Btn("OverTheWicketButton", sides.transform, () => start.PressBallStartPosUIButton(true));
        Btn("RoundTheWicketButton", sides.transform, () => start.PressBallStartPosUIButton(false));

        // The drop setup repeats gameplay's layer 8 mask, loader and limits, but gets no touch
        // trail.
        TutorialBallDropPointCalculationController drop = Comp<TutorialBallDropPointCalculationController>("DropPoint");
        drop.marker = Comp<TutorialMarkerRotator>("Marker").transform;
        drop.mask = 1 << 8;
        drop.loader = Loader(canvas);
        Transform[] limits = DropLimits();
        drop.ballDropLimitNearL = limits[0];
        drop.ballDropLimitNearR = limits[1];
        drop.ballDropLimitFarL = limits[2];
        drop.ballDropLimitFarR = limits[3];

        TutorialBatsmanMoveController mover = batsman.AddComponent<TutorialBatsmanMoveController>();
        mover.batsmanAnim = batsmanAnim;
        // The tutorial limits span x -1 to 1, with no left-handed pair.
        mover.leftLimit = Point("LeftLimit", null, -1, 0, 5);
        mover.rightLimit = Point("RightLimit", null, 1, 0, 5);
        Comp<TutorialBatsmanAnimationController>("BatsmanAnimation").BatsmanAnimator = batsmanAnim;

        TutorialShotTriggerController shots = Comp<TutorialShotTriggerController>("ShotTriggerController");
        shots.ShotTriggers = Obj("ShotTriggers").transform;
        // Six trigger boxes named Shot:1 to Shot:6, each carrying TutorialShotTrigger, sit under
        // ShotTriggers at the origin.
        for (int i = 1; i <= 6; i++) Box(Obj("Shot:" + i, shots.ShotTriggers), Vector3.one, true).gameObject.AddComponent<TutorialShotTrigger>();

        Comp<TutorialInputController>("Input");
        Comp<TutorialTimeController>("Time");
        Comp<TutorialAudioController>("Audio");
        TutorialPauseResumeController pause = Comp<TutorialPauseResumeController>("PauseResume");
        pause.rigidbodyTrackList = new[] { ballBody };
        TutorialBallFollowCameraController follow = Comp<TutorialBallFollowCameraController>("CameraFollow");
        follow.zDist = 4;
        follow.ballFollowSpeed = 10;
        follow.revertSpeed = 20;
        TutorialSwipeTrailController swipeTrail = Comp<TutorialSwipeTrailController>("SwipeTrail");
        swipeTrail.uiCam = uiCam;
        swipeTrail.target = Obj("TrailTarget", swipeTrail.transform).transform;
        pause.swipeTrail = swipeTrail.gameObject.AddComponent<TrailRenderer>();
        // The arrows image is active from the start.
        Comp<TutorialArrowShowController>("ArrowShow").Arrows = Img("Arrows", canvas, "arrows").gameObject;
    }
}
