// The game's scenes and prefabs, built in code (no engine scenes came with the scripts): the objects that
// the scripts look up or hold in fields. Art and sound are blank placeholders.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Object = UnityEngine.Object;

/// <summary>
/// Builds every scene and prefab of the game from GameObjects and components, and wires buttons,
/// sliders and event triggers to the scripts' methods by name through persistent listeners. Start
/// registers one builder per scene name with EngineHost, passes Prefabs on for templates and loads
/// SingletonStart first. SingletonStart creates the long-lived objects, the UI canvas with its main
/// and pause screens, and the effect templates, filling the script fields that the rest of the game
/// reads. The other builders create each scene's camera and scripts. Small helpers such as Obj, UI,
/// Txt and Btn keep each build to about one line per object.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Alien names pair with alienScores by index, so both arrays must keep the same length and
    /// order; Hedgehog scores 65 and Vaza 15.
    /// </summary>
    static readonly string[] aliens = { "Hedgehog", "Vaza", "Bowling", "Elefant", "Pear", "Pillow", "Carrot", "Amka" };
    static readonly int[] alienScores = { 65, 15, 20, 25, 30, 45, 20, 45 };
    /// <summary>
    /// All four names share the GameScene builder, so each of them builds an identical scene.
    /// </summary>
    public static readonly string[] GameScenes = { "ss_0", "ss_1", "DailyMission", "PyramidMission" };

    // Resets the engine stand-in, registers every scene and prefab, and loads the first scene.
    public static void Start()
    {
        // Reset comes before any registration, and loading comes last, once every scene and
        // template has been handed over.
        EngineHost.Reset();
        EngineHost.RegisterScene("SingletonStart", SingletonStart);
        EngineHost.RegisterScene("GameMenu", GameMenuScene);
        EngineHost.RegisterScene("SelectMission", SelectMission);
        foreach (string name in GameScenes) EngineHost.RegisterScene(name, GameScene);
        // Prefabs is passed as a builder here, not called directly.
        EngineHost.BuildTemplates(Prefabs);
        EngineHost.LoadScene("SingletonStart");
    }

    // ---- building blocks ----
    static GameObject Obj(string name, Transform parent, params Type[] types)
    {
        var go = new GameObject(name, types);
        // With worldPositionStays set to false, the object keeps the local position, rotation and
        // scale it was built with.
        if (parent != null) go.transform.SetParent(parent, false);
        Animation animation = go.GetComponent<Animation>();
        // Each Animation gets a one-second clip named after its object, except Goal0 to Goal8,
        // which all share a clip named GoalReached.
        if (animation != null) animation.clip = new AnimationClip(name.StartsWith("Goal") ? "GoalReached" : name, 1f);
        return go;
    }
    /// <summary>
    /// RectTransform comes first so the object is a UI element; the cast in Wide depends on this.
    /// </summary>
    static GameObject UI(string name, Transform parent, params Type[] types) { return Obj(name, parent, new[] { typeof(RectTransform) }.Concat(types).ToArray()); }
    /// <summary>
    /// Returns the same object so that a build can deactivate it inline.
    /// </summary>
    static GameObject Off(GameObject go) { go.SetActive(false); return go; }
    static Transform T(GameObject go) { return go.transform; }
    static Text Txt(string name, Transform parent, string text = "")
    {
        var t = UI(name, parent, typeof(Text)).GetComponent<Text>();
        t.text = text;
        return t;
    }
    static Image Img(string name, Transform parent) { return UI(name, parent, typeof(Image)).GetComponent<Image>(); }
    static Button Btn(string name, Transform parent, Object target, string method, params object[] args)
    {
        var b = UI(name, parent, typeof(Button)).GetComponent<Button>();
        // A null target leaves the button with no listener; otherwise a click calls the named
        // method with args.
        if (target != null) b.onClick.AddPersistentListener(target, method, args);
        return b;
    }
    /// <summary>
    /// Adds a further listener, so one click can reach several methods.
    /// </summary>
    static Button Wire(Button b, Object target, string method, params object[] args) { b.onClick.AddPersistentListener(target, method, args); return b; }
    /// <summary>
    /// Only works on objects made by UI, since the transform is cast to RectTransform; the default
    /// size is 1080 by 1920.
    /// </summary>
    static RectTransform Wide(GameObject go, float width = 1080, float height = 1920) { var r = (RectTransform)go.transform; r.sizeDelta = new Vector2(width, height); return r; }
    static Sprite Sprite(string name) { return new Sprite { name = name }; }
    static AudioClip Clip(string name) { return new AudioClip(name, 1f); }
    // Fixed labels that Localization translates: a Txt under each path below root, in pairs of path and English key.
    static void Labels(Transform root, params string[] pathsAndKeys)
    {
        // pathsAndKeys must have an even length. A path may repeat to add several labels, all
        // named Txt; for example, "AboutPnl", "Special thanks" puts a Txt with that text under the
        // child AboutPnl.
        for (int i = 0; i < pathsAndKeys.Length; i += 2) Txt("Txt", root.Find(pathsAndKeys[i]), pathsAndKeys[i + 1]);
    }

    // ---- SingletonStart ----
    static void SingletonStart()
    {
        var starter = Obj("Starter", null, typeof(Starter)).GetComponent<Starter>();
        var logo = UI("LogoScreen", null, typeof(Canvas));
        AtScreenCentre(logo);
        // Tapping anywhere on the logo screen calls Starter.Tap_logoScreen.
        Btn("Btn_Tap", T(logo), starter, "Tap_logoScreen");
        Txt("Txt", T(logo), "TAP THE SCREEN");

        var loading = UI("Loading", null, typeof(Canvas), typeof(CanvasGroup), typeof(ScreenFader));
        AtScreenCentre(loading);
        // The loading canvas starts disabled, so Visible and show skip it and everything under it.
        loading.GetComponent<Canvas>().enabled = false;
        Img("Background", T(loading));
        var symbols = UI("Symbols", T(loading), typeof(LoadingSymbols));
        // Creates four symbol images, Symbol0 to Symbol3, under the LoadingSymbols component.
        for (int i = 0; i < 4; i++) Img("Symbol" + i, T(symbols));
        Img("Logo", T(loading));
        Txt("Hint_Text", T(loading));
        loading.GetComponent<ScreenFader>().symbols = symbols.GetComponent<LoadingSymbols>();

        var singletons = Obj("SINGLETONES", null);
        Obj("PlayerData", T(singletons), typeof(PlayerData));
        var localization = Obj("Localization", T(singletons), typeof(Localization)).GetComponent<Localization>();
        // One object carries all three service components; the OpenIAB one is kept for the shop's
        // purchase buttons in PauseScreen.
        var iab = Obj("Services", T(singletons), typeof(SS_GooglePlayServices), typeof(SS_Ads), typeof(SS_OpenIAB)).GetComponent<SS_OpenIAB>();
        Obj("MyObjects", T(singletons), typeof(MyObjects));
        var howToPlay = Obj("HowToPlay", T(singletons), typeof(HowToPlay)).GetComponent<HowToPlay>();
        var effects = Obj("Effects", T(singletons), typeof(SpecialEffectsHelper)).GetComponent<SpecialEffectsHelper>();
        Obj("FX", T(singletons), typeof(AudioSource));
        Obj("Music", T(singletons), typeof(AudioSource));
        var sound = Obj("Sound", T(singletons), typeof(SoundEffectsHelper)).GetComponent<SoundEffectsHelper>();

        var world = Obj("WORLD", T(singletons));
        var platform = Obj("Platform", T(world), typeof(Animation));
        // This is the platform's only collider, placed on the Platform layer.
        Obj("TopTop", T(platform), typeof(BoxCollider)).layer = LayerMask.NameToLayer("Platform");
        // Replaces the one-second default that Obj gave the Platform clip with two seconds.
        platform.GetComponent<Animation>().clip.length = 2f;
        var ship = Obj("SpaceShip", T(platform));
        for (int i = 0; i < 3; i++) Obj("Light" + i, T(ship), typeof(ParticleSystem));
        var folders = Obj("GO_Folders", T(world));
        Obj("GO", T(folders));
        Obj("Voices", T(folders));

        var uiRoot = UI("UI", T(singletons), typeof(Canvas), typeof(gameUI));
        AtScreenCentre(uiRoot);
        starter.logoScreen = logo.GetComponent<Canvas>();
        starter.UI = uiRoot.GetComponent<Canvas>();
        var ui = uiRoot.GetComponent<gameUI>();
        var main = UI("MainScreen", T(uiRoot), typeof(CanvasGroup));
        var pause = UI("PauseScreen", T(uiRoot), typeof(CanvasGroup), typeof(Settings_Game));
        var settings = pause.GetComponent<Settings_Game>();
        // The pause screen starts without blocking raycasts; both canvas groups are handed to
        // Settings_Game.
        pause.GetComponent<CanvasGroup>().blocksRaycasts = false;
        settings.mainScreenCanvas = main.GetComponent<CanvasGroup>();
        settings.pauseScreenCanvas = pause.GetComponent<CanvasGroup>();
        // Both screens receive the same gameUI and Settings_Game, which collect the fields these
        // builders fill.
        MainScreen(T(main), ui, settings);
        PauseScreen(T(pause), ui, settings, sound, howToPlay, localization, iab);

        ui.platform = platform;
        // The meteorite is built as a template rather than placed in the scene, as are the effect
        // objects below.
        ui.meteoritPrefab = EngineHost.AddTemplate(Meteorit());

        sound.audioMixer = new AudioMixer { name = "Mixer" };
        sound.fxGroup = new AudioMixerGroup { name = "fx" };
        sound.musicGroup = new AudioMixerGroup { name = "music" };
        sound.defSnapshot = new AudioMixerSnapshot(sound.audioMixer, "def");
        sound.pauseSnapshot = new AudioMixerSnapshot(sound.audioMixer, "pause");
        // Every public AudioClip field of SoundEffectsHelper gets a clip named after the field, so
        // a new clip field is filled without any change here.
        foreach (var f in typeof(SoundEffectsHelper).GetFields().Where(f => f.FieldType == typeof(AudioClip)))
            f.SetValue(sound, Clip(f.Name));

        effects.scoreBonus = EngineHost.AddTemplate(ScoreBonus());
        // Likewise, each public ParticleSystem field gets its own template; only snowflakeFX also
        // carries a Snowflake component.
        foreach (var f in typeof(SpecialEffectsHelper).GetFields().Where(f => f.FieldType == typeof(ParticleSystem)))
        {
            var fx = Obj(f.Name, null, typeof(ParticleSystem));
            if (f.Name == "snowflakeFX") fx.AddComponent<Snowflake>();
            f.SetValue(effects, EngineHost.AddTemplate(fx).GetComponent<ParticleSystem>());
        }
        effects.fireworks = EngineHost.AddTemplate(Obj("fireworks", null, typeof(ParticleSystem)));
        effects.shrinkTarget = EngineHost.AddTemplate(UI("shrinkTarget", null, typeof(Image), typeof(Target)));
        effects.wiki_TopPnl = EngineHost.AddTemplate(WikiCard("wiki_TopPnl", null));
        // The stamp template's own Button calls its TapStamp.Tap.
        var stamp = UI("wiki_Stamp", null, typeof(Button), typeof(Outline), typeof(TapStamp));
        Wire(stamp.GetComponent<Button>(), stamp.GetComponent<TapStamp>(), "Tap");
        Img("Frame", T(stamp));
        Img("Photo", T(stamp));
        effects.wiki_Stamp = EngineHost.AddTemplate(stamp);
    }

    // UI roots sit at the screen's centre, so a UI object's position is its screen position.
    static void AtScreenCentre(GameObject go)
    {
        Wide(go);
        // On a 1080 by 1920 screen, this places the root at (540, 960, 0).
        go.transform.localPosition = new Vector3(UnityEngine.Screen.width / 2f, UnityEngine.Screen.height / 2f, 0);
    }

    static void MainScreen(Transform main, gameUI ui, Settings_Game settings)
    {
        ui.scoreText = Txt("Txt_Score", main, "0");
        ui.FPSText = Txt("Txt_FPS", main);

        var buttons = UI("GameButtons", main, typeof(CanvasGroup));
        ui.buttonsFolder = buttons.GetComponent<CanvasGroup>();
        // Pause takes a number: the pause button passes 1 and the help button passes 8, the same
        // values the settings and how-to-play close buttons pass.
        settings.btn_Pause = Btn("Btn_Pause", T(buttons), settings, "Pause", 1).gameObject;
        // Record and Help both start hidden.
        settings.btn_Record = Off(Btn("Btn_Record", T(buttons), ui, "MissionComplete").gameObject);
        settings.btn_Help = Off(Btn("Btn_Help", T(buttons), settings, "Pause", 8).gameObject);
        ui.bonusFreezing = UI("BonusFreezing", T(buttons));
        ui.btn_Freezing = Btn("Btn_Freezing", T(ui.bonusFreezing), ui, "Freezing");
        // Freezing starts as not interactable; its Image and Animator are added to the button
        // object itself.
        ui.btn_Freezing.interactable = false;
        ui.btnFreezeImage = ui.btn_Freezing.gameObject.AddComponent<Image>();
        ui.btnFreezeAnimator = ui.btn_Freezing.gameObject.AddComponent<Animator>();
        // The bonus buttons come in the order asteroids, shrinker, slowdown, matching the order of
        // the shop's buy buttons 0 to 2; Slowdown receives true as its argument.
        ui.Bonuses = new[]
        {
            Btn("Btn_Asteroids", T(buttons), ui, "DestroyAsteroids"),
            Btn("Btn_Shrinker", T(buttons), ui, "ShrinkTargetDisplay"),
            Btn("Btn_Slowdown", T(buttons), ui, "Slowdown", true),
        };
        foreach (Button b in ui.Bonuses) { b.gameObject.AddComponent<Animator>(); Txt("Txt", T(b.gameObject)); }
        ui.slowdownTimerImage = Img("SlowdownTimer", T(buttons));
        ui.slowdownTimerImage.enabled = false;

        // Route sits under RouteFolder, and its Time label starts hidden.
        var route = UI("Route", T(UI("RouteFolder", main)), typeof(Slider), typeof(CanvasGroup));
        ui.route = route.GetComponent<Slider>();
        Off(Txt("Time", T(route)).gameObject);
        var planets = UI("RoutePlanets", main);
        ui.planetA = Img("Image", T(UI("PlanetA", T(planets))));
        ui.planetB = Img("Image", T(UI("PlanetB", T(planets))));

        // Each dialog panel's Text is written straight into the matching gameUI field through out.
        ui.leftDlgPnl = DialogPanel("LeftDlgPnl", main, ui, out ui.leftDlgTxt);
        ui.rightDlgPnl = DialogPanel("RightDlgPnl", main, ui, out ui.rightDlgTxt);

        ui.missionGoalsFolder = UI("MissionGoals", main);
        // Nine goal slots, Goal0 to Goal8, start hidden, each with gray and colour images and a
        // label.
        for (int i = 0; i < 9; i++)
        {
            var goal = Off(UI("Goal" + i, T(ui.missionGoalsFolder), typeof(Animation)));
            Img("Gray", T(goal));
            Img("Color", T(goal));
            Txt("Txt", T(goal));
        }
        ui.almostDone = Off(UI("AlmostDone", main, typeof(Animation)));
        ui.almostDoneText = Txt("Txt_Count", T(ui.almostDone));
        Txt("Txt", T(ui.almostDone), "ALMOST DONE");

        ui.pnl_Hints = Off(Btn("Pnl_Hints", main, ui, "HideHints").gameObject);
        // The hand hint's animator controller holds the one-tap and multi-tap clips.
        Off(UI("Hand_Hints", T(ui.pnl_Hints), typeof(Animator), typeof(Image))).GetComponent<Animator>().runtimeAnimatorController =
            new RuntimeAnimatorController("HandHints", new AnimationClip("HandOneTap", 1f), new AnimationClip("HandMultTap", 1f));
        var fast = Off(UI("Fast_Hints", T(ui.pnl_Hints)));
        Off(UI("TimeIsUp", T(fast), typeof(Animation)));
        Off(UI("Freeze", T(fast), typeof(Animation)));
        Txt("Text", T(Off(UI("MainText", T(ui.pnl_Hints)))));
        // Hint pages are children named after their keys; Labels below adds their texts, three of
        // them to 1_0.
        foreach (string name in new[] { "Pyramid", "0_0", "0_1", "0_2", "1_0" }) Off(UI(name, T(ui.pnl_Hints)));
        Labels(T(ui.pnl_Hints), "Fast_Hints/TimeIsUp", "Hurry up !!!", "Fast_Hints/Freeze", "Click on aliens to freeze them",
            "Pyramid", "Score", "Pyramid", "End mission and Record your score", "0_0", "Mission Goals", "0_0", "Time to target planet",
            "0_1", "Freezer", "1_0", "Destruct Asteroids", "1_0", "Shrinker", "1_0", "Time dilation");

        var skip = Btn("SkipDialogs", main, ui, "ShowFullText");
        // The skip button gets two listeners, ShowFullText and HideHints, and starts hidden.
        Wire(skip, ui, "HideHints");
        settings.skipDialogs = Off(skip.gameObject);
        settings.lvlShadow = Off(UI("LvlShadow", main));
        // Settings keeps the GlassFX Image, while the object itself starts hidden.
        settings.glassFXImage = Img("GlassFX", main);
        settings.glassFX = Off(settings.glassFXImage.gameObject);
    }

    static RectTransform DialogPanel(string name, Transform parent, gameUI ui, out Text text)
    {
        // The whole panel is a button, so tapping it calls ShowFullText.
        var panel = Btn(name, parent, ui, "ShowFullText").gameObject;
        Img("Image", T(panel));
        text = Txt("Txt", T(panel));
        // Sizes the panel to 900 by 300.
        return Wide(panel, 900, 300);
    }

    static void PauseScreen(Transform pause, gameUI ui, Settings_Game settings, SoundEffectsHelper sound, HowToPlay howToPlay, Localization localization, SS_OpenIAB iab)
    {
        var exit = UI("ExitPnl", pause);
        Txt("Txt", T(exit), "Exit?");
        Btn("Btn_Yes", T(exit), settings, "Exit");
        // The exit panel's No button calls Pause with 0.
        Btn("Btn_No", T(exit), settings, "Pause", 0);

        var settingsPnl = UI("SettingsPnl", pause);
        UI("SettingsPnl_Game", T(settingsPnl));
        UI("SettingsPnl_Menu", T(settingsPnl));
        Btn("Btn_MissionSelect", T(settingsPnl), settings, "MissionSelect");
        Btn("Btn_MissionRestart", T(settingsPnl), settings, "MissionRestart");
        Img("CheckBox", T(Btn("Btn_TurnOffHints", T(settingsPnl), settings, "TurnOffHints").gameObject));
        // The sliders run from -30 or -40 up to 0 and report each change to the sound helper.
        sound.FXVolumeSlider = VolumeSlider("Sld_Sounds", T(settingsPnl), -30, sound, "ChangeFXVolume");
        sound.MusicVolumeSlider = VolumeSlider("Sld_Music", T(settingsPnl), -40, sound, "ChangeMusicVolume");
        Btn("Btn_Close", T(settingsPnl), settings, "Pause", 1);

        var wikiPnl = UI("WikiPnl", pause, typeof(Wiki));
        var wiki = wikiPnl.GetComponent<Wiki>();
        wiki.mainPnl = Wide(UI("MainPnl", T(wikiPnl)));
        WikiCard("Card", wiki.mainPnl);
        wiki.bottomPnl = (RectTransform)T(UI("BottomPnl", T(wikiPnl)));
        // The top scroll forwards drag and drag end to Wiki, and the bottom one forwards drag
        // start and drag end; the bottom scroll's value changes also run CheckStamps.
        wiki.topScroll = Scroll("TopScroll", T(wikiPnl), wiki.mainPnl, wiki, EventTriggerType.Drag, "OnDrag", EventTriggerType.EndDrag, "DragEnd");
        wiki.bottomScroll = Scroll("BottomScroll", T(wikiPnl), wiki.bottomPnl, wiki, EventTriggerType.BeginDrag, "StampDragStart", EventTriggerType.EndDrag, "StampDragEnd");
        wiki.bottomScroll.onValueChanged.AddPersistentListener(wiki, "CheckStamps");
        Btn("Btn_Close", T(wikiPnl), settings, "Pause", 2);

        var shopPnl = UI("ShopPnl", pause, typeof(Shop));
        var shop = shopPnl.GetComponent<Shop>();
        shop.mainPnl = Wide(UI("MainPnl", T(shopPnl)));
        // Page1 is also handed to Localization as its shop panel.
        var page1 = localization.shopPnl = T(UI("Page1", shop.mainPnl));
        var page2 = T(UI("Page2", shop.mainPnl));
        Wide(page1.gameObject); Wide(page2.gameObject);
        shop.txt_score = Txt("Txt_Score", T(shopPnl));
        string[] bonusButtons = { "Btn_BuyAsteroids", "Btn_BuyShrinker", "Btn_BuySlowdown" };
        string[] costs = { "500", "750", "1000" };
        shop.txt_scoreCost = new Text[3];
        shop.txt_bonusesAmount = new Text[3];
        // Each buy button passes its index to BuyBonus and shows its cost as text; for example,
        // index 1 is Btn_BuyShrinker at 750.
        for (int i = 0; i < 3; i++) shop.txt_scoreCost[i] = Txt("Txt_Cost", T(Btn(bonusButtons[i], page2, shop, "BuyBonus", i).gameObject), costs[i]);
        for (int i = 0; i < 3; i++) shop.txt_bonusesAmount[i] = Txt("Txt_Amount" + i, page2);
        string[] items = { "Btn_NoAds", "no_ads", "Btn_ScoreDoubler", "score_doubler", "Btn_OpenAllMissions", "open_all_missions",
            "Btn_ThankUs", "thank_us", "Btn_Bonuses0", "bonuses_0", "Btn_Bonuses1", "bonuses_1", "Btn_Bonuses2", "bonuses_2" };
        // items holds button names and product ids in pairs, so Btn_NoAds calls Purchase with
        // "no_ads".
        for (int i = 0; i < items.Length; i += 2) Btn(items[i], page1, iab, "Purchase", items[i + 1]);
        Btn("Btn_Soundtrack", page1, shop, "BuySoundtrack");
        Btn("Btn_Switch", T(shopPnl), shop, "ShopSwitch");
        Btn("Btn_Close", T(shopPnl), settings, "Pause", 3);

        Btn("Btn_Close", T(UI("AboutPnl", pause)), settings, "Pause", 4);

        var ask = UI("AskForTrainingPnl", pause);
        Txt("Text1", T(ask));
        Txt("Text2", T(ask));
        // Yes passes true and No passes false to LoadTrainingMission.
        Btn("Btn_Yes", T(ask), settings, "LoadTrainingMission", true);
        Btn("Btn_No", T(ask), settings, "LoadTrainingMission", false);

        var mode = UI("ChooseModePnl", pause);
        // Modes are numbered 0 Campaign, 1 Pyramid, 2 Daily and 3 Training.
        Btn("Btn_Campaign", T(mode), settings, "PlayMode", 0);
        Btn("Btn_Pyramid", T(mode), settings, "PlayMode", 1);
        var daily = Btn("Btn_Daily", T(mode), settings, "PlayMode", 2).gameObject;
        Txt("Txt", T(daily), "Daily");
        Txt("Txt_Time", T(daily));
        daily.AddComponent<DailyTimer>();
        Btn("Btn_Training", T(mode), settings, "PlayMode", 3);
        Btn("Btn_Close", T(mode), settings, "Pause", 6);

        var difficulty = UI("ChooseDifficultyPnl", pause);
        Btn("Btn_Recruit", T(difficulty), settings, "SetDifficulty", 1);
        Btn("Btn_Hardened", T(difficulty), settings, "SetDifficulty", 2);
        // Only the Veteran button is stored in settings.
        settings.veteranDiffBtn = Btn("Btn_Veteran", T(difficulty), settings, "SetDifficulty", 3);
        Btn("Btn_Close", T(difficulty), settings, "Pause", 7);

        var message = UI("MessagePnl", pause);
        Txt("Text", T(message));
        // OK calls SetActive(false) on the message panel object itself.
        Btn("Btn_OK", T(message), message, "SetActive", false);

        var htp = UI("HowToPlayPnl", pause);
        howToPlay.howToPlayPnl = htp;
        Txt("Txt", T(htp), "How To Play");
        // Back, like Close below, gets two listeners: TurnOff and Pause with 8.
        Wire(Btn("Btn_Back", T(htp), howToPlay, "TurnOff"), settings, "Pause", 8);
        Img("Background", T(htp));
        Img("Frame", T(htp));
        // The scroll is built with no content; MainPnl is created under it next and becomes both
        // its content and howToPlay.mainPnl.
        howToPlay.scroll = Scroll("Scroll", T(htp), null, howToPlay, EventTriggerType.Drag, "OnDrag", EventTriggerType.EndDrag, "DragEnd");
        howToPlay.mainPnl = howToPlay.scroll.content = (RectTransform)T(UI("MainPnl", howToPlay.scroll.transform));
        howToPlay.switchPnl = (RectTransform)T(UI("Sw", T(htp)));
        howToPlay.scrollBtnL = Btn("Btn_Left", T(htp), howToPlay, "NextPrev", -1);
        howToPlay.scrollBtnR = Btn("Btn_Right", T(htp), howToPlay, "NextPrev", 1);
        Wire(Btn("Btn_Close", T(htp), howToPlay, "TurnOff"), settings, "Pause", 8);

        // The debriefing panel is itself a button, so a tap anywhere on it calls TapScreen.
        var complete = UI("MissionComplete", pause, typeof(Debriefing), typeof(Button));
        var debriefing = complete.GetComponent<Debriefing>();
        Wire(complete.GetComponent<Button>(), debriefing, "TapScreen");
        ui.pnl_MissionComplete = complete;
        Txt("Txt_Title", T(complete));
        debriefing.txt_Score = Txt("Txt_Score", T(complete));
        debriefing.txt_Score.gameObject.AddComponent<Animation>().clip = new AnimationClip("Txt_Score", 1f);
        debriefing.txt_go_Amount = Txt("Txt_Aliens", T(complete));
        debriefing.txt_iceCube_Created = Txt("Txt_IceCubes", T(complete));
        debriefing.txt_elapsedTime = Txt("Txt_Time", T(complete));
        ui.txt_TimeIsUp = UI("TimeIsUp", T(complete));
        Txt("Txt", T(ui.txt_TimeIsUp), "Time Is Up");
        debriefing.bonusFolder = UI("BonusFolder", T(complete), typeof(Animation), typeof(Animations));
        Txt("Txt_Multiplier", T(debriefing.bonusFolder));

        // Adds the fixed texts of the pause panels; AboutPnl receives four labels.
        Labels(pause, "SettingsPnl/Btn_MissionSelect", "Main Menu", "SettingsPnl/Btn_MissionRestart", "Restart Level",
            "SettingsPnl/Btn_TurnOffHints", "Turn off hints", "SettingsPnl/Sld_Sounds", "Sounds", "SettingsPnl/Sld_Music", "Music",
            "ExitPnl/Btn_Yes", "YES", "ExitPnl/Btn_No", "Stay!", "AskForTrainingPnl/Btn_Yes", "YES", "AskForTrainingPnl/Btn_No", "NO",
            "ChooseModePnl", "Select mode", "ChooseModePnl/Btn_Campaign", "Campaign", "ChooseModePnl/Btn_Pyramid", "Pyramid",
            "ChooseModePnl/Btn_Training", "Training", "ChooseDifficultyPnl", "SELECT SKILL", "ChooseDifficultyPnl/Btn_Recruit", "Recruit",
            "ChooseDifficultyPnl/Btn_Hardened", "Hardened", "ChooseDifficultyPnl/Btn_Veteran", "Veteran", "MessagePnl/Btn_OK", "OK",
            "AboutPnl", "Developed\nby", "AboutPnl", "Special thanks", "AboutPnl", "for help with Logo and Design to",
            "AboutPnl", "for help with English translation to");
        Labels(page1, "Btn_NoAds", "ADS Removal", "Btn_NoAds", "Removes those ADS forever", "Btn_ScoreDoubler", "X2 Score Doubler",
            "Btn_ScoreDoubler", "Doubles the amount of score you earn", "Btn_OpenAllMissions", "Open All Missions",
            "Btn_OpenAllMissions", "Open all missions in available galaxies", "Btn_Soundtrack", "Buy Soundtrack",
            "Btn_Soundtrack", "Get this music to your library");
        // Runs after every panel and label exists: each panel with a direct Btn_Close child gets a
        // Close label, and every panel starts inactive.
        foreach (Transform child in pause)
        {
            Transform close = child.Find("Btn_Close");
            if (close != null) Txt("Txt", close, "Close");
            child.gameObject.SetActive(false);
        }
    }

    static Slider VolumeSlider(string name, Transform parent, float min, SoundEffectsHelper sound, string method)
    {
        var slider = UI(name, parent, typeof(Slider)).GetComponent<Slider>();
        slider.minValue = min;
        // Full volume sits at the top of the range, 0.
        slider.maxValue = 0;
        slider.onValueChanged.AddPersistentListener(sound, method);
        return slider;
    }

    static ScrollRect Scroll(string name, Transform parent, RectTransform content, Object target,
        EventTriggerType firstType, string first, EventTriggerType secondType, string second)
    {
        var go = UI(name, parent, typeof(ScrollRect), typeof(EventTrigger));
        var scroll = go.GetComponent<ScrollRect>();
        scroll.content = content;
        // Two EventTrigger entries, each calling a method of target by name.
        go.GetComponent<EventTrigger>().Add(firstType, target, first);
        go.GetComponent<EventTrigger>().Add(secondType, target, second);
        return scroll;
    }

    static GameObject WikiCard(string name, Transform parent)
    {
        var card = UI(name, parent);
        Wide(card);
        var info = UI("Info", T(card));
        for (int i = 0; i < 5; i++) Txt("Txt" + i, T(info));
        Img("Image", T(UI("Photo", T(card))));
        // Three sibling labels share the name Txt; only the first is tagged PriceRank, which sets
        // it apart.
        Txt("Txt", T(card)).gameObject.tag = "PriceRank";
        Txt("Txt", T(card), "Home Planet");
        Txt("Txt", T(card), "Abilities");
        var fourth = UI("4th Panel", T(card));
        Txt("Txt_R4", T(fourth));
        Txt("Txt", T(fourth), "Collected");
        return card;
    }

    // ---- GameMenu ----
    static void GameMenuScene()
    {
        Obj("Main Camera", null, typeof(Camera)).tag = "MainCamera";
        var menu = Obj("MainMenu", null);
        var buttons = Obj("Buttons", T(menu), typeof(GameMenu));
        var game = buttons.GetComponent<GameMenu>();
        // Each row holds the button name, the GameMenu method, an optional integer argument and
        // the label. ClickBtn numbers equal the Pause numbers that the matching pause panels pass,
        // for example Shop 3 and Exit 0.
        string[,] list =
        {
            { "Btn_Play", "PlayBtn", "", "Play" }, { "Btn_Shop", "ClickBtn", "3", "Shop" }, { "Btn_Settings", "ClickBtn", "1", "Settings" },
            { "Btn_Monstroclopedia", "ClickBtn", "2", "Monstroclopedia" }, { "Btn_HowToPlay", "ClickBtn", "8", "How To Play" },
            { "Btn_About", "ClickBtn", "4", "About Us" }, { "Btn_Leaderboards", "ShowLeaderboards", "", "Leaderboards" },
            { "Btn_RateUs", "RateUs", "", "Rate Us" }, { "Btn_Exit", "ClickBtn", "0", "Exit" },
        };
        for (int i = 0; i < list.GetLength(0); i++)
        {
            // An empty argument column wires a call with no arguments; otherwise int.Parse passes
            // the column as an integer.
            var b = list[i, 2] == "" ? Btn(list[i, 0], T(buttons), game, list[i, 1]) : Btn(list[i, 0], T(buttons), game, list[i, 1], int.Parse(list[i, 2]));
            Img("Circle", T(b.gameObject));
            Img("Icon", T(b.gameObject));
            Txt("Txt", T(b.gameObject), list[i, 3]);
        }
        Off(Img("Ship", T(menu)).gameObject);
        Btn("Btn_ResetMissions", T(menu), game, "ResetMissions");
        Btn("Btn_ResetGoogle", T(menu), game, "ResetGoogleStatistics");
    }

    // ---- SelectMission ----
    static void SelectMission()
    {
        var camera = Obj("Main Camera", null, typeof(Camera), typeof(MissionMenu));
        camera.tag = "MainCamera";
        var menu = camera.GetComponent<MissionMenu>();
        var canvas = UI("MissionCanvas", null, typeof(CanvasGroup));
        menu.missionCanvas = canvas.GetComponent<CanvasGroup>();
        menu.chooseText = Txt("ChooseText", T(UI("Top", T(canvas))));
        menu.starsFront = Img("StarsFront", T(canvas));
        Off(UI("Map", T(canvas)));
        // Galaxy1 is the only campaign galaxy, and tapping it calls LoadCampaign with 1.
        var galaxy = UI("Galaxy1", null, typeof(Image), typeof(Animation), typeof(Button));
        Wire(galaxy.GetComponent<Button>(), menu, "LoadCampaign", 1);
        menu.campaignGalaxy = new[] { galaxy.GetComponent<Image>() };
        menu.mainNebula = T(UI("MainNebula", null));
        var scroll = Off(UI("MissionsScroll", null, typeof(ScrollRect)));
        menu.missionsScrollRect = scroll.GetComponent<ScrollRect>();
        menu.MissionPoints = T(UI("MissionPoints", T(scroll)));
        menu.MissionPaths = T(UI("MissionPaths", T(scroll)));
        menu.MissionPlanets = T(UI("MissionPlanets", T(scroll)));
        menu.ClosedMissions = T(UI("ClosedMissions", T(scroll)));
        // Ten missions are built: point i sits at x = i·200, so Point3 is at 600. Planet i calls
        // LoadMission(i), and its path image starts empty.
        for (int i = 0; i < 10; i++)
        {
            var point = UI("Point" + i, menu.MissionPoints);
            point.transform.localPosition = new Vector3(i * 200, 0, 0);
            var difficulty = UI("Difficulty", T(point));
            // The Difficulty children 0, 1 and 2 all start hidden.
            for (int j = 0; j < 3; j++) Off(UI(j.ToString(), T(difficulty)));
            Img("Path" + i, menu.MissionPaths).fillAmount = 0;
            Btn("Planet" + i, menu.MissionPlanets, menu, "LoadMission", i);
            var closed = UI("Closed" + i, menu.ClosedMissions);
            UI("Piece0", T(closed));
            UI("Piece1", T(closed));
        }
        menu.handHintsRect = (RectTransform)T(UI("HandHints", null, typeof(Animator)));
    }

    // ---- game scenes ----
    static void GameScene()
    {
        var camera = Obj("Main Camera", null, typeof(Camera), typeof(Game), typeof(CameraShake));
        camera.tag = "MainCamera";
        // Places the camera 10 units back along z.
        camera.transform.localPosition = new Vector3(0, 0, -10);
        var shake = camera.GetComponent<CameraShake>();
        shake.shakeAmount = 0.7f;
        shake.decreaseFactor = 1f;
        // A single Level object carries all the level scripts.
        Obj("Level", null, typeof(CreateObj), typeof(MissionAddProperties), typeof(MissionGoals), typeof(Dialogs), typeof(Hints));
    }

    // ---- prefabs and placeholder assets ----
    static void Prefabs()
    {
        // Each alien template is stored under its own path, for example "Prefabs/GO/Hedgehog".
        for (int i = 0; i < aliens.Length; i++) EngineHost.AddTemplate(Alien(aliens[i], alienScores[i]), "Prefabs/GO/" + aliens[i]);
        for (int i = 1; i <= 2; i++)
        {
            var asteroid = Obj("Asteroid" + i, null, typeof(GO_Asteroid), typeof(Rigidbody), typeof(MeshCollider), typeof(MeshRenderer));
            asteroid.tag = "Asteroid";
            EngineHost.AddTemplate(asteroid, "Prefabs/Asteroids/Asteroid" + i);
        }
        var ice = Obj("IceCube", null, typeof(GO_IceCube), typeof(Rigidbody), typeof(MeshCollider), typeof(MeshRenderer));
        ice.tag = "IceCube";
        // The ice cube has both its own tag and its own layer.
        ice.layer = LayerMask.NameToLayer("IceCube");
        EngineHost.AddTemplate(ice, "Prefabs/IceCube");
        var plevok = Obj("Plevok", null, typeof(Rigidbody), typeof(SphereCollider));
        plevok.tag = "Plevok";
        EngineHost.AddTemplate(plevok, "Prefabs/Plevok");
        // Fifteen cards are named 00 to 14 by the "00" format; card 7 becomes "07" at
        // Prefabs/UI/HowToPlay/Cards/07.
        for (int i = 0; i <= 14; i++)
        {
            var card = UI(i.ToString("00"), null, typeof(Animation), typeof(HTP_func));
            Wide(card);
            Txt("Txt1", T(card));
            Txt("Txt2", T(card));
            EngineHost.AddTemplate(card, "Prefabs/UI/HowToPlay/Cards/" + card.name);
        }
        EngineHost.AddTemplate(UI("Sw", null, typeof(Image)), "Prefabs/UI/HowToPlay/Sw");

        // Eight symbol sprites are registered, Symbol1 to Symbol8.
        for (int i = 1; i <= 8; i++) Asset("Textures/UI/LoadingScreen/Symbol" + i, Sprite("Symbol" + i));
        foreach (string who in new[] { "Pilot", "Commander" })
            foreach (string mood in new[] { "_normal", "_yap", "_laugh", "_ooo" }) Asset("Textures/UI/Monstroclopedia/" + who + mood, Sprite(who + mood));
        // Tags are the lowercased alien names, as Alien sets on go.tag, plus "score". Each tag
        // gets a portrait, an icon, a gray icon and 12 voice clips, six moods times two.
        foreach (string tag in aliens.Select(a => a.ToLower()).Concat(new[] { "score" }))
        {
            Asset("Textures/UI/Monstroclopedia/" + tag, Sprite(tag));
            Asset("Textures/UI/Icons/" + tag, Sprite(tag));
            Asset("Textures/UI/Icons/" + tag + "Gray", Sprite(tag + "Gray"));
            foreach (string mood in new[] { "normal", "ooo", "cheese", "collision", "stoned", "teleport" })
                for (int n = 1; n <= 2; n++) Asset("Sounds/Voices/" + tag + "_" + mood + n, Clip(tag + "_" + mood + n));
        }
        foreach (string icon in new[] { "Platform_icon", "Desintegrator_icon" }) Asset("Textures/UI/Monstroclopedia/" + icon, Sprite(icon));
        // Ten planet sprites, one for each mission point in SelectMission.
        for (int i = 0; i < 10; i++) Asset("Textures/UI/MissionPlanets/1/" + i, Sprite("Planet" + i));
        Asset("Textures/UI/MissionPlanets/Station", Sprite("Station"));
        foreach (string music in new[] { "SSmusicIN", "SSmusicLoop", "SSgameIN", "SSgameLoop" }) Asset("Sounds/Music/" + music, Clip(music));
        for (int i = 1; i <= 5; i++) Asset("Sounds/Punch/Punch" + i, Clip("Punch" + i));
        for (int i = 1; i <= 3; i++) Asset("Sounds/Pick/Pick" + i, Clip("Pick" + i));
    }

    static void Asset(string path, Object asset) { EngineHost.AddAsset(path, asset); }

    static GameObject Alien(string name, int score)
    {
        var go = Obj(name, null, typeof(GO_Script), typeof(Rigidbody), typeof(BoxCollider), typeof(MeshCollider), typeof(MeshRenderer));
        // The tag is the lowercased name, for example "hedgehog".
        go.tag = name.ToLower();
        var script = go.GetComponent<GO_Script>();
        script.GO_Score = score;
        Obj("CollisionField", T(go), typeof(MeshRenderer), typeof(MeshFilter));
        // Each alien gets one eye and one mouth renderer.
        script.eyes = new[] { Obj("Eye", T(go), typeof(SpriteRenderer), typeof(Animator)).GetComponent<SpriteRenderer>() };
        script.mouthes = new[] { Obj("Mouth", T(go), typeof(SpriteRenderer)).GetComponent<SpriteRenderer>() };
        script.eyes_normal = Sprite("eyes_normal");
        script.eyes_ooo = Sprite("eyes_ooo");
        script.eyes_closed = Sprite("eyes_closed");
        script.mouth_normal = new[] { Sprite("mouth_normal1"), Sprite("mouth_normal2") };
        script.mouth_ooo = Sprite("mouth_ooo");
        script.mouth_cheese = Sprite("mouth_cheese");
        script.pillow_mat = new Material { name = "pillow_mat" };
        // Only Carrot gets a cap child.
        if (name == "Carrot") Obj("Carrot_Cap", T(go), typeof(MeshRenderer));
        return go;
    }

    static GameObject Meteorit()
    {
        var go = Obj("Meteorit", null, typeof(GO_Meteorit), typeof(Rigidbody), typeof(ConstantForce));
        // The ConstantForce starts disabled.
        go.GetComponent<ConstantForce>().enabled = false;
        Obj("GO_Meteorit", T(go), typeof(MeshRenderer), typeof(MeshCollider));
        return go;
    }

    static GameObject ScoreBonus()
    {
        var go = Obj("scoreBonus", null, typeof(ScoreBonusAnimation));
        // Two TextMesh children hold the bonus text.
        Obj("Text0", T(go), typeof(TextMesh));
        Obj("Text1", T(go), typeof(TextMesh));
        return go;
    }
}
