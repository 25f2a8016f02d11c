// Stands in for Unity's player: starts the boot scene and runs its frames (a level loading as a device's does, over 2.5 s), driven by typed commands (frames N, click NAME, labels, level, quit); without commands it runs until stopped.
using System;
using System.Threading;
using UnityEngine;

public static class Program
{
    public static void Main(string[] args)
    {
        EngineLoop.Settings["levelLoadSeconds"] = "2.5";
        SceneBuilder.Boot();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            string[] parts = line.Trim().Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
            if (parts.Length == 0) continue;
            string arg = parts.Length > 1 ? parts[1].Trim() : "";
            switch (parts[0])
            {
                case "frames":
                    int n;
                    if (int.TryParse(arg, out n)) EngineLoop.Frames(n);
                    else Console.WriteLine("frames needs a number");
                    break;
                case "click":
                    if (!SceneBuilder.Click(arg)) Console.WriteLine("no active object named " + arg);
                    break;
                case "labels":
                    foreach (string label in SceneBuilder.Labels()) Console.WriteLine(label);
                    break;
                case "level":
                    Console.WriteLine(Application.loadedLevelName);
                    break;
                case "quit":
                    SceneBuilder.Quit();
                    return;
                default:
                    Console.WriteLine("commands: frames N, click NAME, labels, level, quit");
                    break;
            }
        }
        while (true)
        {
            EngineLoop.Frame();
            Thread.Sleep((int)(EngineLoop.Step * 1000f));
        }
    }
}
