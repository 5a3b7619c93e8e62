// The Unity player's part, no more: registers the game's two scenes, loads `splash`, runs fixed-step frames
// and reads the user's typed commands from stdin (click X Y, type TEXT, key NAME, wait S, screen, pad N BUTTON, quit).
using System;
using System.Collections.Generic;
using InControl;
using UnityEngine;

/// <summary>
/// Runs the game headless: registers the scenes, advances frames and turns typed lines from stdin
/// into simulated input.
/// </summary>
public static class Host
{
    // the scenes as the Unity project has them
    public static void Setup(string quizUrl)
    {
        // A null URL keeps the quiz_main.quiz_url the game already has.
        if (quizUrl != null) quiz_main.quiz_url = quizUrl;
        Engine.RegisterScene("splash", () =>
        {
            Splash_Start splash = (Splash_Start)new GameObject("Splash").AddComponent(typeof(Splash_Start));
            splash.splash_history = new Texture2D(480, 800) { name = "splash_history" };
            // Every splash texture field points at the one 480×800 texture, so none of them is
            // null when the splash draws.
            splash.splash_mirevik = splash.splash_sellania = splash.splash_ipad_mirevik = splash.splash_ipad_sellania =
                splash.splash_nerd = splash.splash_xoxo = splash.splash_history;
        });
        Engine.RegisterScene("live_duell", () =>
        {
            foreach (Type t in new[] { typeof(agui), typeof(quiz_main), typeof(AMSG), typeof(ACHAT), typeof(ACHIEV), typeof(ARSS),
                typeof(SHOW), typeof(SingleModus), typeof(GAMEDAY), typeof(MULTIPLAYER), typeof(USERTRACK) })
                new GameObject(t.Name, t);
        });
        Engine.quit = false;
        Engine.Load("splash");
    }

    public static void Run(float seconds)
    {
        // Frame count is seconds / Time.deltaTime, rounded, with a minimum of one. At a deltaTime
        // of 0.02, "wait 1" gives 50 ticks and "wait 0" still gives one. The loop stops early once
        // the game sets Engine.quit.
        for (int i = 0; i < Math.Max(1, (int)Math.Round(seconds / Time.deltaTime)) && !Engine.quit; i++) Engine.Tick();
    }

    // one typed command; false when the game is to end
    public static bool Command(string line)
    {
        // Splitting into at most two parts lets "type" keep the spaces inside its TEXT.
        string[] w = line.Trim().Split(' ', 2);
        string arg = w.Length > 1 ? w[1] : "";
        switch (w[0])
        {
            case "click":
                string[] xy = arg.Split(' ');
                // Invariant culture makes "12.5" parse the same under any locale. A missing Y
                // throws an index error.
                Input.Click(float.Parse(xy[0], System.Globalization.CultureInfo.InvariantCulture), float.Parse(xy[1], System.Globalization.CultureInfo.InvariantCulture));
                Engine.Tick();
                break;
            case "type": Input.Type(arg); Engine.Tick(); break;
            case "key": Input.PressKey(arg); Engine.Tick(); break;
            case "wait": Run(float.Parse(arg, System.Globalization.CultureInfo.InvariantCulture)); break;
            case "screen": Console.WriteLine(Screen()); break;
            case "pad":
                string[] nb = arg.Split(' ');
                // Pads are numbered from 1. Asking for pad 3 with one device attached adds two
                // more devices first.
                int n = int.Parse(nb[0]);
                while (InputManager.Devices.Count < n) InputManager.Devices.Add(new InputDevice());
                InputDevice pad = InputManager.Devices[n - 1];
                InputControl control = pad.Control(nb[1]);
                if (control == null) { Console.WriteLine("no such button: " + nb[1]); break; }
                control.IsPressed = true;
                // Unity's input manager: the first buttons are Fire1/Fire2, the d-pad and left stick the axes
                if (nb[1] == "Action1") Input.PressButton("Fire1");
                if (nb[1] == "Action2") Input.PressButton("Fire2");
                if (nb[1].EndsWith("Up")) Input.SetAxis("Vertical", 1);
                if (nb[1].EndsWith("Down")) Input.SetAxis("Vertical", -1);
                if (nb[1].EndsWith("Left")) Input.SetAxis("Horizontal", -1);
                if (nb[1].EndsWith("Right")) Input.SetAxis("Horizontal", 1);
                Engine.Tick();
                // The release comes after the tick, so the game sees the press for exactly one
                // frame.
                pad.Release();
                // released: seen in the next frame
                if (nb[1] == "Action1") Input.ReleaseButton("Fire1");
                if (nb[1] == "Action2") Input.ReleaseButton("Fire2");
                break;
            case "quit": return false;
            case "": break;
            default: Console.WriteLine("commands: click X Y, type TEXT, key NAME, wait S, screen, pad N BUTTON, quit"); break;
        }
        // A command ends the loop only through "quit" or when the game itself sets Engine.quit.
        return !Engine.quit;
    }

    // what the last frame drew: each label, button, field, box and texture with its rect and text
    public static string Screen()
    {
        List<string> lines = new List<string>();
        // Entries with text are kept, as are textures, buttons, fields and password fields even
        // when empty. Empty labels and boxes are dropped.
        foreach (GUI.Drawn d in GUI.drawn)
            if (d.text != "" || d.kind == "texture" || d.kind.StartsWith("button") || d.kind.StartsWith("field") || d.kind.StartsWith("password"))
                lines.Add(d.ToString());
        return string.Join("\n", lines);
    }

    // arguments: the server's URL, then how many gamepads are attached from the start (none by default)
    public static void Main(string[] args)
    {
        // args[1] is parsed on every pass, so a non-numeric value throws before the game starts.
        for (int i = 0; args.Length > 1 && i < int.Parse(args[1]); i++) InputManager.Devices.Add(new InputDevice());
        Setup(args.Length > 0 ? args[0] : null);
        Engine.Tick();
        string line;
        while ((line = Console.ReadLine()) != null)
            if (!Command(line)) break;
        // Preferences are saved both on "quit" and when stdin ends.
        PlayerPrefs.Save();
    }
}
