/*
 * Drives the client's account screens through the Game helper against the running quiz server, and
 * checks quiz_main.modus after each step. In these tests 10 is the login screen, 15 registration,
 * 12 forgot password and 20 the screen a successful login reaches. Players are registered straight
 * through the server's register request, each under a fresh name, so no two tests share an
 * account.
 */
using System.Reflection;
using UnityEngine;
using Xunit;

public class AccountTests
{
    /// <summary>
    /// Shared counter that numbers the generated names; the random suffix keeps names apart across
    /// server runs too.
    /// </summary>
    static int next;

    // a user made through the server, as another client would
    public static string NewUser(string pass = "geheim1", string mail = "a@b.de")
    {
        // For example, the third call gives "Spieler3" followed by four hex digits of a new Guid.
        string name = "Spieler" + (++next) + Guid.NewGuid().ToString("N").Substring(0, 4);
        // Wait blocks until the server has answered, so the user exists before the caller logs in;
        // the reply itself is ignored.
        new HttpClient().GetStringAsync(Game.ServerUrl() + "quiz_login.php?mode=register&user=" + name + "&pass=" + pass + "&mail=" + mail + "&birth=1980&gender=male").Wait();
        return name;
    }

    /// <summary>
    /// Returns the game whether or not the login worked, so callers check modus themselves.
    /// </summary>
    public static Game LoggedIn(string name, string pass = "geheim1")
    {
        Game game = new Game();
        game.Type("input_login", name);
        game.Type("input_pass", pass);
        game.Click("button_start");
        return game;
    }

    [Fact]
    public void Login_with_wrong_then_right_password_and_names_kept_for_next_start()
    {
        string name = NewUser();
        // A wrong password leaves the client on the login screen (10), and the error text shows
        // after a short wait.
        Game game = LoggedIn(name, "falsch1");
        Assert.Equal(10, quiz_main.modus);
        Assert.Contains(Game.Text("lang_error_wrong_login"), game.Do("wait 0.1"));
        game.Type("input_pass", "");
        quiz_main.input_pass = "";
        game.Type("input_pass", "geheim1");
        game.Click("button_start");
        Assert.Equal(20, quiz_main.modus);
        Assert.Empty(Engine.errors);

        // A new Game that keeps the preferences shows that a successful login saved both the name
        // and the password.
        new Game(keepPrefs: true);
        Assert.Equal(name, quiz_main.input_login);
        Assert.Equal("geheim1", quiz_main.input_pass);
    }

    [Fact]
    public void Register_checks_the_name_then_lands_in_the_menu()
    {
        Game game = new Game();
        game.Click("button_register");
        Assert.Equal(15, quiz_main.modus);
        // "abc" is too short, so the later registration fails on the name length and the client
        // stays on screen 15.
        game.Type("input_name", "abc");
        game.Type("input_pass1", "geheim1");
        game.Type("input_pass2", "geheim1");
        game.Click("button_continue");
        game.Type("input_mail1", "neu@quiz.de");
        game.Type("input_birth_year", "1990");
        game.Click("button_gender_female");
        Assert.Contains(Game.Text("lang_error_length_name"), game.Click("button_registration"));
        Assert.Equal(15, quiz_main.modus);

        // After cancel only the part after "abc" is typed, and FindUser(name) still finds the full
        // name, so the field has kept the "abc" typed before.
        string name = "abc" + Guid.NewGuid().ToString("N").Substring(0, 6);
        game.Click("button_cancel");
        game.Type("input_name", name.Substring(3));
        game.Click("button_continue");
        game.Click("button_registration");
        Assert.Equal(20, quiz_main.modus);
        // The female button reaches the server as Gender "female", read straight from the
        // in-process Scripts state.
        Assert.Equal("female", Scripts.FindUser(name).Gender);
    }

    [Fact]
    public void Register_a_taken_name_shows_the_message()
    {
        string name = NewUser();
        Game game = new Game();
        game.Click("button_register");
        game.Type("input_name", name);
        game.Type("input_pass1", "geheim1");
        game.Type("input_pass2", "geheim1");
        game.Click("button_continue");
        // NewUser already holds this name, so register answers error=90, which the client shows as
        // the name-exists text.
        Assert.Contains(Game.Text("lang_error_name_exists"), game.Click("button_registration"));
        Assert.Equal(15, quiz_main.modus);
    }

    [Fact]
    public void Forgot_password_code_sets_a_new_password()
    {
        string name = NewUser(mail: "vergessen@quiz.de");
        Game game = new Game();
        game.Click("button_forgot_pass");
        Assert.Equal(12, quiz_main.modus);
        game.Type("input_name", name);
        game.Type("input_mail", "falsch@quiz.de");
        // The address differs from the stored one, so forgot_pass answers error=3.
        Assert.Contains(Game.Text("lang_wrong_mail"), game.Click("button_action"));
        quiz_main.input_mail1 = "";
        game.Type("input_mail", "vergessen@quiz.de");
        Assert.Contains(Game.Text("lang_mail_was_sent"), game.Click("button_action"));
        // The code comes from the server's user record because forgot_pass only prints it to the
        // console.
        game.Type("input_code", Scripts.FindUser(name).Code);
        game.Click("button_action");
        Assert.Equal(41, quiz_main.modus);
        game.Type("input_pass1", "neues12");
        game.Type("input_pass2", "neues12");
        game.Click("button_save");
        Assert.Equal(10, quiz_main.modus);

        // The old password must now fail (10) and the new one succeed (20), which shows that
        // set_new_pass replaced the password.
        LoggedIn(name, "geheim1");
        Assert.Equal(10, quiz_main.modus);
        LoggedIn(name, "neues12");
        Assert.Equal(20, quiz_main.modus);
    }

    [Fact]
    public void Main_menu_and_game_mode_lead_back_and_quit()
    {
        Game game = LoggedIn(NewUser());
        Assert.Equal(20, quiz_main.modus);
        Assert.Empty(Engine.errors);
        game.Click("button_back");
        // From screen 20, back leads to 8. Single player then returns to the login screen, where
        // start works without retyping because the fields kept their values.
        Assert.Equal(8, quiz_main.modus);
        game.Click("button_single_player");
        Assert.Equal(10, quiz_main.modus);
        game.Click("button_start");
        Assert.Equal(20, quiz_main.modus);
        game.Do("key escape");
        // Escape on screen 20 ends the game through Engine.quit.
        Assert.True(Engine.quit);
    }

    [Fact]
    public void Name_and_password_rules()
    {
        // Korrekte_Zeichen is private and static, so it is reached by reflection. Umlauts, space,
        // hyphen, digit and underscore pass, while "!" fails.
        MethodInfo korrekt = typeof(quiz_main).GetMethod("Korrekte_Zeichen", BindingFlags.NonPublic | BindingFlags.Static);
        Assert.True((bool)korrekt.Invoke(null, new object[] { "Jörg Müller-1_a" }));
        Assert.False((bool)korrekt.Invoke(null, new object[] { "jörg!" }));

        Game game = new Game();
        game.Click("button_register");
        game.Type("input_name", "Gueltig1");
        game.Type("input_pass1", "kurz");
        game.Type("input_pass2", "kurz");
        // The texts of both clicks are joined, because the length error may show after either
        // button.
        Assert.Contains(Game.Text("lang_error_length_pass"), game.Click("button_continue") + game.Click("button_registration"));
        game.Click("button_cancel");
        // Typing "x" into the first field makes the two passwords differ, so registration reports
        // that they are not equal.
        game.Type("input_pass1", "x");
        game.Click("button_continue");
        Assert.Contains(Game.Text("lang_error_pass_not_equal"), game.Click("button_registration"));
        Assert.Equal(15, quiz_main.modus);
    }
}
