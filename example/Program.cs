// The start: does the engine's part and no more. It builds the scenes (Scenes.cs), loads scene 0, then
// reads one command a line from standard input and runs at least one frame after each.
using System;
using System.IO;
using UnityEngine;

public static class Program
{
    public static int Main(string[] args)
    {
        string saveFolder = args.Length > 0 ? args[0] : Environment.GetEnvironmentVariable("GAME_SAVE_DIR");
        if (!string.IsNullOrEmpty(saveFolder))
        {
            Application.persistentDataPath = Path.GetFullPath(saveFolder);
        }
        Console.WriteLine("Save folder: " + Application.persistentDataPath);

        var commands = new Commands(Console.Out);
        commands.Start();
        string line;
        while (!Application.hasQuit && (line = Console.ReadLine()) != null)
        {
            commands.Execute(line);
        }
        Application.Quit();
        return 0;
    }
}
