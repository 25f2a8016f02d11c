// Stands in for Unity's player: starts the boot scene and runs its frames (a level loading as a device's does, over 2.5 s), driven by typed commands (frames N, click NAME [N], press/release BUTTON, type NAME TEXT, slide NAME VALUE, labels, sprites, level, quit); without commands it runs until stopped.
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
        // While this loop reads commands, no frame runs between them unless a command asks for
        // one, unlike Unity's player, which steps frames without pause.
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
                    string[] words = arg.Split(' ');
                    int nth;
                    if (words.Length > 1 && int.TryParse(words[words.Length - 1], out nth)) arg = arg.Substring(0, arg.LastIndexOf(' '));
                    else nth = 1;
                    if (!SceneBuilder.Click(arg, nth)) Console.WriteLine("no active object named " + arg + (nth > 1 ? " #" + nth : ""));
                    break;
                case "press":
                case "release":
                    Input.SetButton(arg, parts[0] == "press");
                    break;
                case "type":
                    string[] field = arg.Split(new[] { ' ' }, 2);
                    if (!SceneBuilder.TypeText(field[0], field.Length > 1 ? field[1] : "")) Console.WriteLine("no active input named " + field[0]);
                    break;
                case "slide":
                    string[] slide = arg.Split(' ');
                    float v;
                    if (slide.Length != 2 || !float.TryParse(slide[1], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out v)) Console.WriteLine("slide needs a name and a value from 0 to 1");
                    else if (!SceneBuilder.Slide(slide[0], v)) Console.WriteLine("no active slider named " + slide[0]);
                    break;
                case "labels":
                    foreach (string label in SceneBuilder.Labels()) Console.WriteLine(label);
                    break;
                case "sprites":
                    foreach (string sprite in SceneBuilder.Sprites()) Console.WriteLine(sprite);
                    break;
                case "level":
                    Console.WriteLine(Application.loadedLevelName);
                    break;
                case "quit":
                    SceneBuilder.Quit();
                    return;
                default:
                    Console.WriteLine("commands: frames N, click NAME [N], press BUTTON, release BUTTON, type NAME TEXT, slide NAME VALUE, labels, sprites, level, quit");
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
