// The host program: starts the game at SingletonStart and plays it by commands read from standard input.
using System;
using UnityEngine;

public static class Program
{
    public static void Main()
    {
        Scenes.Start();
        EngineHost.Step();
        EngineHost.Focus(true);
        string line;
        while (!EngineHost.QuitRequested && (line = Console.ReadLine()) != null)
        {
            string output = Commands.Run(line);
            if (output.Length > 0) Console.WriteLine(output);
        }
        if (!EngineHost.QuitRequested) Application.Quit();
    }
}
