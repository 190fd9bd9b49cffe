// The rules, branches and error paths the menus rest on, one class per game class.
using System;
using System.Collections.Generic;
using System.Linq;
using Billing;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PlayerDataRuleTests : GameTest
{
    // Statuses as saved under "missionStatus" + galaxy + mission, 0 being unplayed.
    [Theory]
    [InlineData(1, "", 0)]
    [InlineData(1, "2101", 2)]
    [InlineData(1, "1111111111", 9)]
    [InlineData(0, "111", 2)]
    public void GetLastMission_FirstUnplayedElseTheLast(int galaxy, string statuses, int expected)
    {
        // The key joins galaxy and mission with no separator, so galaxy 1, mission 0 is
        // "missionStatus10", and statuses[i] - '0' turns each digit into its status. For "2101"
        // the first 0 is at index 2, which is the expected answer; with every status set, as in
        // "1111111111", the last index, 9, is expected.
        for (int i = 0; i < statuses.Length; i++) PlayerPrefs.SetInt("missionStatus" + galaxy + i, statuses[i] - '0');
        Assert.Equal(expected, PlayerData.Instance.GetLastMission(galaxy));
    }

    [Fact]
    public void SaveBonuses_NotThree_LogsAndStoresNothing()
    {
        // Two values instead of three: the error message is expected in the output, and the fresh
        // bonuses (one of the first kind, none of the others) stay as they were.
        PlayerData.Instance.SaveBonuses(new[] { 5, 5 });
        Assert.Contains("Error: There are 3 bonuses!!!", Output);
        Assert.Equal(new[] { 1, 0, 0 }, PlayerData.Instance.GetBonuses());
    }

    [Fact]
    public void LaterLaunch_KeepsTheSavedProgress()
    {
        PlayerPrefs.SetInt("Score", 900);
        // Save writes the values, including the first-run mark left by the constructor's launch,
        // to the file the next launch reads. Unlike
        // Start_LogoFadesThroughLoadingIntoMenu_FirstRunWipesPrefs, where DeleteAll removes that
        // mark, the score survives here.
        PlayerPrefs.Save();
        Scenes.Start();
        EngineHost.Step();
        Assert.Equal(900, PlayerData.Instance.GetScore());
        Assert.Equal(new[] { 1, 0, 0 }, PlayerData.Instance.GetBonuses());
    }

    [Fact]
    public void SaveProgress_AddsScoreTimesDifficultyAndEachAliensCount()
    {
        PlayerPrefs.SetInt("Score", 100);
        ToMenu();
        // This declines training, starts a Pyramid mission (difficulty 2, as
        // ModeChoice_LoadsItsScene checks), taps the hints panel and waits until GO_Folders/GO
        // holds aliens.
        Do("tap Btn_Play", "tap AskForTrainingPnl/Btn_No", "tap Btn_Pyramid", "wait 4", "tap Pnl_Hints", "wait 6");
        GO_Script alien = Find("GO_Folders/GO").transform.GetChild(0).GetComponent<GO_Script>();
        string tag = alien.gameObject.tag;
        // The alien's tag is also a PlayerPrefs key counting that kind of alien. Set to 4, it is
        // expected at 5 once the one collected alien is saved on the way back to the menu.
        PlayerPrefs.SetInt(tag, 4);
        Do("tap " + alien.name, "wait 1", "tap Btn_Pause", "tap Btn_MissionSelect", "wait 4");
        Assert.Equal(100 + 2 * alien.GO_Score, PlayerData.Instance.GetScore());
        Assert.Equal(1, PlayerData.Instance.GetAmountGO());
        Assert.Equal(5, PlayerPrefs.GetInt(tag));
    }
}

public class LocalizationRuleTests : GameTest
{
    [Theory]
    [InlineData("Кусака", "Nipper")]
    [InlineData("Captain", "Commander")]
    [InlineData("no such text", "no such text")]
    public void DictWiki_TranslatesOrKeepsTheText(string text, string expected)
    {
        // Cyrillic wiki text and an English rank go through the same lookup. Text with no entry
        // comes back unchanged.
        Assert.Equal(expected, Localization.Instance.Dict_Wiki(text));
    }

    // Only objects named "Txt" whose text is a key change, down to the given depth below the parent.
    [Theory]
    [InlineData(1, "A|b|c|A")]
    [InlineData(2, "A|B|c|A")]
    [InlineData(3, "A|B|C|A")]
    public void TranslateTxt_TxtObjectsDownToTheDepth(int depth, string expected)
    {
        Transform root = new GameObject("Root").transform;
        Func<string, Transform, string, Text> text = (name, parent, value) =>
        {
            var go = new GameObject(name, typeof(Text));
            go.transform.SetParent(parent, false);
            go.GetComponent<Text>().text = value;
            return go.GetComponent<Text>();
        };
        // "a" sits one level below root, "b" two levels down (under One) and "c" three (under
        // One/Two). With depth 2 only "a" and "b" change, giving "A|B|c|A", and the Label's "A"
        // stays at every depth.
        Text[] texts =
        {
            text("Txt", root, "a"), text("Txt", text("One", root, "").transform, "b"),
            text("Txt", text("Two", text("One", root, "").transform, "").transform, "c"), text("Label", root, "A"),
        };
        var dict = new Dictionary<string, string> { { "a", "A" }, { "b", "B" }, { "c", "C" } };
        Localization.Instance.TranslateTxt(root, dict, depth);
        Assert.Equal(expected, string.Join("|", texts.Select(t => t.text)));
    }

    // A key missing in Russian would stop the Russian game where the English one runs.
    [Fact]
    public void Russian_HasEveryKeyTheGameLooksUpInEnglish()
    {
        string[] english = LookedUpKeys();
        // Dispose clears LANG again, so this setting does not reach later tests.
        Environment.SetEnvironmentVariable("LANG", "ru_RU.UTF-8");
        Scenes.Start();
        EngineHost.Step();
        // Assert.Subset takes the superset first, so every English key must also be a Russian key.
        Assert.Subset(new HashSet<string>(LookedUpKeys()), new HashSet<string>(english));
    }

    static string[] LookedUpKeys()
    {
        Localization l = Localization.Instance;
        // Loading-hint keys get a "hint" prefix so they stay apart from equal keys of the other
        // dictionaries in the one set.
        return new[] { l.dict_menu2, l.dict_wikiInfo, l.dict_hints, l.dict_dialogs, l.dict_howToPlay }
            .SelectMany(d => d.Keys).Concat(l.dict_loadingHints.Keys.Select(k => "hint" + k)).ToArray();
    }
}

public class ShopRuleTests : GameTest
{
    [Theory]
    [InlineData(499, false, false, false)]
    [InlineData(500, true, false, false)]
    [InlineData(1000, true, true, true)]
    public void Check_EnablesTheBonusesCostingAtMostTheScore(int score, bool asteroids, bool shrinker, bool slowdown)
    {
        // From the data: the asteroids bonus costs 500, since 499 leaves it off. Shrinker and
        // slowdown cost more than 500 but at most 1000.
        PlayerPrefs.SetInt("Score", score);
        ToMenu();
        Do("tap Btn_Shop");
        Assert.Equal(new[] { asteroids, shrinker, slowdown },
            new[] { "Btn_BuyAsteroids", "Btn_BuyShrinker", "Btn_BuySlowdown" }.Select(b => Find(b).GetComponent<Button>().interactable));
    }
}

public class SoundEffectsHelperRuleTests : GameTest
{
    static float Level(string name) { SoundEffectsHelper.Instance.audioMixer.GetFloat(name, out float v); return v; }

    [Theory]
    [InlineData("fxVol", 0f, 0f)]
    [InlineData("fxVol", -15f, -7.5f)]
    [InlineData("fxVol", -29f, -28.033f)]
    [InlineData("fxVol", -30f, -80f)]
    [InlineData("musicVol", -20f, -10f)]
    [InlineData("musicVol", -40f, -80f)]
    public void VolumeCurves_SetTheMixerAndSaveTheValue(string group, float value, float level)
    {
        // Both curves halve the value near the top (-15 gives -7.5 for effects, -20 gives -10 for
        // music). -30 for effects and -40 for music both give -80.
        if (group == "fxVol") SoundEffectsHelper.Instance.ChangeFXVolume(value);
        else SoundEffectsHelper.Instance.ChangeMusicVolume(value);
        Assert.Equal(level, Level(group), 3);
        Assert.Equal(value, PlayerPrefs.GetFloat(group == "fxVol" ? "FXVolume" : "MusicVolume"));
    }

    [Fact]
    public void Launch_RestoresSavedVolumesToSlidersAndMixer_FirstRunMusicAtMinus15()
    {
        // The first run leaves music at -15, which gives -5.625 on the music curve, not the -7.5
        // the effects curve gives for the same value.
        Assert.Equal(-5.625f, Level("musicVol"), 3);
        PlayerPrefs.SetFloat("FXVolume", -15f);
        PlayerPrefs.SetFloat("MusicVolume", -20f);
        PlayerPrefs.Save();
        Scenes.Start();
        EngineHost.Step();
        Assert.Equal(-15f, SoundEffectsHelper.Instance.FXVolumeSlider.value);
        Assert.Equal(-20f, SoundEffectsHelper.Instance.MusicVolumeSlider.value);
        Assert.Equal(-7.5f, Level("fxVol"), 3);
        Assert.Equal(-10f, Level("musicVol"), 3);
    }
}

public class MissionMenuRuleTests : GameTest
{
    [Theory]
    [InlineData(1, false)]
    [InlineData(3, true)]
    public void LoadMission_PlayedMission_VeteranOnlyAfterAWinAboveRecruit(int status, bool veteran)
    {
        PlayerPrefs.SetInt("openedGalaxy", 1);
        // This is galaxy 1, mission 0. Status 1 is a Recruit win and 3 a win above it;
        // MissionMap_LaterVisit_ZoomsByItself_PlayedMissionAtChosenDifficulty expects Veteran to
        // be open after status 2 as well.
        PlayerPrefs.SetInt("missionStatus10", status);
        ToMenu();
        Do("tap Btn_Play", "tap Btn_Campaign", "wait 5", "tap Planet0");
        Assert.True(Find("ChooseDifficultyPnl").activeSelf);
        Assert.Equal(veteran, Find("Btn_Veteran").GetComponent<Button>().interactable);
    }
}

public class SS_OpenIABRuleTests : GameTest
{
    [Theory]
    [InlineData("Btn_NoAds", "IsNoAds_Purchased", 1)]
    [InlineData("Btn_ScoreDoubler", "IsScoreDoubler_Purchased", 1)]
    [InlineData("Btn_OpenAllMissions", "IsOpenAllMissions_Purchased", 1)]
    [InlineData("Btn_Bonuses0", "asteroidsBonus", 11)]
    [InlineData("Btn_Bonuses2", "slowdownBonus", 10)]
    [InlineData("Btn_ThankUs", "Score", 5000)]
    public void PaidPurchase_AppliesItsItem(string button, string key, int value)
    {
        ToMenu();
        // This approves every purchase. With the null the constructor sets, a purchase fails, as
        // Shop_ScoreBonusesSwitchBuyRefusedPurchaseSoundtrack expects.
        BillingStore.Answer = sku => true;
        Do("tap Btn_Shop", "tap " + button);
        // Flags become 1, bonus counts grow by 10 (asteroids from the fresh 1 to 11, slowdown from
        // 0 to 10), and Btn_ThankUs leaves Score at 5000.
        Assert.Equal(value, PlayerPrefs.GetInt(key));
        // The constructor sets the doubler flag to 1, so only the doubler purchase is expected to
        // raise it to 2.
        Assert.Equal(button == "Btn_ScoreDoubler" ? 2 : 1, SS_OpenIAB.ScoreDoubler_Purchased);
        Assert.Equal("Thanks for the purchase", TextOf("MessagePnl/Text"));
    }
}
