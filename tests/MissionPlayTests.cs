// Missions: played from the logo through the scripts' own code by taps, drags, contacts and waits.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Plays missions from the logo through the game's own scripts, using only taps, drags, contacts
/// and waits sent through EngineHost and GameTest's Do, Find and TextOf. MissionTest supplies the
/// shared steps: seeding PlayerPrefs and navigating to a planet, clicking through the opening
/// dialog, finding live objects, catching aliens, breaking asteroids until the freezer is ready,
/// and freezing an alien into a cube. MissionPlayTests chains these into whole flows: mission
/// start, collecting, freezing, bonuses, alien abilities and meteorites. Most waits are loops
/// capped at a number of rounds, after which the test's assertions report the state that was
/// reached.
/// </summary>
public abstract class MissionTest : GameTest
{
    // Galaxy 1 with the missions before m played, as an earlier session leaves the prefs; Play, Campaign, planet m.
    protected void ToMission(int m)
    {
        // Keys are "missionStatus1" plus the mission index, so m = 3 marks missionStatus10 to
        // missionStatus12 as played.
        PlayerPrefs.SetInt("openedGalaxy", 1);
        for (int i = 0; i < m; i++) PlayerPrefs.SetInt("missionStatus1" + i, 1);
        ToMenu();
        Do("tap Btn_Play", "wait 1", "tap Btn_Campaign", "wait 4");
        // Only for m of 0 does the campaign screen also need Galaxy1 tapped before a planet.
        if (m == 0) Do("tap Galaxy1", "wait 2");
        Do("tap Planet" + m, "wait 4");
    }

    // Taps through the opening dialog and hides the hint panel: the mission is under way.
    protected void PastDialogs()
    {
        // Up to 100 rounds of tapping both dialog panels and waiting a second, stopping once
        // showButtons turns true.
        for (int i = 0; i < 100 && !gameUI.Instance.showButtons; i++) Do("tap LeftDlgPnl", "tap RightDlgPnl", "wait 1");
        // The hint panel is tapped away only when it is showing.
        if (Find("Pnl_Hints").activeSelf) Do("tap Pnl_Hints");
        Do("wait 1");
    }

    protected static GameObject[] Live(Func<GameObject, bool> which)
    {
        // Keeps only objects active in the hierarchy, so pooled, deactivated objects are skipped.
        return EngineHost.LiveObjects().Where(o => o.activeInHierarchy && which(o)).ToArray();
    }
    protected static GameObject[] Aliens(string tag = null)
    {
        // An alien is any live object carrying GO_Script, optionally narrowed to one tag.
        return Live(o => o.GetComponent<GO_Script>() != null && (tag == null || o.tag == tag));
    }

    // Waits for a spawned far alien of that kind and taps it in.
    protected GameObject Catch(string tag = null)
    {
        GameObject a = null;
        // Polls for up to 120 one-second waits for the first matching alien whose GetIsFree
        // returns true.
        for (int i = 0; i < 120 && a == null; i++)
            if ((a = Aliens(tag).FirstOrDefault(o => o.GetComponent<GO_Script>().GetIsFree())) == null) Do("wait 1");
        EngineHost.Tap(a);
        return a;
    }

    // Catches an alien and freezes it into an ice cube, which it returns.
    protected GameObject FrozenCube(string tag)
    {
        GameObject alien = Catch(tag);
        FillFreezer();
        Do("tap Btn_Freezing");
        EngineHost.Tap(alien);
        // Takes the last live ice cube as the one just made.
        return Live(o => o.tag == "IceCube").Last();
    }

    protected static bool Playing(string fx)
    {
        // Spawned effects are matched by their "(Clone)" name; true if any such instance is
        // playing.
        return Live(o => o.name == fx + "(Clone)").Any(o => o.GetComponent<ParticleSystem>().isPlaying);
    }
    /// <summary>
    /// An asteroid on layer 0 counts as a front asteroid; returns null when none is live.
    /// </summary>
    protected static GameObject FrontAsteroid() { return Live(o => o.tag == "Asteroid" && o.layer == 0).FirstOrDefault(); }

    // Taps front asteroids to pieces until the freezer is ready.
    protected void FillFreezer()
    {
        // Up to 60 rounds; each breaks one front asteroid by tapping it until it deactivates, or
        // waits when none has arrived.
        for (int i = 0; i < 60 && !gameUI.Instance.btn_Freezing.interactable; i++)
        {
            GameObject a = FrontAsteroid();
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
        // Taps Planet0 directly and then Btn_Hardened, unlike the ToMission route.
        Do("tap Btn_Play", "wait 1", "tap Btn_Campaign", "wait 4", "tap Planet0", "tap Btn_Hardened");
        while (!gameUI.Instance.isGameStarted) EngineHost.Step();
        Assert.Equal(15, Live(o => o.tag == "Asteroid").Length);
        Assert.Equal("Planet0", gameUI.Instance.planetA.sprite.name);
        Assert.Equal("Planet1", gameUI.Instance.planetB.sprite.name);

        Do("wait 4");
        string line = Localization.Instance.dict_dialogs["1_0_0"], typed = TextOf("LeftDlgPnl/Txt");
        // Mid-typing, the text shown is a proper, non-empty start of the line; tapping the panel
        // completes it.
        Assert.True(typed.Length > 0 && typed.Length < line.Length && line.StartsWith(typed), typed);
        Do("tap LeftDlgPnl");
        Assert.Equal(line, TextOf("LeftDlgPnl/Txt"));
        // Taps for up to 60 rounds until the pilot first speaks on the right.
        for (int i = 0; i < 60 && TextOf("RightDlgPnl/Txt") == ""; i++) Do("tap LeftDlgPnl", "wait 0.5");
        Assert.Equal("Pilot_ooo", Find("RightDlgPnl/Image").GetComponent<Image>().sprite.name);

        for (int i = 0; i < 100 && !gameUI.Instance.showButtons; i++) Do("tap LeftDlgPnl", "tap RightDlgPnl", "wait 1");
        Do("wait 1");
        Assert.Equal("0/26", TextOf("Goal0/Txt"));
        Assert.Contains("GameButtons/Btn_Pause", Do("show")); // the game buttons have faded in
        Assert.Equal("vaza", Find("Goal0/Color").GetComponent<Image>().sprite.name);
        Assert.Equal(Localization.Instance.dict_hints["1_0"], TextOf("Pnl_Hints/MainText/Text"));
        int before = Aliens().Length;
        Do("wait 5");
        // No aliens spawn while the hint panel is open.
        Assert.Equal(before, Aliens().Length); // the hint panel holds the game
        Do("tap Pnl_Hints", "wait 24");
        Assert.True(Aliens().Length > before + 5);
        // 24 s of a 200 s × 1.2 = 240 s route gives 0.1.
        Assert.InRange(gameUI.Instance.route.value, 0.09f, 0.11f); // 24 s of a route of 200 s x 1.2
        Assert.DoesNotContain("Exception", Output);
    }

    [Fact]
    public void CollectAliens()
    {
        ToMission(0);
        PastDialogs();
        GameObject vaza = Catch("vaza");
        // Catching plays the alien's voice and floats a "+15" text.
        Assert.Contains(MyObjects.VoicesFolder.Cast<Transform>(), v => v.name.StartsWith("vaza_normal"));
        Assert.Contains(Live(o => o.GetComponent<TextMesh>() != null), t => t.GetComponent<TextMesh>().text == "+15");
        Do("wait 1");
        Assert.Equal("15", TextOf("Txt_Score"));
        Assert.Equal("1/14", TextOf("Goal0/Txt"));

        vaza.transform.position = new Vector3(-5f, 0f, 0f); // pushed off the screen's left edge
        Do("wait 1");
        // Losing a caught alien takes its points and its goal count back.
        Assert.Equal("0", TextOf("Txt_Score"));
        Assert.Equal("0/14", TextOf("Goal0/Txt"));
        Assert.DoesNotContain("Exception", Output);
    }

    [Fact]
    public void AsteroidsAndFreezer()
    {
        ToMission(0);
        PastDialogs();
        GameObject rock = null;
        // Waits up to 30 seconds for a front asteroid.
        for (int i = 0; i < 30 && (rock = FrontAsteroid()) == null; i++) Do("wait 1");
        EngineHost.Tap(rock);
        // One tap leaves the asteroid whole and only sparkles; repeated taps explode it.
        Assert.True(rock.activeSelf && Playing("dotSparkles"));
        while (rock.activeSelf) EngineHost.Tap(rock);
        Assert.True(Playing("asteroidExplosion") && Playing("snowflakeFX"));
        Do("wait 1");
        // One broken asteroid fills the freezer only part way.
        Assert.InRange(gameUI.Instance.btnFreezeImage.fillAmount, 0.1f, 0.89f);
        Assert.False(gameUI.Instance.btn_Freezing.interactable);

        FillFreezer();
        Assert.Equal(1f, gameUI.Instance.btnFreezeImage.fillAmount);
        Assert.Contains("tapped Btn_Freezing", Do("tap Btn_Freezing"));
        Assert.DoesNotContain("Exception", Output);
    }

    [Fact]
    public void Freeze()
    {
        ToMission(0);
        PastDialogs();
        GameObject vaza = Catch("vaza"), elefant = Catch("elefant"), other = Catch("vaza");
        EngineHost.Collide(vaza, elefant);
        FillFreezer();
        Do("wait 2", "tap Btn_Freezing");
        EngineHost.Tap(vaza);
        Do("wait 2");
        // Unity objects compare equal to null once destroyed: the frozen pair is gone, while the
        // third alien remains.
        Assert.True(vaza == null && elefant == null && other != null);
        GameObject cube = Live(o => o.tag == "IceCube").Single();
        // 15 + 25 + 15 for the three catches, plus 10 + 5 × 2 = 20 for freezing two aliens.
        Assert.Equal(15 + 25 + 15 + 20, int.Parse(TextOf("Txt_Score"))); // three aliens, then 10 + 5 per frozen alien
        Assert.Equal("2/14", TextOf("Goal0/Txt"));
        Assert.Equal(1, gameUI.Instance.GetAmountIceCubes());

        cube.transform.position = new Vector3(6f, 0f, 0f); // slid off the screen's right edge
        Do("wait 2");
        Assert.False(cube.activeSelf);
        // The cube's 15 + 25 is lost; the third alien's 15 and the freezing 20 remain.
        Assert.Equal(15 + 20, int.Parse(TextOf("Txt_Score")));
        Assert.Equal("1/14", TextOf("Goal0/Txt"));
        Assert.Equal(1, gameUI.Instance.GetAmountGO());
        Assert.DoesNotContain("Exception", Output);
    }

    [Fact]
    public void Bonuses()
    {
        PlayerPrefs.SetInt("shrinkerBonus", 1);
        PlayerPrefs.SetInt("slowdownBonus", 2);
        ToMission(0);
        PastDialogs();
        GameObject vaza = Catch("vaza"), elefant = Catch("elefant");
        // Rocks within 6 units of the origin count as on screen.
        Func<Collider[]> onScreenRocks = () => Physics.OverlapSphere(Vector3.zero, 6f).Where(c => c.tag == "Asteroid").ToArray();
        Assert.NotEmpty(onScreenRocks());
        Do("tap Btn_Asteroids");
        // The asteroid bonus clears every on-screen rock, readies the freezer and spends its last
        // charge.
        Assert.Empty(onScreenRocks());
        Assert.True(gameUI.Instance.btn_Freezing.interactable);
        Assert.Equal(0, PlayerPrefs.GetInt("asteroidsBonus"));
        Assert.Contains("does not answer", Do("tap Btn_Asteroids")); // none left: disabled
        Assert.Equal("", TextOf("Btn_Asteroids/Txt"));

        Do("tap Btn_Freezing");
        EngineHost.Tap(vaza);
        GameObject cube = Live(o => o.tag == "IceCube").Single();
        cube.transform.position = new Vector3(-0.3f, 0.6f, 0f); // both have come down onto the ship's deck
        elefant.transform.position = new Vector3(0.4f, 0.6f, 0f);
        Vector3 cubeScale = cube.transform.localScale, elefantScale = elefant.transform.localScale;
        Do("tap Btn_Shrinker", "drag shrinkTarget(Clone) 10 10"); // released over the ship, whose deck it skips
        // Both objects are halved.
        Assert.Equal(cubeScale / 2f, cube.transform.localScale);
        Assert.Equal(elefantScale / 2f, elefant.transform.localScale);
        // The shrink target is gone once used.
        Assert.Empty(Live(o => o.GetComponent<Target>() != null));
        Assert.Equal(0, PlayerPrefs.GetInt("shrinkerBonus"));

        Do("tap Btn_Slowdown");
        Assert.Equal(0.3f, Time.timeScale);
        Assert.True(Find("SlowdownTimer").GetComponent<Image>().enabled && Find("tiktak").GetComponent<AudioSource>().isPlaying);
        // Two slowdowns become one.
        Assert.Equal(1, PlayerPrefs.GetInt("slowdownBonus"));
        // Slowdown lasts more than 20 and at most 25 seconds of waiting.
        Do("wait 20");
        Assert.Equal(0.3f, Time.timeScale);
        Do("wait 5");
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal("1", TextOf("Btn_Slowdown/Txt"));
        // With one left, the slowdown button still answers.
        Assert.Contains("tapped", Do("tap Btn_Slowdown"));
        Assert.DoesNotContain("Exception", Output);
    }

    [Fact]
    public void AlienAbilities()
    {
        ToMission(9);
        PastDialogs();
        GameObject hedgehog = Catch("hedgehog"), bowling = Catch("bowling");
        EngineHost.Collide(hedgehog, bowling);
        Vector3 v = Body(bowling).velocity, away = bowling.transform.position - hedgehog.transform.position;
        // A positive dot product of velocity and offset means the bowling alien moves away from
        // the hedgehog.
        Assert.True(v.x * away.x + v.y * away.y + v.z * away.z > 0, "punched away");

        GameObject vaza = Catch("vaza"), vaza2 = Catch("vaza");
        EngineHost.Collide(vaza, vaza2);
        // Two vazas that touch are joined by a spring joint.
        Assert.Same(Body(vaza2), vaza.GetComponent<SpringJoint>().connectedBody);

        GameObject pillow = Catch("pillow"), elefant = Catch("elefant");
        EngineHost.Collide(pillow, elefant);
        EngineHost.Drag(elefant, 0, 300);
        EngineHost.Drag(pillow, 0, 300);
        // After equal drags, only the pillow moves.
        Assert.True(Body(elefant).velocity == Vector3.zero && Body(pillow).velocity != Vector3.zero, "the stone alien cannot be dragged");

        GameObject pear = Catch("pear");
        Vector3 at = pear.transform.position;
        // Within 17 seconds the pear has moved and the teleport effect plays.
        Do("wait 17");
        Assert.True(pear.transform.position != at && Playing("teleportFX"));

        GameObject carrot = Catch("carrot");
        float height = carrot.transform.localScale.y;
        Do("wait 2.1");
        // In 2.1 seconds the carrot has grown 10 percent in height.
        Assert.Equal(height * 1.1f, carrot.transform.localScale.y, 3);
        // Waits up to 40 seconds for the grown carrot to be destroyed.
        for (int i = 0; i < 80 && carrot != null; i++) Do("wait 0.5");
        Assert.True(carrot == null && Playing("carrotExplosionFX"));

        // The amka's spit, tagged "Plevok", grows whatever it hits.
        Catch("amka");
        float width = vaza2.transform.localScale.x;
        for (int hits = 0; vaza2 != null; hits++)
        {
            Assert.True(hits < 6, "bursts when too big");
            GameObject spit = null;
            // Up to ten seconds for each spit to appear.
            for (int i = 0; i < 40 && (spit = Live(o => o.tag == "Plevok").FirstOrDefault()) == null; i++) Do("wait 0.25");
            EngineHost.Collide(spit, vaza2);
            // The first hit widens vaza2 by a quarter; it must burst within six hits.
            if (hits == 0) Assert.Equal(width * 1.25f, vaza2.transform.localScale.x, 3);
        }
        Assert.DoesNotContain("Exception", Output);
    }

    static Rigidbody Body(GameObject go) { return go.GetComponent<Rigidbody>(); }

    [Fact]
    public void Meteorite()
    {
        ToMission(3);
        PastDialogs();
        // The near cube is placed on the ship, the far one away from it.
        GameObject near = FrozenCube("vaza"), far = FrozenCube("pear");
        near.transform.position = new Vector3(0f, -3f, 0f); // on the ship
        far.transform.position = new Vector3(-2f, 3f, 0f);
        Do("wait 2");
        int score = int.Parse(TextOf("Txt_Score"));
        ParticleSystem light = Find("SpaceShip/Light1").GetComponent<ParticleSystem>();
        Color lightColor = light.startColor;
        while (gameUI.Instance.route.value < 0.5f) Do("wait 1");
        GameObject meteorite = gameUI.Instance.curMeteorit;
        Assert.Equal(Color.red, light.startColor);
        Assert.True(meteorite != null && Find("meteoritAlarm").GetComponent<AudioSource>().isPlaying);
        Vector3 start = meteorite.transform.position;
        Do("wait 4");
        Assert.True(meteorite.transform.position.y < start.y, "the meteorite flies at the ship");

        meteorite.transform.position = near.transform.position + new Vector3(0.3f, 0.5f, 0f); // where it reaches the cube
        EngineHost.Collide(meteorite, near);
        // Hitting a cube destroys that cube and the meteorite, leaving the far cube.
        Assert.True(!near.activeSelf && far.activeSelf && meteorite == null);
        Assert.Equal(2f, Camera.main.GetComponent<CameraShake>().shake, 1);
        Do("wait 1");
        // The destroyed cube's 15 points are taken off, and the light is back to its earlier
        // color.
        Assert.Equal(score - 15, int.Parse(TextOf("Txt_Score")));
        Assert.Equal(lightColor, light.startColor);

        // A meteorite that comes while another one's alarm still sounds replaces that alarm.
        gameUI.Instance.Meteorit();
        Do("wait 0.5");
        gameUI.Instance.Meteorit();
        Do("wait 0.5");
        // Only one alarm object is left.
        Assert.Single(Live(o => o.name == "meteoritAlarm"));
        Assert.DoesNotContain("Exception", Output);
    }
}
