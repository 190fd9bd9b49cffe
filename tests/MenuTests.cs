// The menus, each played from the logo through the host's taps, drags, keys and waits.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : GameTest
{
    /// <summary>
    /// This uses activeInHierarchy, so an object under a hidden parent counts as hidden.
    /// </summary>
    static bool Active(string name) { return Find(name).activeInHierarchy; }
    static bool Interactable(string name) { return Find(name).GetComponent<Button>().interactable; }
    static float MixerLevel(string name) { SoundEffectsHelper.Instance.audioMixer.GetFloat(name, out float v); return v; }
    // The How To Play dot drawn green (the others are grey).
    static int GreenDot() { return Find("HowToPlayPnl/Sw").transform.Cast<Transform>().ToList().FindIndex(t => t.GetComponent<Image>().color.r == 0f); }

    // Progress as an earlier session leaves it: galaxy 1 opened, mission 0 won on Hardened, mission 1 on Recruit.
    void ToMapWithProgress()
    {
        PlayerPrefs.SetInt("openedGalaxy", 1);
        PlayerPrefs.SetInt("missionStatus10", 2);
        PlayerPrefs.SetInt("missionStatus11", 1);
        ToMenu();
        // Unlike the first visit, there is no Galaxy1 tap: with progress saved, the map is
        // expected to zoom in by itself within these 5 seconds.
        Do("tap Btn_Play", "tap Btn_Campaign", "wait 5");
    }

    [Fact]
    public void Start_LogoFadesThroughLoadingIntoMenu_FirstRunWipesPrefs()
    {
        // Prefs without the first-run mark, read at the next launch.
        PlayerPrefs.DeleteAll();
        PlayerPrefs.SetInt("Score", 900);
        PlayerPrefs.Save();
        Scenes.Start();
        EngineHost.Step();
        Assert.Equal("TAP THE SCREEN", TextOf("LogoScreen/Txt"));
        Do("wait 1", "tap Btn_Tap", "wait 0.3");
        Assert.True(Find("Loading").GetComponent<Canvas>().enabled);
        // The hint after the "Hint: " prefix must be one of the loading hints other than the first
        // in the dictionary's order.
        Assert.Contains(TextOf("Loading/Hint_Text").Substring("Hint: ".Length), Localization.Instance.dict_loadingHints.Values.Skip(1));
        Do("wait 3");
        Assert.Equal("GameMenu", Application.loadedLevelName);
        Assert.False(Find("Loading").GetComponent<Canvas>().enabled);
        Assert.True(Interactable("Btn_Play"));
        Assert.Equal("Play", TextOf("Btn_Play/Txt"));
        Assert.Equal("SSmusicLoop", Find("SINGLETONES/Music").GetComponent<AudioSource>().clip.name);
        Assert.Equal(0, PlayerData.Instance.GetScore());
        Assert.Equal(new[] { 1, 0, 0 }, PlayerData.Instance.GetBonuses());
        // Menu music stopped and asked for again plays again.
        SoundEffectsHelper.Instance.StopMusic(false);
        SoundEffectsHelper.Instance.PlayMenuMusic(true);
        Do("wait 3");
        Assert.True(Find("SINGLETONES/Music").GetComponent<AudioSource>().isPlaying);
    }

    [Fact]
    public void MainMenuPanels_OpenAndCloseRateLeaderboardsExit()
    {
        ToMenu();
        // Each row holds the button that opens a panel, the panel, and the button that closes it.
        // Opening hides the main menu buttons and closing brings them back.
        string[,] panels =
        {
            { "Btn_Settings", "SettingsPnl", "SettingsPnl/Btn_Close" }, { "Btn_About", "AboutPnl", "AboutPnl/Btn_Close" },
            { "Btn_Monstroclopedia", "WikiPnl", "WikiPnl/Btn_Close" }, { "Btn_HowToPlay", "HowToPlayPnl", "HowToPlayPnl/Btn_Back" },
            { "Btn_Shop", "ShopPnl", "ShopPnl/Btn_Close" }, { "Btn_Exit", "ExitPnl", "ExitPnl/Btn_No" },
        };
        for (int i = 0; i < panels.GetLength(0); i++)
        {
            Do("tap " + panels[i, 0]);
            Assert.True(Active(panels[i, 1]), panels[i, 1]);
            Assert.False(Active("MainMenu/Buttons"));
            Do("tap " + panels[i, 2]);
            Assert.False(Active(panels[i, 1]), panels[i, 1]);
            Assert.True(Active("MainMenu/Buttons"));
        }
        Do("tap Btn_RateUs");
        // Application.OpenURL only prints the address, so the output shows which store page was
        // asked for.
        Assert.Contains("opened URL market://details?id=", Output);
        Do("tap Btn_Leaderboards");
        Assert.Equal("Log In Failed", TextOf("MessagePnl/Text"));
        Do("tap Btn_OK", "tap Btn_Exit", "tap ExitPnl/Btn_Yes");
        Assert.True(EngineHost.QuitRequested);
        // Quitting is expected to save the prefs, so the first-run mark reaches the file.
        Assert.Contains("FirstRun", File.ReadAllText(Environment.GetEnvironmentVariable("PLAYERPREFS_FILE")));
    }

    [Theory]
    [InlineData("Btn_Yes", "ss_0", 0)]
    [InlineData("Btn_No", "GameMenu", 1)]
    public void PlayFirstTime_TrainingQuestion(string answer, string scene, int openedGalaxy)
    {
        ToMenu();
        Do("tap Btn_Play");
        Assert.Equal("Do you want to play the training missions?", TextOf("AskForTrainingPnl/Text1"));
        // Yes starts training in ss_0, and the opened galaxy stays 0. No stays on GameMenu, opens
        // galaxy 1 and shows the mode choice.
        Do("tap AskForTrainingPnl/" + answer, "wait 3");
        Assert.Equal(scene, Application.loadedLevelName);
        Assert.Equal(openedGalaxy, PlayerData.Instance.GetOpenedGalaxy());
        Assert.Equal(openedGalaxy == 1, Active("ChooseModePnl"));
    }

    [Theory]
    [InlineData("Btn_Campaign", "SelectMission", 1, 0)]
    [InlineData("Btn_Pyramid", "PyramidMission", 2, 0)]
    [InlineData("Btn_Daily", "DailyMission", 1, 0)]
    [InlineData("Btn_Training", "ss_0", 1, 2)]
    public void ModeChoice_LoadsItsScene(string button, string scene, int difficulty, int mission)
    {
        PlayerPrefs.SetInt("openedGalaxy", 1);
        // With galaxy 0's missions 0 and 1 played, Daily is expected to be enabled and Training to
        // start at mission 2, the first unplayed, as in GetLastMission_FirstUnplayedElseTheLast.
        PlayerPrefs.SetInt("missionStatus00", 1);
        PlayerPrefs.SetInt("missionStatus01", 1);
        ToMenu();
        Do("tap Btn_Play");
        Assert.True(Interactable("Btn_Daily"));
        Do("tap ChooseModePnl/" + button, "wait 3");
        Assert.Equal(scene, Application.loadedLevelName);
        Assert.Equal(difficulty, gameUI.Instance.curDifficulty);
        Assert.Equal(mission, gameUI.Instance.missionNumber);
    }

    [Fact]
    public void MissionMap_FirstVisit_ZoomRetypeAndUnplayedMission()
    {
        PlayerPrefs.SetInt("openedGalaxy", 1);
        ToMenu();
        Do("tap Btn_Play", "tap Btn_Campaign", "wait 3");
        Assert.Equal("Select Galaxy", TextOf("ChooseText"));
        // The zoom into the galaxy takes between 1.2 and 1.4 seconds: the map is still hidden at
        // 1.2 and shown 0.2 seconds later.
        Do("tap Galaxy1", "wait 1.2");
        Assert.False(Active("MissionCanvas/Map"));
        Do("wait 0.2");
        Assert.True(Active("MissionCanvas/Map"));
        Assert.True(Active("MissionsScroll"));
        Do("wait 3");
        Assert.Equal("Select Mission", TextOf("ChooseText"));
        // With no mission played, Path0 is filled and Path1 is empty.
        Assert.Equal(1f, Find("Path0").GetComponent<Image>().fillAmount);
        Assert.Equal(0f, Find("Path1").GetComponent<Image>().fillAmount);
        // An unplayed mission starts at once at difficulty 1, without the difficulty panel.
        Do("tap Planet0", "wait 3");
        Assert.Equal("ss_1", Application.loadedLevelName);
        Assert.Equal(1, gameUI.Instance.curDifficulty);
        Assert.Equal(0, gameUI.Instance.missionNumber);
    }

    [Fact]
    public void MissionMap_LaterVisit_ZoomsByItself_PlayedMissionAtChosenDifficulty()
    {
        ToMapWithProgress();
        Assert.Equal("Select Mission", TextOf("ChooseText"));
        // Statuses 2 and 1 make mission 2 the first unplayed, so the path up to it, Path2, is
        // filled.
        Assert.Equal(1f, Find("Path2").GetComponent<Image>().fillAmount);
        // Point0's mission was won at status 2 and Point1's at status 1. Only the first is
        // expected to show the Difficulty/1 mark.
        Assert.True(Active("Point0/Difficulty/1"));
        Assert.False(Active("Point1/Difficulty/1"));
        Do("tap Planet0");
        Assert.True(Active("ChooseDifficultyPnl"));
        // Status 2 is above Recruit, so Veteran is open, and choosing it sets difficulty 3.
        Assert.True(Interactable("Btn_Veteran"));
        Do("tap Btn_Veteran", "wait 3");
        Assert.Equal("ss_1", Application.loadedLevelName);
        Assert.Equal(3, gameUI.Instance.curDifficulty);
        Assert.Equal(0, gameUI.Instance.missionNumber);
    }

    // A harmless mistake: a tap on a planet past the first unplayed mission.
    [Fact]
    public void MissionPastFirstUnplayed_DoesNothing()
    {
        ToMapWithProgress();
        // Mission 2 is the first unplayed, so Planet3 lies beyond it, and the scene and panels
        // must stay as they were.
        Do("tap Planet3", "wait 3");
        Assert.Equal("SelectMission", Application.loadedLevelName);
        Assert.False(Active("ChooseDifficultyPnl"));
    }

    [Fact]
    public void Settings_SlidersHintsAndBackKeyInMenus()
    {
        PlayerPrefs.SetInt("openedGalaxy", 1);
        PlayerPrefs.SetInt("missionStatus10", 1);
        ToMenu();
        // A drag of -50 on the effects slider is expected to leave it at -15 (mixer -7.5), and
        // -200 on the music slider to leave it at -40 (mixer -80). These are the values
        // VolumeCurves_SetTheMixerAndSaveTheValue checks.
        Do("tap Btn_Settings", "drag Sld_Sounds -50 0", "drag Sld_Music -200 0", "tap Btn_TurnOffHints");
        Assert.Equal(-7.5f, MixerLevel("fxVol"), 3);
        Assert.Equal(-80f, MixerLevel("musicVol"));
        Assert.Equal(-15f, PlayerPrefs.GetFloat("FXVolume"), 3);
        Assert.Equal(-40f, PlayerPrefs.GetFloat("MusicVolume"));
        Assert.True(Find("Btn_TurnOffHints/CheckBox").GetComponent<Image>().enabled);
        Assert.Equal(1, PlayerPrefs.GetInt("TurnOffHints"));
        // The back key closes the open panel first; from the bare main menu it opens the exit
        // question.
        Do("key escape");
        Assert.False(Active("SettingsPnl"));
        Assert.True(Active("MainMenu/Buttons"));
        Do("key escape");
        Assert.True(Active("ExitPnl"));
        // On the mission map the back key first returns to galaxy selection, then, pressed again,
        // to GameMenu.
        Do("tap Btn_No", "tap Btn_Play", "tap Btn_Campaign", "wait 5", "key escape", "wait 1");
        Assert.Equal("Select Galaxy", TextOf("ChooseText"));
        Do("key escape", "wait 3");
        Assert.Equal("GameMenu", Application.loadedLevelName);
    }

    [Fact]
    public void Settings_InMission_BackKeyPauses_RestartClears_MainMenuReturns()
    {
        ToMenu();
        // This is the same start as SaveProgress_AddsScoreTimesDifficultyAndEachAliensCount: a
        // Pyramid mission with aliens ready, then one alien tapped so the score is not 0.
        Do("tap Btn_Play", "tap AskForTrainingPnl/Btn_No", "tap Btn_Pyramid", "wait 4", "tap Pnl_Hints", "wait 6");
        Do("tap " + Find("GO_Folders/GO").transform.GetChild(0).name, "wait 1");
        Assert.NotEqual(0, gameUI.Instance.GetScore());
        Do("key escape");
        Assert.True(Active("SettingsPnl"));
        // A Time.timeScale of 0 shows that opening settings during a mission pauses the game.
        Assert.Equal(0f, Time.timeScale);
        // Restart reloads the same scene with the score, the alien count and the score text back
        // at 0.
        Do("tap Btn_MissionRestart", "wait 3");
        Assert.Equal("PyramidMission", Application.loadedLevelName);
        Assert.Equal(0, gameUI.Instance.GetScore());
        Assert.Equal(0, gameUI.Instance.GetAmountGO());
        Assert.Equal("0", TextOf("MainScreen/Txt_Score"));
        Do("tap Btn_Pause", "tap Btn_MissionSelect", "wait 4");
        Assert.Equal("GameMenu", Application.loadedLevelName);
        Assert.True(Interactable("Btn_Play"));
    }

    [Fact]
    public void Shop_ScoreBonusesSwitchBuyRefusedPurchaseSoundtrack()
    {
        PlayerPrefs.SetInt("Score", 1200);
        ToMenu();
        Do("tap Btn_Shop");
        Assert.Equal("1200", TextOf("ShopPnl/Txt_Score"));
        Assert.Equal("1", TextOf("Txt_Amount0"));
        Do("tap Btn_Switch", "wait 1");
        // The switch slides the main shop panel left by one screen width, which Screen.width fixes
        // at 1080.
        Assert.Equal(-1080f, ((RectTransform)Find("ShopPnl/MainPnl").transform).anchoredPosition.x);
        Do("tap Btn_BuySlowdown", "wait 1");
        // Slowdown costs 1000: 1200 - 1000 = 200, and its count goes from 0 to 1.
        Assert.Equal(200, PlayerData.Instance.GetScore());
        Assert.Equal("200", TextOf("ShopPnl/Txt_Score"));
        Assert.Equal("1", TextOf("Txt_Amount2"));
        Do("tap Btn_Switch", "wait 1", "tap Btn_NoAds");
        Assert.Equal(0f, ((RectTransform)Find("ShopPnl/MainPnl").transform).anchoredPosition.x);
        // BillingStore.Answer is still null from the constructor, so the purchase fails and the
        // no-ads flag stays off.
        Assert.Equal("Purchase Failed", TextOf("MessagePnl/Text"));
        Assert.False(PlayerData.Instance.IsNoAds_Purchased());
        Do("tap Btn_OK", "tap Btn_Soundtrack");
        Assert.Contains("opened URL https://play.google.com/store/music/", Output);
    }

    // A harmless mistake: a tap on a bonus that costs more than the score.
    [Fact]
    public void BonusAboveScore_CannotBeBought()
    {
        PlayerPrefs.SetInt("Score", 600);
        ToMenu();
        Do("tap Btn_Shop", "tap Btn_Switch", "wait 1", "tap Btn_BuyShrinker");
        // Shrinker costs more than 600, so the button is disabled and the tap changes neither the
        // score nor the count.
        Assert.False(Interactable("Btn_BuyShrinker"));
        Assert.Equal(600, PlayerData.Instance.GetScore());
        Assert.Equal(0, PlayerData.Instance.GetBonuses()[1]);
    }

    [Fact]
    public void Monstroclopedia_CardsSwipesAndStamps()
    {
        // These counts are stored under the alien tags, and the card shows them in Txt_R4.
        PlayerPrefs.SetInt("vaza", 7);
        PlayerPrefs.SetInt("hedgehog", 2);
        ToMenu();
        Do("tap Btn_Monstroclopedia", "wait 1");
        Assert.Equal(12, Find("WikiPnl/BottomPnl").transform.childCount);
        // Range(0, 5) without 1 reads Txt0, Txt2, Txt3 and Txt4; Txt1 is checked by its beginning
        // below.
        Assert.Equal(new[] { "Space-vase", "Charmon", "Velcro", "15" }, Enumerable.Range(0, 5).Where(i => i != 1).Select(i => TextOf("Card/Info/Txt" + i)));
        Assert.StartsWith("They very like each other.", TextOf("Card/Info/Txt1"));
        Assert.Equal("Black Market Price", TextOf("Card/Txt"));
        Assert.Equal("7", TextOf("Card/4th Panel/Txt_R4"));
        // A 600 drag left shows the next card, and 600 right the previous one.
        Do("drag TopScroll -600 0", "wait 1");
        Assert.Equal("Space-hedgehog", TextOf("Card/Info/Txt0"));
        Assert.Equal("2", TextOf("Card/4th Panel/Txt_R4"));
        Do("drag TopScroll 600 0", "wait 1");
        Assert.Equal("Space-vase", TextOf("Card/Info/Txt0"));
        // Entry 8 of the bottom bar is a rank card: its label changes, the price panel hides and
        // only its outline is on.
        Do("tap BottomPnl/8", "wait 1");
        Assert.Equal("Commander", TextOf("Card/Info/Txt0"));
        Assert.Equal("General", TextOf("Card/Info/Txt4"));
        Assert.Equal("Rank", TextOf("Card/Txt"));
        Assert.False(Active("Card/4th Panel"));
        Assert.True(Find("BottomPnl/8").GetComponent<Outline>().enabled);
        Assert.False(Find("BottomPnl/3").GetComponent<Outline>().enabled);
    }

    [Fact]
    public void HowToPlay_AllCards_NextPrevSwipeDotsAndSounds()
    {
        ToMenu();
        Do("tap Btn_HowToPlay");
        Assert.Equal(15, Find("HowToPlayPnl/Scroll/MainPnl").transform.childCount);
        Assert.Equal("The goal is to collect the aliens", TextOf("00(Clone)/Txt1"));
        Assert.Equal("You can buy some bonuses in the shop for your overall score", TextOf("14(Clone)/Txt1"));
        Assert.Equal(0, GreenDot());
        Assert.False(Interactable("Btn_Left"));
        Do("tap Btn_Right", "wait 1");
        Assert.Equal(1, GreenDot());
        // Each card is one screen width, 1080, so card 1 sits at -1080 and card 2 at -2160.
        Assert.Equal(-1080f, ((RectTransform)Find("HowToPlayPnl/Scroll/MainPnl").transform).anchoredPosition.x);
        // A 400 drag left is enough to move on by one card.
        Do("drag HowToPlayPnl/Scroll -400 0", "wait 1");
        Assert.Equal(2, GreenDot());
        Assert.Equal(-2160f, ((RectTransform)Find("HowToPlayPnl/Scroll/MainPnl").transform).anchoredPosition.x);
        Do("tap Btn_Left", "wait 1");
        Assert.Equal(1, GreenDot());
        // The host's call command runs HTP_func.PlevokSound directly, and the amkaPlevok source is
        // expected to play.
        Do("call HTP_func.PlevokSound");
        Assert.True(Find("amkaPlevok").GetComponent<AudioSource>().isPlaying);
    }

    [Fact]
    public void HowToPlay_TrainingHelpShowsThatMissionsCards()
    {
        PlayerPrefs.SetInt("TurnOffHints", 1);
        ToMenu();
        Do("tap Btn_Play", "tap AskForTrainingPnl/Btn_Yes", "wait 4");
        // Eight rounds of taps on both dialog panels, 1.5 seconds apart, get through the training
        // dialogs before Btn_Help.
        for (int i = 0; i < 8; i++) Do("tap LeftDlgPnl", "tap RightDlgPnl", "wait 1.5");
        Do("tap Btn_Help");
        Assert.True(Active("HowToPlayPnl"));
        // Help opened from training shows only cards 00 and 02, with Close in place of Back.
        Assert.Equal(new[] { "00(Clone)", "02(Clone)" }, Find("HowToPlayPnl/Scroll/MainPnl").transform.Cast<Transform>().Select(t => t.name));
        Assert.True(Active("HowToPlayPnl/Btn_Close"));
        Assert.False(Active("HowToPlayPnl/Btn_Back"));
    }
}

// In Russian: the system language is read as the game starts, so it is set before the base constructor starts it.
public class RussianMenuTests : GameTest
{
    /// <summary>
    /// C# runs field initializers before the base constructor, so LANG is set before GameTest calls
    /// Scenes.Start. Dispose clears it again.
    /// </summary>
    readonly bool russian = Russian();
    static bool Russian() { Environment.SetEnvironmentVariable("LANG", "ru_RU.UTF-8"); return true; }

    [Fact]
    public void Russian_MenuPauseShopHintsDebriefingAndDialogsTranslated()
    {
        // There is no ToMenu here: the steps go one by one so the logo and loading texts can be
        // checked on the way.
        Do("wait 1");
        Assert.Equal("НАЖМИ НА ЭКРАН", TextOf("LogoScreen/Txt"));
        Do("tap Btn_Tap", "wait 0.3");
        Assert.StartsWith("Подсказка: ", TextOf("Loading/Hint_Text"));
        Do("wait 3");
        Assert.Equal("Играть", TextOf("Btn_Play/Txt"));
        Assert.Equal("Выйти?", TextOf("ExitPnl/Txt"));
        Do("tap Btn_Monstroclopedia", "wait 1");
        Assert.Equal("Цена на Черном Рынке", TextOf("Card/Txt"));
        Do("tap WikiPnl/Btn_Close", "tap Btn_Shop");
        Assert.Equal("Убрать Рекламу", TextOf("Btn_NoAds/Txt"));
        Do("tap Btn_NoAds");
        Assert.Equal("Покупка не удалась", TextOf("MessagePnl/Text"));
        Do("tap Btn_OK", "tap ShopPnl/Btn_Close", "tap Btn_Play", "tap AskForTrainingPnl/Btn_No");
        Assert.Equal("Ежедневка", TextOf("Btn_Daily/Txt"));
        Assert.Equal("Кампания", TextOf("Btn_Campaign/Txt"));
        Do("tap Btn_Daily", "wait 4", "tap LeftDlgPnl");
        Assert.StartsWith("Есть шанс неплохо подзаработать", TextOf("LeftDlgPnl/Txt"));
        Do("tap Btn_Pause");
        Assert.Equal("Главное меню", TextOf("Btn_MissionSelect/Txt"));
        Do("tap Btn_MissionSelect", "wait 4", "tap Btn_Play", "tap Btn_Pyramid", "wait 4");
        Assert.StartsWith("Набери как можно больше очков", TextOf("Pnl_Hints/MainText/Text"));
        // Tapping the hints panel and then Btn_Record is expected to open the results screen.
        Do("tap Pnl_Hints", "tap Btn_Record", "wait 1");
        Assert.Equal("ТВОИ\nРЕЗУЛЬТАТЫ", TextOf("MissionComplete/Txt_Title"));
    }
}
