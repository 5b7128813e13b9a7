// The start: registers the scenes, loads scene 0 and runs the frame loop, one typed command a line
// (see README). After each command one frame runs.
using System;
using System.Globalization;
using UnityEngine;

public static class Program
{
    /// <summary>
    /// Runs commands from standard input until Engine.QuitRequested is set or input ends; Start has
    /// already loaded the first scene and run one frame.
    /// </summary>
    public static void Main()
    {
        Start();
        string line;
        while (!Engine.QuitRequested && (line = Console.ReadLine()) != null) Run(line);
    }

    public static void Start()
    {
        Screen.width = 1080;
        Screen.height = 1920;
        Scenes.Register();
        Engine.LoadFirstScene();
        // One frame runs before the first command is read, as one runs after every handled
        // command.
        Engine.Step();
    }

    /// <summary>Within the camera's view, whose top RowManager.height reads the same way.</summary>
    static bool OnScreen(GameObject tile)
    {
        // The tile's height must lie strictly between the world heights of the screen's top and
        // bottom edges, so a tile exactly on an edge counts as off screen.
        float y = tile.transform.position.y;
        return y < Camera.main.ScreenToWorldPoint(new Vector2(0, Screen.height)).y && y > Camera.main.ScreenToWorldPoint(Vector2.zero).y;
    }

    public static void Run(string line)
    {
        line = line.Trim();
        // Splits at the first space: "wait 0.5" gives verb "wait" and argument "0.5", while "look"
        // gives an empty argument.
        int space = line.IndexOf(' ');
        string verb = space < 0 ? line : line.Substring(0, space);
        string argument = space < 0 ? "" : line.Substring(space + 1).Trim();
        switch (verb)
        {
            case "": return;
            // Invariant culture makes the dot the decimal separator whatever the machine's locale;
            // an argument that is not a number throws.
            case "wait": Engine.Wait(float.Parse(argument, CultureInfo.InvariantCulture)); break;
            case "click": if (!Engine.Click(argument)) Console.WriteLine("no active object named " + argument); break;
            case "tap":
                if (argument == "target" && TilesManager.target != null && !OnScreen(TilesManager.target)) Console.WriteLine("the target is not on the screen");
                else if (!(argument == "target" ? Engine.Tap(TilesManager.target) : Engine.Tap(argument))) Console.WriteLine("no active object named " + argument);
                break;
            case "key":
                if (argument != "escape") { Console.WriteLine("unknown key: " + argument); return; }
                Engine.SendKey(KeyCode.Escape);
                break;
            case "pause": Engine.ApplicationPause(); break;
            case "look": Console.Write(Engine.Look()); break;
            case "quit": Application.Quit(); return;
            // Blank lines, unknown keys, quit and unknown commands return before Engine.Step, so
            // no frame runs for them.
            default: Console.WriteLine("unknown command: " + line); return;
        }
        Engine.Step();
    }
}
