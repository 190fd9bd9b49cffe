// The rules that playing a mission rests on, per class, each in a mission reached as a player reaches it.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Checks single rules of mission play by calling gameUI and alien-script members directly inside a
/// mission reached through the menu, then reading back texts, fills, colors, counts and saved
/// prefs. Each test first runs ToMission and PastDialogs, so the UI is in its playing state before
/// a rule is poked. The freezing tests build grown, joined aliens and reused ice cubes through the
/// base class's Catch and FrozenCube helpers. State is shared through the gameUI.Instance
/// singleton, PlayerPrefs and the static ScoreDoubler_Purchased flag, which each test sets itself.
/// </summary>
public class GameUIRuleTests : MissionTest
{
    /// <summary>
    /// Reads gameUI.Instance on every access, so it always reaches the instance of the mission
    /// loaded by ToMission, not one fetched earlier.
    /// </summary>
    gameUI ui { get { return gameUI.Instance; } }

    /// <summary>
    /// Rows read doubler, points, aliens, tag, then the expected score text, alien count, cube
    /// count and goal text; in the second row a doubler of 2 turns 15 points into "30" while the
    /// goal still counts one alien, 1/14.
    /// </summary>
    [Theory]
    [InlineData(1, 15, 1, "vaza", "15", 1, 0, "1/14")]
    [InlineData(2, 15, 1, "vaza", "30", 1, 0, "1/14")]     // the doubler doubles points, not aliens
    [InlineData(1, 20, 0, "IceCube", "20", 0, 1, "0/14")]  // a freezing bonus counts a cube, no alien
    [InlineData(1, 3, 0, "", "3", 0, 0, "0/14")]           // a carrot's growth: points only
    public void ChangeScore(int doubler, int points, int aliens, string tag, string shown, int amountGO, int cubes, string goal)
    {
        ToMission(0);
        PastDialogs();
        // Set after the mission loads and before ChangeScore, so the doubler applies to this call.
        SS_OpenIAB.ScoreDoubler_Purchased = doubler;
        ui.ChangeScore(points, aliens, tag);
        // Waits a second of game time before reading the score text.
        Do("wait 1");
        Assert.Equal(shown, TextOf("Txt_Score"));
        Assert.Equal(amountGO, ui.GetAmountGO());
        Assert.Equal(cubes, ui.GetAmountIceCubes());
        Assert.Equal(goal, TextOf("Goal0/Txt"));
    }

    [Fact]
    public void CheckGoalFollowsScoreGoalBothWays()
    {
        ToMission(6); // a goal of points
        PastDialogs();
        Image fill = Find("Goal0/Color").GetComponent<Image>();
        Text txt = Find("Goal0/Txt").GetComponent<Text>();
        // Reads the goal by skipping the first two characters of the starting text, so "0/40"
        // gives 40.
        int goal = int.Parse(txt.text.Substring(2));
        // Half the goal gives "20/40" and a fill of 0.5; the second half reaches the goal and
        // turns the text green, and taking 100 back drops it below the goal and turns it grey
        // again.
        ui.ChangeScore(goal / 2, 0, "");
        Assert.Equal(goal / 2 + "/" + goal, txt.text);
        Assert.Equal(0.5f, fill.fillAmount);
        ui.ChangeScore(goal / 2, 0, "");
        Assert.Equal(new Color(0.629f, 0.887f, 0.594f), txt.color);
        ui.ChangeScore(-100, 0, "");
        Assert.Equal(goal - 100 + "/" + goal, txt.text);
        Assert.Equal(new Color(0.789f, 0.789f, 0.789f), txt.color);
    }

    /// <summary>
    /// Fill is health / (10 × difficulty × 1.5 − 5): difficulty 2 gives 10 × 2 × 1.5 − 5 = 25, and
    /// 5 / 25 = 0.2; galaxy 0 multiplies the result, so 0.3 × 1.7 = 0.51.
    /// </summary>
    [Theory]
    [InlineData(1, 1, 3, 0.3f)]   // 3 / (10 x 1 x 1.5 - 5)
    [InlineData(2, 1, 5, 0.2f)]   // 5 / 25
    [InlineData(3, 1, 8, 0.2f)]   // 8 / 40
    [InlineData(1, 0, 3, 0.51f)]  // training: x 1.7
    public void AddFreezeElementFillsByDifficulty(int difficulty, int galaxy, int health, float fill)
    {
        ToMission(0);
        PastDialogs();
        ui.curDifficulty = difficulty;
        ui.galaxyNumber = galaxy;
        ui.AddFreezeElement(health);
        Do("wait 2");
        // Compared within 0.025.
        Assert.Equal(fill, ui.btnFreezeImage.fillAmount, 1.5f / 60f);
    }

    [Fact]
    public void AddFreezeElementIgnoredWhileAiming()
    {
        ToMission(0);
        PastDialogs();
        GameObject alien = Catch();
        // The asteroid bonus readies the freezer, so the freezing tap starts aiming at once.
        Do("tap Btn_Asteroids", "tap Btn_Freezing");
        ui.AddFreezeElement(5); // an asteroid broken while aiming the freezer
        // Tapping the alien uses the aimed freeze; the fill then stays 0, showing the 5 added
        // during aiming was dropped.
        EngineHost.Tap(alien);
        Do("wait 2");
        Assert.Equal(0f, ui.btnFreezeImage.fillAmount);
    }

    [Fact]
    public void ChangeBonusesAmountShowsAndSavesEachBonus()
    {
        ToMission(0);
        PastDialogs();
        // Only a positive count makes a button interactable and shows its number; 0 and −1 both
        // show empty text, yet the array is saved exactly as given, −1 included.
        ui.ChangeBonusesAmount(new[] { 0, 3, -1 });
        Assert.Equal(new[] { false, true, false }, ui.Bonuses.Select(b => b.interactable));
        Assert.Equal(new[] { "", "3", "" }, ui.Bonuses.Select(b => b.transform.GetChild(0).GetComponent<Text>().text));
        Assert.Equal(new[] { 0, 3, -1 }, PlayerData.Instance.GetBonuses());
    }

    [Fact]
    public void ChangeBonusesAmountLeavesRunningSlowdownTappable()
    {
        // One saved slowdown, so starting it leaves none.
        PlayerPrefs.SetInt("slowdownBonus", 1);
        ToMission(0);
        PastDialogs();
        Do("tap Btn_Slowdown", "tap Btn_Asteroids"); // the last slowdown runs; the asteroid bonus updates all three
        Assert.Contains("tapped", Do("tap Btn_Slowdown")); // a second tap ends it early
        Do("wait 3");
        // Three seconds after the early end, time runs at normal speed again.
        Assert.Equal(1f, Time.timeScale);
        // With the last slowdown spent and ended, its button is disabled.
        Assert.False(ui.Bonuses[2].interactable);
    }

    [Fact]
    public void DialogQueueFollowsItsMarkers()
    {
        ToMission(0);
        PastDialogs();
        // "-next-" moves speech to the other panel, "-pilot-" and "-commander-" pick whose
        // portrait is set, and "_yap" or "_laugh" picks its expression, as the sprite names
        // asserted below show.
        ui.SetDialogs(new Queue<string>(new[] { "Hi.", "-next-", "-pilot-", "_yap", "-commander-", "_laugh", "Yo!" }));
        ui.ShowDialogs();
        // Polls for up to ten seconds, in half-second waits, until the last line appears on the
        // right.
        for (int i = 0; i < 20 && TextOf("RightDlgPnl/Txt") != "Yo!"; i++) Do("wait 0.5");
        Assert.Equal("Hi.", TextOf("LeftDlgPnl/Txt"));
        Assert.Equal("Pilot_yap", Find("RightDlgPnl/Image").GetComponent<Image>().sprite.name);
        Assert.Equal("Commander_laugh", Find("LeftDlgPnl/Image").GetComponent<Image>().sprite.name);
        // Five seconds later the queue has run out: text cleared, the pilot's portrait back to
        // normal, and no dialog or pause left.
        Do("wait 5");
        Assert.Equal("", TextOf("RightDlgPnl/Txt"));
        Assert.Equal("Pilot_normal", Find("RightDlgPnl/Image").GetComponent<Image>().sprite.name);
        Assert.False(ui.IsDialog());
        Assert.False(Settings_Game.Instance.AnyPause());
    }
}

public class GOScriptFreezingRuleTests : MissionTest
{
    /// <summary>
    /// The rows imply a volume of 3 per unit of scale per alien: one alien of size 1 gives v = 3,
    /// and −0.0021 × 9 + 0.111 × 3 + 0.2441 = 0.5582; above 27 the size is 1.69 times a factor that
    /// depends on the alien count.
    /// </summary>
    [Theory]
    [InlineData(1, 1f, 0.5582f)]   // volume 3: -0.0021 v^2 + 0.111 v + 0.2441
    [InlineData(2, 1f, 0.8345f)]   // volume 6
    [InlineData(1, 10f, 2.366f)]   // volume 30 > 27: 1.69 x 1.4 for one alien
    [InlineData(3, 4f, 1.4649f)]   // volume 36, three aliens: 1.69 x (1.2667 - 0.1333 x 3)
    [InlineData(5, 2f, 1.014f)]    // volume 30, more than four aliens: 1.69 x 0.6
    public void IceCubeSizeFromVolumeAndCount(int count, float size, float cubeSize)
    {
        ToMission(0);
        PastDialogs();
        GameObject[] aliens = Enumerable.Range(0, count).Select(i => Catch()).ToArray();
        foreach (GameObject a in aliens)
        {
            a.transform.localScale = Vector3.one * size; // as grown
            // Each further alien is collided with the first, so freezing the first takes in the
            // whole group.
            if (a != aliens[0]) EngineHost.Collide(aliens[0], a);
        }
        Do("tap Btn_Asteroids", "tap Btn_Freezing");
        EngineHost.Tap(aliens[0]);
        // Compared within 0.001.
        Assert.Equal(cubeSize, Live(o => o.tag == "IceCube").Single().transform.localScale.x, 0.001f);
    }

    [Fact]
    public void ReusedIceCubeHoldsOnlyItsNewContents()
    {
        ToMission(0);
        PastDialogs();
        GameObject first = FrozenCube("elefant");
        first.transform.position = new Vector3(6f, 0f, 0f); // gone off the screen, back into the pool
        Do("wait 1");
        GameObject second = FrozenCube("vaza");
        // The pooled cube comes back as the same object, and its 15 points and single alien show
        // the elefant's earlier contents were cleared.
        Assert.Same(first, second);
        Assert.Equal(15, second.GetComponent<GO_IceCube>().GO_Score);
        Assert.Equal(1, second.GetComponent<GO_IceCube>().GO_Amount);
    }
}
