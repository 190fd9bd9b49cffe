// Camera zoom, mission end, debriefing, daily mission, pause, reset and ads, each played
// from the logo through taps, drags and waits.
using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test seeds saved progress with Progress, then plays the game from the menu through taps,
/// drags and waits. Campaign opens a mission's planet and uses SkipDialogs to wait for the goals.
/// Aliens lists the live, active objects with GO_Script, split by their free flag.
/// CollectUntilAlmostDone taps free aliens until the AlmostDone panel appears. Assertions read
/// on-screen texts, PlayerPrefs and PlayerData, and some restart the engine or check the captured
/// Output.
/// </summary>
public class MissionEndTests : GameTest
{
    // Saved progress as an earlier session leaves it: galaxy 1 opened, its missions before `next` played at 1.
    protected void Progress(int next)
    {
        PlayerPrefs.SetInt("openedGalaxy", 1);
        // For example, next = 2 sets "missionStatus10" and "missionStatus11" to 1.
        for (int i = 0; i < next; i++) PlayerPrefs.SetInt("missionStatus1" + i, 1);
    }

    // Menu → Play → Campaign → the mission's planet (→ a difficulty button for a played one), dialogs skipped.
    protected void Campaign(int mission, string difficulty = null)
    {
        ToMenu();
        Do("tap Btn_Play", "wait 1", "tap Btn_Campaign", "wait 5", "tap Planet" + mission, "wait 1");
        // A difficulty button is tapped only for a mission that has already been played, such as
        // mission 1 after Progress(2).
        if (difficulty != null) Do("tap " + difficulty);
        Do("wait 5");
        SkipDialogs();
    }

    protected void SkipDialogs()
    {
        for (int i = 0; i < 40 && !Find("Goal0").activeInHierarchy; i++) Do("tap SkipDialogs", "wait 1");
    }

    protected static GameObject[] Aliens(bool free)
    {
        // The free flag picks which aliens to return. Free ones are still loose and can be tapped
        // to collect them.
        return EngineHost.LiveObjects().Where(g => g.activeInHierarchy && g.GetComponent<GO_Script>() != null
            && g.GetComponent<GO_Script>().GetIsFree() == free).ToArray();
    }

    // Taps the spawning aliens one by one until "ALMOST DONE" shows; returns the last one tapped.
    protected GameObject CollectUntilAlmostDone()
    {
        // Runs at most 120 rounds with a 1 s wait each. If AlmostDone never shows, it throws with
        // the "show" output in the message.
        for (int k = 0; k < 120; k++)
        {
            foreach (GameObject alien in Aliens(true))
            {
                EngineHost.Tap(alien);
                // The panel is checked after every tap, so the alien returned is the one whose
                // collection met the last goal.
                if (Find("AlmostDone").activeSelf) return alien;
            }
            Do("wait 1");
        }
        throw new Exception("the goals were never met: " + Do("show"));
    }

    [Fact]
    public void CameraZoomsOutForAHighPileAndBackIn()
    {
        Progress(1);
        Campaign(1);
        Do("wait 3");
        GameObject alien = Aliens(true)[0];
        EngineHost.Tap(alien);
        Do("tap Btn_Asteroids", "wait 1", "tap Btn_Freezing");
        EngineHost.Tap(alien);
        Do("wait 1");
        GameObject cube = EngineHost.LiveObjects().First(g => g.activeInHierarchy && g.GetComponent<GO_IceCube>() != null);
        while (cube.transform.position.y > 1.15f)   // from above the screen, in short drags, to 60% of its height
        {
            EngineHost.Drag(cube, 0, -25);
            Do("wait 2");
        }
        // Once the pile has settled the camera must have zoomed out. Dragging the cube far down
        // then lowers the pile, and the size returns to exactly 5.
        Do("wait 10");
        Assert.True(Camera.main.orthographicSize > 5f);
        EngineHost.Drag(cube, 0, -400);
        Do("wait 10");
        Assert.Equal(5f, Camera.main.orthographicSize);
    }

    [Fact]
    public void AllGoalsMetCountDownToMissionComplete()
    {
        Progress(1);
        Campaign(1);
        CollectUntilAlmostDone();
        Do("wait 1");
        // One second after AlmostDone shows, its countdown reads "5". The mission is not complete
        // until the later 9.5 s wait ends.
        Assert.Equal("5", TextOf("AlmostDone/Txt_Count"));
        Assert.False(Find("MissionComplete").activeInHierarchy);
        Do("wait 9.5");
        Assert.Equal("MISSION COMPLETE", TextOf("MissionComplete/Txt_Title"));
        Assert.False(Find("TimeIsUp").activeSelf);
        Assert.True(Find("FireworksCamera").transform.GetChild(0).GetComponent<ParticleSystem>().isPlaying);
    }

    [Fact]
    public void GoalLostDuringTheCountdownCancelsIt()
    {
        Progress(1);
        Campaign(1);
        GameObject last = CollectUntilAlmostDone();
        Do("wait 2");
        EngineHost.Drag(last, 2000, 0);   // flung off the screen: subtracted again
        Do("wait 2");
        Assert.False(Find("AlmostDone").activeSelf);
        Do("wait 12");
        Assert.False(Find("MissionComplete").activeInHierarchy);
    }

    [Fact]
    public void DebriefingTypesOutMultipliesAndSavesProgress()
    {
        Progress(2);
        Campaign(1, "Btn_Hardened");
        CollectUntilAlmostDone();
        Do("wait 10.5");
        // Score and alien count are read before the debriefing, so the doubled score can be
        // compared with them.
        int score = gameUI.Instance.GetScore(), aliens = gameUI.Instance.GetAmountGO();
        Assert.StartsWith("SCORE", TextOf("MissionComplete/Txt_Score"));
        // The time line stays empty until the first tap makes the debriefing type out its lines.
        Assert.Equal("", TextOf("MissionComplete/Txt_Time"));
        Do("tap MissionComplete");
        Assert.Equal("COLLECTED ALIENS\t\t" + aliens, TextOf("MissionComplete/Txt_Aliens"));
        Assert.StartsWith("ELAPSED TIME", TextOf("MissionComplete/Txt_Time"));
        Assert.True(Find("BonusFolder").activeInHierarchy);
        // Hardened shows an X2 multiplier. The saved "Score" equals score * 2 because Progress
        // saves no earlier score.
        Assert.Equal("X2", TextOf("Txt_Multiplier"));
        Do("call Animations.Multiplier", "wait 3");
        Assert.Equal("SCORE\t\t" + score * 2, TextOf("MissionComplete/Txt_Score"));
        Do("tap MissionComplete", "wait 5");
        Assert.Equal("SelectMission", Application.loadedLevelName);
        Assert.Equal(2, PlayerPrefs.GetInt("missionStatus11"));
        Assert.Equal(score * 2, PlayerPrefs.GetInt("Score"));
        Assert.Equal(aliens, PlayerPrefs.GetInt("Amount_GO"));
        Assert.True(PlayerPrefs.GetInt("pear") >= 10);
    }

    [Fact]
    public void WonDailyMissionGivesBonusesAndLocksDailyAcrossRestarts()
    {
        Progress(1);
        ToMenu();
        Do("tap Btn_Play", "wait 1", "tap Btn_Daily", "wait 5");
        Assert.Equal("DailyMission", Application.loadedLevelName);
        SkipDialogs();
        Do("wait 60");                     // collected carrots grow and burst: gather them all at once
        CollectUntilAlmostDone();
        Do("wait 10.5", "tap MissionComplete", "tap MissionComplete", "wait 1");
        // Taps SkipDialogs at most 20 times, until the daily level has been left.
        for (int i = 0; i < 20 && Application.loadedLevelName == "DailyMission"; i++) Do("tap SkipDialogs", "wait 1");
        Do("wait 5");
        Assert.Equal("GameMenu", Application.loadedLevelName);
        // A won daily gives {4, 1, 2}, where a loss keeps {1, 0, 0}.
        Assert.Equal(new[] { 4, 1, 2 }, PlayerData.Instance.GetBonuses());
        Do("tap Btn_Play", "wait 1.5");
        Assert.False(Find("ChooseModePnl/Btn_Daily").GetComponent<UnityEngine.UI.Button>().IsInteractable());
        TimeSpan left = TimeSpan.Parse(TextOf("Btn_Daily/Txt_Time"));
        Assert.True(left > new TimeSpan(23, 59, 0), left.ToString());
        Do("wait 2");
        // After the 2 s wait the countdown must be exactly 2 s lower.
        Assert.Equal(left - new TimeSpan(0, 0, 2), TimeSpan.Parse(TextOf("Btn_Daily/Txt_Time")));

        // Quits and restarts the engine, so the lock that follows must come from saved data.
        EngineHost.Quit();
        Scenes.Start();
        EngineHost.Step();
        EngineHost.Focus(true);
        ToMenu();
        Do("tap Btn_Play", "wait 1.5");
        Assert.False(Find("ChooseModePnl/Btn_Daily").GetComponent<UnityEngine.UI.Button>().IsInteractable());
        Assert.True(TimeSpan.Parse(TextOf("Btn_Daily/Txt_Time")) > new TimeSpan(23, 59, 0));
    }

    [Fact]
    public void PauseStopsTheMissionAndResumes()
    {
        Progress(1);
        Campaign(1);
        Do("wait 3", "tap Btn_Pause");
        Assert.True(Find("SettingsPnl").activeInHierarchy);
        Assert.True(Find("Btn_MissionRestart").activeInHierarchy && Find("Btn_MissionSelect").activeInHierarchy);
        int count = Aliens(true).Length;
        // Pausing makes every free alien kinematic, and no new ones spawn during the 5 s wait.
        Assert.True(Aliens(true).All(a => a.GetComponent<Rigidbody>().isKinematic));
        Do("wait 5");
        Assert.Equal(count, Aliens(true).Length);
        Do("tap SettingsPnl/Btn_Close", "wait 5");
        Assert.False(Find("SettingsPnl").activeInHierarchy);
        Assert.True(Aliens(true).Length > count);
        Assert.DoesNotContain(Aliens(true), a => a.GetComponent<Rigidbody>().isKinematic);
    }

    [Fact]
    public void ResetWipesProgressToAFirstRun()
    {
        Progress(5);
        PlayerPrefs.SetInt("Score", 900);
        PlayerPrefs.SetInt("asteroidsBonus", 7);
        ToMenu();
        // The reset must set galaxy, mission status and score back to 0 and the bonuses to {1, 0,
        // 0}. With galaxy 0, Play then shows the training question.
        Do("tap Btn_ResetMissions");
        Assert.Equal(0, PlayerData.Instance.GetOpenedGalaxy());
        Assert.Equal(0, PlayerData.Instance.GetMissionStatus(1, 0));
        Assert.Equal(0, PlayerData.Instance.GetScore());
        Assert.Equal(new[] { 1, 0, 0 }, PlayerData.Instance.GetBonuses());
        Do("tap Btn_Play", "wait 1");
        Assert.True(Find("AskForTrainingPnl").activeInHierarchy);
    }

    [Fact]
    public void AdsArePreparedInALevelAndShownOnReturn()
    {
        Progress(1);
        for (int i = 0; i < 2; i++)
        {
            // The first round enters a campaign mission and the second a Pyramid mission. Each
            // round leaves through pause and mission select, which loads GameMenu.
            if (i == 0) Campaign(1); else { Do("tap Btn_Play", "wait 1", "tap Btn_Pyramid", "wait 5"); }
            Do("tap Btn_Pause", "tap Btn_MissionSelect", "wait 5");
            Assert.Equal("GameMenu", Application.loadedLevelName);
        }
        // Passes only if no captured Output contains "SS_Ads".
        Assert.DoesNotContain("SS_Ads", Output);   // no failure on preparing or showing the interstitial
    }
}
