// Drives the game as a user does: the host's scenes and typed commands against the server stand-in, in-process.
using System.Net;
using System.Net.Sockets;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class Game
{
    static string url;

    public static int FreePort()
    {
        TcpListener l = new TcpListener(IPAddress.Loopback, 0);
        l.Start();
        int port = ((IPEndPoint)l.LocalEndpoint).Port;
        l.Stop();
        return port;
    }

    public static string ServerUrl()
    {
        if (url == null)
        {
            int port = FreePort();
            Server.Start(port);
            url = "http://127.0.0.1:" + port + "/app/";
        }
        return url;
    }

    // a fresh start (new PlayerPrefs unless kept) up to the first screen after the splash
    public Game(string quizUrl = null, bool keepPrefs = false)
    {
        if (!keepPrefs) { PlayerPrefs.file = Path.GetTempFileName(); File.Delete(PlayerPrefs.file); }
        PlayerPrefs.Reload();
        Engine.errors.Clear();
        // a new start: no screen or mode of the last test is left running
        quiz_main.modus = 0;
        quiz_main.anDialog = false;
        SingleModus.single_mode = MULTIPLAYER.mode = GAMEDAY.mode = SHOW.show_mode = 0;
        Host.Setup(quizUrl ?? ServerUrl());
        Host.Run(4f);
    }

    public string Do(params string[] commands)
    {
        foreach (string c in commands) Host.Command(c);
        return Host.Screen();
    }

    // a click on the middle of the element with that id, then half a second for the server's answer
    public string Click(string id)
    {
        Rect r = agui.GetRect(id);
        Assert.True(r.width > 0, "no element " + id + " on " + agui.last_config_datei);
        return Do("click " + (r.x + r.width / 2) + " " + (r.y + r.height / 2), "wait 0.5");
    }

    // a click into the text field of that input, then the typed text
    public void Type(string id, string text)
    {
        Rect r = agui.GetRectBorder(id);
        Do("click " + (r.x + r.width / 2) + " " + (r.y + r.height / 2), "type " + text);
    }

    public static string Text(string key) { return LANG._LOCA(key); }
}
