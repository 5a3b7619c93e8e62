using InControl;
using UnityEngine;
using Xunit;

public class StartTests
{
    [Fact]
    public void Start_shows_splash_then_login()
    {
        // A fresh prefs file keeps earlier runs' settings out.
        PlayerPrefs.file = Path.GetTempFileName();
        PlayerPrefs.Reload();
        Host.Setup(Game.ServerUrl());
        Host.Command("wait 0.1");
        Assert.Contains("texture (0,0,480,800) splash_history", Host.Screen());
        Host.Run(4f);
        Assert.Equal(10, quiz_main.modus);
        string screen = Host.Screen();
        Assert.Contains("field", screen);
        Assert.Contains("password", screen);
        // A rejected key press yields an empty string, so this fails rather than reading a stale
        // screen.
        Assert.Contains("System: android v1.4.0", Host.Command("key i") ? Host.Screen() : "");
    }

    [Fact]
    public void Connection_error_screen_retries_when_the_server_is_up()
    {
        // No server listens on this port yet, so the first request fails and the game opens on the
        // error screen, modus 5.
        int port = Game.FreePort();
        Game game = new Game("http://127.0.0.1:" + port + "/app/");
        Assert.Equal(5, quiz_main.modus);
        Assert.Contains(Game.Text("lang_no_connection"), game.Do("wait 0.1"));
        System.Net.HttpListener server = Server.Start(port);
        game.Click("button_ok");
        Assert.Equal(10, quiz_main.modus);

        // a login while the server is down: the retry logs in, and the password is in no URL
        game.Type("input_login", AccountTests.NewUser());
        game.Type("input_pass", "geheim1");
        // Stopping first makes the login request fail, so the retry path runs.
        server.Stop();
        game.Click("button_start");
        Assert.Equal((5, "login"), (quiz_main.modus, network.www_last_modus));
        Assert.DoesNotContain("geheim", network.www_last_data);
        server = Server.Start(port);
        game.Click("button_ok");
        Assert.Equal(20, quiz_main.modus);

        // lost again while another player's statistics load: the error screen comes under the open dialog
        InputManager.Devices.Add(new InputDevice());
        // The added pad must be removed even when an assertion fails, or it stays registered for
        // later tests.
        try
        {
            game.Click("button_progress");
            game.Click("button_highscores");
            server.Stop();
            game.Do("click 89 195", "wait 0.5");  // the first row's button: that player's statistics
            Assert.True(quiz_main.anDialog);
            game.Do("pad 1 DPadDown", "wait 0.4");  // a pad's direction with no dialog button to go to
            game.Click("button_ok");
            Assert.Equal((5, false), (quiz_main.modus, quiz_main.anDialog));
        }
        finally { InputManager.Devices.Clear(); }
    }
}
