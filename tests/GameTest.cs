// Shared start for the tests: a fresh engine, a temporary PlayerPrefs file, a seeded Random, the game loaded
// at SingletonStart, and the host's own commands to play it.
using System;
using System.IO;
using Billing;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest : IDisposable
{
    readonly string prefsFile = Path.GetTempFileName();
    readonly StringWriter output = new StringWriter();
    readonly TextWriter console = Console.Out;

    protected GameTest()
    {
        File.Delete(prefsFile);
        Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", prefsFile);
        Environment.SetEnvironmentVariable("UNITY_SEED", "7");
        BillingStore.Answer = null;
        SS_OpenIAB.ScoreDoubler_Purchased = 1;
        Console.SetOut(output);
        Scenes.Start();
        EngineHost.Step();
        EngineHost.Focus(true);
    }

    public void Dispose()
    {
        Console.SetOut(console);
        BillingStore.Answer = null;
        Environment.SetEnvironmentVariable("LANG", null);
        File.Delete(prefsFile);
    }

    // What the game and the host printed so far.
    protected string Output { get { return output.ToString(); } }

    protected string Do(params string[] commands)
    {
        string said = "";
        foreach (string c in commands) said += Commands.Run(c) + "\n";
        return said;
    }

    // Taps the logo and waits for the main menu.
    protected void ToMenu() { Do("wait 1", "tap Btn_Tap", "wait 3"); }

    protected static GameObject Find(string name) { return Commands.Find(name); }
    protected static string TextOf(string name) { return Find(name).GetComponent<Text>().text; }
}
