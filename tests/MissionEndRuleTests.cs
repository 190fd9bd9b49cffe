// The rules that a mission's end rests on, one region per class: MissionGoals and MissionAddProperties per galaxy and
// difficulty, CreateObj's probabilities, Debriefing.OpenNewMissions' branches, DailyTimer, the time-up and Pyramid
// endings of gameUI.MissionComplete, and Game.CheckScale.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Each test loads a level through the menu with Load, which sets the difficulty and skips dialogs
/// until Goal0 shows, then reads a singleton's state or forces an ending with End. End sets the
/// outcome, calls MissionComplete and then OpenNewMissions in that order, so the debriefing acts on
/// that outcome. Tests that expect a scene change wait a few seconds after End before reading
/// Application.loadedLevelName. Some tests seed PlayerPrefs or PlayerData before loading, so the
/// checks compare saved progress from before and after the mission.
/// </summary>
public class MissionEndRuleTests : GameTest
{
    // From the menu, loads a level as the mission map or mode choice does, at a difficulty.
    void Load(string level, int mission, int difficulty)
    {
        // Galaxy 1 is saved as opened before the menu loads. The reset test in MissionEndTests
        // shows that, with 0, Play asks for training instead.
        PlayerPrefs.SetInt("openedGalaxy", 1);
        ToMenu();
        // The difficulty is set on the gameUI singleton before LoadLevel, so the loaded mission
        // starts with it.
        gameUI.Instance.curDifficulty = difficulty;
        // For "ss_" names the fourth character is the galaxy digit, so "ss_1" gives '1' - '0' = 1
        // and calls LoadLevel(1, mission, true). Other levels load by name.
        if (level.StartsWith("ss_")) ScreenFader.Instance.LoadLevel(level[3] - '0', mission, true);
        else ScreenFader.Instance.LoadLevel(level, true);
        Do("wait 3");
        Assert.Equal(level, Application.loadedLevelName);
        // Taps SkipDialogs at most 40 times, once a second, and stops as soon as Goal0 is active.
        // If Goal0 never shows, the loop just ends and the test goes on.
        for (int i = 0; i < 40 && !Find("Goal0").activeInHierarchy; i++) Do("tap SkipDialogs", "wait 1");
    }

    // The mission ends (as the Record button ends it) and the debriefing hands on.
    void End(bool won)
    {
        // The outcome must be set first, because the two calls that follow read it.
        gameUI.Instance.isWinner = won;
        gameUI.Instance.MissionComplete();
        Debriefing.Instance.OpenNewMissions();
    }

    #region MissionGoals
    /// <summary>
    /// The expected text is each goal as "key=value", joined by commas in the order GetMissionGoals
    /// returns them. So a row checks the order as well as the counts.
    /// </summary>
    [Theory]
    [InlineData("ss_0", 1, 3, "elefant=5,bowling=3")]
    [InlineData("ss_1", 1, 1, "pear=5,bowling=2,hedgehog=1,elefant=1")]
    [InlineData("ss_1", 9, 2, "score=1800,bowling=6,vaza=6,elefant=6,amka=4,carrot=4,pillow=4,hedgehog=4,pear=4")]
    public void GoalsPerGalaxyMissionAndDifficulty(string level, int mission, int difficulty, string goals)
    {
        Load(level, mission, difficulty);
        Assert.Equal(goals, string.Join(",", MissionGoals.Instance.GetMissionGoals().Select(g => g.Key + "=" + g.Value)));
    }

    [Fact]
    public void DailyGoalsAskTwoToFourOfEveryAlien()
    {
        Load("DailyMission", 0, 1);
        var goals = MissionGoals.Instance.GetMissionGoals();
        // The keys must match MyObjects.GO_tags element by element, so the daily mission asks for
        // every tag, in tag order.
        Assert.Equal(MyObjects.GO_tags, goals.Keys.ToArray());
        Assert.All(goals.Values, n => Assert.InRange(n, 2, 4));
    }
    #endregion

    #region MissionAddProperties
    [Theory]
    [InlineData("ss_0", 0, 1, 0f, -1, true)]
    [InlineData("ss_0", 2, 1, 200f, 1, true)]
    [InlineData("ss_1", 0, 1, 200f, -1, true)]
    [InlineData("ss_1", 7, 3, 196f, -1, false)]
    [InlineData("ss_1", 9, 2, 360f, 2, false)]
    [InlineData("DailyMission", 0, 1, 300f, 0, false)]
    public void RouteTimeClosingDialogAndHints(string level, int mission, int difficulty, float time, int lastDialog, bool hints)
    {
        Load(level, mission, difficulty);
        // The time is compared to three decimal places. The closing dialog index and the hints
        // flag must match exactly.
        Assert.Equal(time, MissionAddProperties.Instance.GetMissionTime(), 3);
        Assert.Equal(lastDialog, MissionAddProperties.Instance.GetLastDialog());
        Assert.Equal(hints, gameUI.Instance.needHints);
    }
    #endregion

    #region CreateObj
    /// <summary>
    /// The test spawns 600 objects and allows the share of one kind to be off by 0.07 either way.
    /// For the "amka" row at 0.26, that means 114 to 198 of the 600. The daily row's 0.125 is one
    /// eighth, for its eight kinds.
    /// </summary>
    [Theory]
    [InlineData("ss_0", 0, "bowling,hedgehog,vaza", "bowling", 0.51)]
    [InlineData("ss_1", 0, "bowling,elefant,hedgehog,vaza", "vaza", 0.53)]
    [InlineData("ss_1", 8, "amka,bowling,carrot,elefant,hedgehog,pear,pillow,vaza", "amka", 0.26)]
    [InlineData("DailyMission", 0, "amka,bowling,carrot,elefant,hedgehog,pear,pillow,vaza", "vaza", 0.125)]
    public void SpawnsFollowTheMissionsProbabilities(string level, int mission, string kinds, string kind, double share)
    {
        Load(level, mission, 1);
        // The child count is taken before spawning so that Skip(before) keeps only the 600 new
        // children.
        int before = MyObjects.GO_Folder.childCount;
        for (int i = 0; i < 600; i++) CreateObj.Instance.CreateGO();
        var tags = MyObjects.GO_Folder.Cast<Transform>().Skip(before).Select(t => t.gameObject.tag).ToList();
        Assert.Equal(600, tags.Count);
        // Distinct kinds are sorted by name, so every listed kind must spawn at least once and no
        // other kind may spawn.
        Assert.Equal(kinds, string.Join(",", tags.Distinct().OrderBy(t => t)));
        Assert.InRange(tags.Count(t => t == kind) / 600.0, share - 0.07, share + 0.07);
    }
    #endregion

    #region Debriefing.OpenNewMissions
    /// <summary>
    /// The status key is "missionStatus" followed by the galaxy and mission digits. A win saves the
    /// difficulty played, and a loss at difficulty 3 leaves the status at 0 and returns to
    /// GameMenu.
    /// </summary>
    [Theory]
    [InlineData("ss_0", 0, 1, true, "ss_0", "missionStatus00", 1)]
    [InlineData("ss_1", 3, 2, true, "SelectMission", "missionStatus13", 2)]
    [InlineData("ss_1", 9, 1, true, "SelectMission", "missionStatus19", 1)]
    [InlineData("ss_1", 3, 3, false, "GameMenu", "missionStatus13", 0)]
    public void WinsSaveTheBestDifficultyAndOpenTheNextStep(string level, int mission, int difficulty, bool won, string next, string key, int status)
    {
        Load(level, mission, difficulty);
        End(won);
        Do("wait 5");
        Assert.Equal(next, Application.loadedLevelName);
        Assert.Equal(status, PlayerPrefs.GetInt(key));
        // Only a training mission that hands on to the next training mission stays in "ss_0".
        // There, loadedMissionNumber must move on by one.
        if (next == "ss_0") Assert.Equal(mission + 1, PlayerData.Instance.loadedMissionNumber);
    }

    [Fact]
    public void AWinBelowTheSavedDifficultyKeepsIt()
    {
        // Saves 3 for galaxy 1, mission 2 before a win at difficulty 1, which must not lower it.
        PlayerData.Instance.SaveMissionStatus(1, 2, 3);
        Load("ss_1", 2, 1);
        End(true);
        Assert.Equal(3, PlayerData.Instance.GetMissionStatus(1, 2));
    }

    [Theory]
    [InlineData(0, new[] { 0, 0, 1 })]
    [InlineData(1, new[] { 2, 1, 1 })]
    public void LastTrainingWinOpensGalaxyOneAndRestartsTrainingTheFirstTime(int openedGalaxy, int[] statuses)
    {
        // Seeds training missions 0 and 1 with statuses 2 and 1 before winning the last one
        // (mission 2) at difficulty 1.
        PlayerData.Instance.SaveMissionStatus(0, 0, 2);
        PlayerData.Instance.SaveMissionStatus(0, 1, 1);
        Load("ss_0", 2, 1);
        // This is set after Load, which would otherwise overwrite it with 1.
        PlayerPrefs.SetInt("openedGalaxy", openedGalaxy);
        End(true);
        Do("wait 5");
        Assert.Equal("SelectMission", Application.loadedLevelName);
        Assert.Equal(1, PlayerData.Instance.GetOpenedGalaxy());
        // The statuses of training missions 0, 1 and 2, in order. With galaxy 0 at first they
        // become 0, 0, 1. With galaxy 1 already open, the earlier statuses 2 and 1 are kept.
        Assert.Equal(statuses, new[] { 0, 1, 2 }.Select(m => PlayerData.Instance.GetMissionStatus(0, m)));
    }

    [Fact]
    public void ALostDailyGivesNothing()
    {
        Load("DailyMission", 0, 1);
        End(false);
        Do("wait 5");
        Assert.Equal("GameMenu", Application.loadedLevelName);
        // The bonuses stay at {1, 0, 0} and the daily timer stays zero, so a loss starts no lock.
        Assert.Equal(new[] { 1, 0, 0 }, PlayerData.Instance.GetBonuses());
        Assert.Equal(TimeSpan.Zero, PlayerData.Instance.GetDailyTimer());
    }
    #endregion

    #region DailyTimer
    /// <summary>
    /// Row 100, 30: 100 saved seconds minus 30 elapsed leaves 70, and the button shows 69 or 68.
    /// Row 0, 0: no lock, so the button is enabled.
    /// </summary>
    [Theory]
    [InlineData(0, 0, null)]
    [InlineData(10, 20, null)]          // ran out while the game was closed
    [InlineData(100, 30, 69)]           // 70 s left, one second counted at once
    public void DailyLockCountsFromTheSavedTime(int savedSeconds, int secondsAgo, int? shown)
    {
        PlayerPrefs.SetInt("openedGalaxy", 1);
        // The saved time is a local DateTime stored as its ToBinary value in text. Moving it back
        // by secondsAgo stands for the time the game was closed.
        PlayerPrefs.SetString("CurrTime", DateTime.Now.AddSeconds(-secondsAgo).ToBinary().ToString());
        PlayerData.Instance.SaveDailyTimer(TimeSpan.FromSeconds(savedSeconds));
        ToMenu();
        Do("tap Btn_Play", "wait 0.5");
        // The button must be interactable exactly when no countdown is expected.
        Assert.Equal(shown == null, Find("ChooseModePnl/Btn_Daily").GetComponent<Button>().IsInteractable());
        if (shown != null) Assert.InRange(TimeSpan.Parse(TextOf("Btn_Daily/Txt_Time")).TotalSeconds, shown.Value - 1, shown.Value);
    }

    [Fact]
    public void LosingFocusSavesTheRemainingLock()
    {
        PlayerPrefs.SetInt("openedGalaxy", 1);
        // Saving the current time means only the time spent in the menu and the 5 s wait is
        // counted, which brings the 100 s down to between 90 and 95.
        PlayerData.Instance.SaveTime();
        PlayerData.Instance.SaveDailyTimer(TimeSpan.FromSeconds(100));
        ToMenu();
        Do("tap Btn_Play", "wait 5");
        EngineHost.Focus(false);
        Assert.InRange(PlayerData.Instance.GetDailyTimer().TotalSeconds, 90, 95);
    }

    [Fact]
    public void DailyButtonUnlocksWhenTheCountdownEnds()
    {
        PlayerPrefs.SetInt("openedGalaxy", 1);
        PlayerData.Instance.SaveTime();
        // The 3 s lock is still active 0.5 s after Play. It has run out after the next 4 s, and
        // then tapping the button loads the daily level.
        PlayerData.Instance.SaveDailyTimer(new TimeSpan(0, 0, 3));
        ToMenu();
        Do("tap Btn_Play", "wait 0.5");
        var daily = Find("ChooseModePnl/Btn_Daily").GetComponent<Button>();
        Assert.False(daily.IsInteractable());
        Do("wait 4");
        Assert.True(daily.IsInteractable());
        Do("tap Btn_Daily", "wait 5");
        Assert.Equal("DailyMission", Application.loadedLevelName);
    }
    #endregion

    #region gameUI.MissionComplete: the other endings
    [Fact]
    public void RouteTimeUpFailsTheMission()
    {
        Load("ss_1", 7, 1);                // 140 s at Recruit
        Do("wait 135");
        Assert.False(Find("MissionComplete").activeInHierarchy);
        // Ten seconds more passes the mission's time, so the failure screen with its "Time Is Up"
        // label must show.
        Do("wait 10");
        Assert.Equal("MISSION FAILED", TextOf("MissionComplete/Txt_Title"));
        Assert.True(Find("TimeIsUp").activeInHierarchy);
        Assert.Equal("Time Is Up", TextOf("MissionComplete/TimeIsUp/Txt"));
    }

    [Fact]
    public void PyramidRecordButtonShowsYourResults()
    {
        Load("PyramidMission", 0, 2);
        // The hints panel is tapped away first.
        Do("wait 3", "tap Pnl_Hints", "wait 1");
        // Do returns its log, and a single "tapped Btn_Record" line shows that the tap reached the
        // button.
        Assert.Equal("tapped Btn_Record\n", Do("tap Btn_Record"));
        Assert.Equal("YOUR\nRESULTS", TextOf("MissionComplete/Txt_Title"));
    }
    #endregion

    #region Game.CheckScale
    /// <summary>
    /// Each row changes one thing from a resting "GO" alien: its layer, its speed or whether it is
    /// being dragged. The camera counts as zoomed out when its orthographic size is above 5.
    /// </summary>
    [Theory]
    [InlineData("GO", 0f, false, true)]
    [InlineData("IceCube", 0f, false, true)]
    [InlineData("Default", 0f, false, false)]    // not part of the pile
    [InlineData("GO", 0.01f, false, false)]      // still moving
    [InlineData("GO", 0f, true, false)]          // held by the player
    public void OnlyARestingPileAtSixtyPercentZoomsOut(string layer, float speed, bool dragging, bool zooms)
    {
        Load("ss_1", 1, 1);
        Do("wait 3");
        GameObject alien = MyObjects.GO_Folder.GetChild(0).gameObject;
        alien.layer = LayerMask.NameToLayer(layer);
        // The alien is made kinematic so gravity does not move it off y = 1 during the 5 s wait.
        // The velocity and the drag flag are then left as set.
        alien.transform.position = new Vector3(0, 1, 0);
        alien.GetComponent<Rigidbody>().isKinematic = true;
        alien.GetComponent<Rigidbody>().velocity = new Vector3(0, speed, 0);
        alien.GetComponent<GO_Script>().isDragging = dragging;
        Do("wait 5");
        Assert.Equal(zooms, Camera.main.orthographicSize > 5f);
    }
    #endregion
}
