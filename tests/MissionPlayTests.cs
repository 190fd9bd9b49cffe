// Jobs 11-17 (JOBS.md, Missions): played from the logo through the scripts' own code by taps, drags, contacts and waits.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public abstract class MissionTest : GameTest
{
    // The doubler is a static of the game: a fresh process starts without it.
    protected MissionTest() { SS_OpenIAB.ScoreDoubler_Purchased = 1; }

    // Galaxy 1 with the missions before m played, as an earlier session leaves the prefs; Play, Campaign, planet m.
    protected void ToMission(int m)
    {
        PlayerPrefs.SetInt("openedGalaxy", 1);
        for (int i = 0; i < m; i++) PlayerPrefs.SetInt("missionStatus1" + i, 1);
        ToMenu();
        Do("tap Btn_Play", "wait 1", "tap Btn_Campaign", "wait 4");
        if (m == 0) Do("tap Galaxy1", "wait 2");
        Do("tap Planet" + m, "wait 4");
    }

    // Taps through the opening dialog and hides the hint panel: the mission is under way.
    protected void PastDialogs()
    {
        for (int i = 0; i < 100 && !gameUI.Instance.showButtons; i++) Do("tap LeftDlgPnl", "tap RightDlgPnl", "wait 1");
        if (Find("Pnl_Hints").activeSelf) Do("tap Pnl_Hints");
        Do("wait 1");
    }

    protected static GameObject[] Live(Func<GameObject, bool> which)
    {
        return EngineHost.LiveObjects().Where(o => o.activeInHierarchy && which(o)).ToArray();
    }
    protected static GameObject[] Aliens(string tag = null)
    {
        return Live(o => o.GetComponent<GO_Script>() != null && (tag == null || o.tag == tag));
    }

    // Waits for a spawned far alien of that kind and taps it in.
    protected GameObject Catch(string tag = null)
    {
        GameObject a = null;
        for (int i = 0; i < 120 && a == null; i++)
            if ((a = Aliens(tag).FirstOrDefault(o => o.GetComponent<GO_Script>().GetIsFree())) == null) Do("wait 1");
        EngineHost.Tap(a);
        return a;
    }

    // Taps front asteroids to pieces until the freezer is ready.
    protected void FillFreezer()
    {
        for (int i = 0; i < 60 && !gameUI.Instance.btn_Freezing.interactable; i++)
        {
            GameObject a = Live(o => o.tag == "Asteroid" && o.layer == 0).FirstOrDefault();
            if (a == null) { Do("wait 1"); continue; }
            while (a.activeSelf) EngineHost.Tap(a);
            Do("wait 1");
        }
    }
}

public class MissionPlayTests : MissionTest
{
    [Fact]
    public void MissionStart()
    {
        PlayerPrefs.SetInt("openedGalaxy", 1);
        PlayerPrefs.SetInt("missionStatus10", 1);
        ToMenu();
        Do("tap Btn_Play", "wait 1", "tap Btn_Campaign", "wait 4", "tap Planet0", "tap Btn_Hardened");
        while (!gameUI.Instance.isGameStarted) EngineHost.Step();
        Assert.Equal(15, Live(o => o.tag == "Asteroid").Length);
        Assert.Equal("Planet0", gameUI.Instance.planetA.sprite.name);
        Assert.Equal("Planet1", gameUI.Instance.planetB.sprite.name);

        Do("wait 4");
        string line = Localization.Instance.dict_dialogs["1_0_0"], typed = TextOf("LeftDlgPnl/Txt");
        Assert.True(typed.Length > 0 && typed.Length < line.Length && line.StartsWith(typed), typed);
        Do("tap LeftDlgPnl");
        Assert.Equal(line, TextOf("LeftDlgPnl/Txt"));
        for (int i = 0; i < 60 && TextOf("RightDlgPnl/Txt") == ""; i++) Do("tap LeftDlgPnl", "wait 0.5");
        Assert.Equal("Pilot_ooo", Find("RightDlgPnl/Image").GetComponent<Image>().sprite.name);

        for (int i = 0; i < 100 && !gameUI.Instance.showButtons; i++) Do("tap LeftDlgPnl", "tap RightDlgPnl", "wait 1");
        Do("wait 1");
        Assert.Equal("0/26", TextOf("Goal0/Txt"));
        Assert.Equal("vaza", Find("Goal0/Color").GetComponent<Image>().sprite.name);
        Assert.Equal(Localization.Instance.dict_hints["1_0"], TextOf("Pnl_Hints/MainText/Text"));
        int before = Aliens().Length;
        Do("wait 5");
        Assert.Equal(before, Aliens().Length); // the hint panel holds the game
        Do("tap Pnl_Hints", "wait 24");
        Assert.True(Aliens().Length > before + 5);
        Assert.InRange(gameUI.Instance.route.value, 0.09f, 0.11f); // 24 s of a route of 200 s x 1.2
        Assert.DoesNotContain("Exception", Output);
    }
}
