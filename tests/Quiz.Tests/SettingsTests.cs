/*
 * drives the quiz through the Game harness and the helpers from AccountTests (NewUser, LoggedIn),
 * clicking buttons by id and reading the drawn screen text that Click and Do return. Assertions
 * check the static game state from quiz_main (modus, input fields, avatar, statistics), the
 * server's users through Scripts.FindUser, and PlayerPrefs. Several tests start from a fresh user
 * in the settings menu, which is modus 30; the last three set statics directly and call game code
 * without the UI. Static switches such as DEBUG_ON and the store's paid flag are put back in
 * finally blocks so they do not leak into other tests.
 */
using System.Collections.Specialized;
using System.Reflection;
using UnityEngine;
using Xunit;
using static AccountTests;
using static quiz_main;

public class SettingsTests
{
    /// <summary>
    /// looks up the localized text for a key, so assertions follow the text files rather than fixed
    /// strings.
    /// </summary>
    static string T(string key) { return Game.Text(key); }

    /// <summary>
    /// logs a user in and opens the settings menu; tests coming back from a sub-screen expect modus
    /// 30 here.
    /// </summary>
    static Game Settings(string name)
    {
        Game game = LoggedIn(name);
        game.Click("button_setup");
        return game;
    }

    // click into a text field, empty it, type
    static void Retype(Game game, string id, string text)
    {
        // clicks the centre of the field's border rect, e.g. x 50 and width 180 give a click at x
        // 140.
        Rect r = agui.GetRectBorder(id);
        game.Do("click " + (r.x + r.width / 2) + " " + (r.y + r.height / 2));
        // sixteen backspaces empty a field of up to 16 characters; a longer value would keep its
        // start.
        for (int i = 0; i < 16; i++) game.Do("key backspace");
        game.Do("type " + text);
    }

    // a click on the middle of a drawn thing of the last frame
    static string ClickDrawn(Game game, Func<string, bool> match)
    {
        // the first line of the last frame's dump that match accepts; First throws if no line
        // matches.
        string line = Host.Screen().Split('\n').First(match);
        // the text between the first '(' and the first ')' split at commas gives x, y, width,
        // height, as in "field (50,270,180,50)", whose centre is (140,295).
        string[] r = line.Substring(line.IndexOf('(') + 1, line.IndexOf(')') - line.IndexOf('(') - 1).Split(',');
        // waits half a second after the click and returns the screen from then.
        return game.Do("click " + (float.Parse(r[0]) + float.Parse(r[2]) / 2) + " " + (float.Parse(r[1]) + float.Parse(r[3]) / 2), "wait 0.5");
    }

    [Fact]
    public void Settings_opens_its_screens_switches_the_design_and_goes_back_to_the_menu()
    {
        Game game = Settings(NewUser());
        // each entry is the button that opens a screen, the modus that screen must set, and the
        // button that closes it again.
        var screens = new[] { ("button_account", 40, "button_ok"), ("button_avatar", 430, "button_cancel"), ("button_sound", 44, "button_ok"),
            ("button_language", 48, "button_ok"), ("button_help", 49, "button_ok"), ("button_iap", 45, "button_ok") };
        foreach (var (button, screen, back) in screens)
        {
            game.Click(button);
            Assert.Equal(screen, modus);
            game.Click(back);
            Assert.Equal(30, modus);
        }
        // the right arrow switches the design while the settings screen stays drawn.
        Assert.Contains(T("lang_button_setup"), game.Click("button_gui_right"));
        Assert.Equal("gui_1", agui.gui_pfad);
        // the chosen design index 1 is kept in the akt_gui pref.
        Assert.Equal(1, PlayerPrefs.GetInt("akt_gui", 0));
        game.Click("button_gui_left");
        Assert.Equal("gui_mirevik", agui.gui_pfad);
        game.Click("button_ok");
        Assert.Equal(20, modus);
        // errors collected during the whole run must stay empty.
        Assert.Empty(Engine.errors);
    }

    [Fact]
    public void Change_password_checks_the_input_then_the_next_login_needs_the_new_one()
    {
        string name = NewUser();
        Game game = Settings(name);
        game.Click("button_account");
        game.Click("button_account_password");
        // each pair breaks one rule: too short, a '!' among letters and digits, and two different
        // entries.
        foreach (var (one, two, error) in new[] { ("abc", "abc", "lang_error_length_pass"),
            ("neu!12", "neu!12", "lang_error_use_numbers_letters"), ("neues12", "neues13", "lang_error_pass_not_equal") })
        {
            Retype(game, "input_pass1", one);
            Retype(game, "input_pass2", two);
            Assert.Contains(T(error), game.Click("button_save"));
        }
        // only the second field is retyped, the first still holds neues12 from the last round.
        Retype(game, "input_pass2", "neues12");
        game.Click("button_save");
        Assert.Equal("neues12", Scripts.FindUser(name).Pass);
        game.Click("button_cancel");
        // emptied first, so a 1980 on the profile screen cannot be left over from before.
        input_birth_year = "";
        Assert.Contains("1980", game.Click("button_account_profile"));  // the session goes on with the new password
        // the old password is refused and the game stays on the login screen, modus 10; the new
        // one reaches the main menu, 20.
        LoggedIn(name, "geheim1");
        Assert.Equal(10, modus);
        LoggedIn(name, "neues12");
        Assert.Equal(20, modus);
    }

    [Fact]
    public void Profile_is_saved_after_the_survey_and_shown_again()
    {
        string name = NewUser();
        Game game = Settings(name);
        game.Click("button_account");
        input_birth_year = "";
        // the birth-year field at (50,270,180,50) shows the new user's 1980.
        Assert.Contains("field (50,270,180,50) 1980", game.Click("button_account_profile"));
        Retype(game, "input_mail1", "neu@quiz.de");
        Retype(game, "input_birth_year", "1995");
        game.Click("button_gender_female");

        // the right arrow leaves the form for the survey.
        Assert.Contains("Nationalmannschaft", game.Click("button_right"));
        // continuing without an answer is refused with the must-answer text.
        Assert.Contains(T("lang_error_must_answer"), game.Click("button_continue"));
        ClickDrawn(game, l => l.EndsWith(" Schweiz"));
        Assert.Contains("1. Liga", game.Click("button_continue"));
        game.Click("button_continue");
        // the unanswered 1. Liga question still lets the survey finish.
        Assert.Contains(T("lang_profile_saved"), game.Click("button_continue"));
        User u = Scripts.FindUser(name);
        Assert.Equal(("neu@quiz.de", "1995", "female"), (u.Mail, u.Birth, u.Gender));
        // a chosen answer is stored with a trailing ';', the question left open as an empty
        // string.
        Assert.Equal(("Schweiz;", ""), (u.Survey["profil/national"], u.Survey["profil/liga_2"]));

        // cleared so that the check below proves the profile screen sets it again.
        input_gender = "";
        string screen = game.Click("button_account_profile");
        Assert.Contains("neu@quiz.de", screen);
        Assert.Contains("1995", screen);
        Assert.Equal("female", input_gender);
    }

    [Fact]
    public void Avatar_parts_random_and_photo_are_saved_and_come_back_after_a_new_login()
    {
        string name = NewUser();
        Game game = Settings(name);
        game.Click("button_avatar");
        // each part is selected and stepped once to the right.
        foreach (string part in new[] { "ears", "eyes", "glasses", "hair", "hat", "head", "moustache", "mouth", "nose" })
        {
            game.Click("button_" + part);
            game.Click("button_right");
        }
        // two digits per part, in the order of the loop.
        Assert.Equal("010201010102010801", my_avatar.String);
        game.Click("button_random");
        string avatar = my_avatar.String;
        Assert.NotEqual("010201010102010801", avatar);
        Assert.Contains(T("lang_avatar_saved"), game.Click("button_ok"));
        Assert.Equal(avatar, Scripts.FindUser(name).Avatar);

        game = Settings(name);
        game.Click("button_avatar");
        Assert.Equal(avatar, my_avatar.String);
        game.Click("button_avatar_photo");
        game.Click("button_right");
        // the photo shown after one step right is the one that must be saved.
        string photo = avatar_photo[avatar_photo_nr];
        game.Click("button_ok");
        // spaces in the stored photo name become %20 and the avatar mode turns to 1.
        Assert.Equal((30, 1, photo.Replace(" ", "%20")), (modus, Scripts.FindUser(name).AvatarMode, Scripts.FindUser(name).AvatarPhoto));
    }

    [Fact]
    public void Sound_off_is_kept_for_the_next_start_language_stays_german_help_shows_its_texts()
    {
        Game game = Settings(NewUser());
        game.Click("button_sound");
        game.Click("button_sound_off");
        game.Click("button_ok");
        game.Click("button_language");
        // the English button leaves the language german and the language screen open, modus 48.
        Assert.Contains(T("lang_button_language"), game.Click("button_eng"));
        Assert.Equal(("german", 48), (LANG.sel_language, modus));
        game.Click("button_ok");
        Assert.Contains("Live-Duell: Spiele sofort", game.Click("button_help"));
        DEBUG_ON = true;  // the help dialog's only opener is the debug key h
        try
        {
            for (int i = 0; i < 250; i++) game.Do("key h", "click 240 735");  // opened and closed: the dialog's places are used again
            Assert.Contains("Passwort vergessen? Tippe", game.Do("key h", "wait 0.1"));
            Assert.Contains("Passwort vergessen? Tippe", game.Do("key r", "wait 0.1"));  // the debug reload: the dialog stays over its screen
        }
        finally { DEBUG_ON = false; }
        // closes the help dialog, then the help screen.
        game.Click("button_dialog_ok");
        game.Click("button_ok");
        Assert.Equal(30, modus);
        // a new game that keeps the prefs file acts as the next start.
        new Game(keepPrefs: true);
        Assert.Equal((false, 0), (utils.sound_an, PlayerPrefs.GetInt("sound_an", 1)));
    }

    [Fact]
    public void Progress_shows_my_statistics_and_achievements_from_my_games()
    {
        User u = Scripts.FindUser(NewUser());
        (u.Correct, u.Wrong, u.Won, u.Cancel) = (3, 1, 2, 1);
        Game game = LoggedIn(u.Name);
        game.Click("button_progress");
        Assert.Contains(T("lang_stat_skill") + " : 75%", game.Click("button_statistics"));
        game.Click("button_ok");
        string[] screen = game.Click("button_achievements").Split('\n');
        Assert.Contains(screen, l => l.EndsWith(T("lang_a_CG")));
        // an unlocked achievement shows its icon
        Assert.Equal(new[] { "CG", "SL_40", "SL_50", "SL_60", "SL_75" }, screen.Where(l => l.StartsWith("texture")).Select(l => l.Split(' ')[2]).Where(n => n != ""));
    }

    [Fact]
    public void Highscores_switch_lists_show_my_place_and_open_another_players_statistics()
    {
        string best = NewUser();
        User me = Scripts.FindUser(NewUser()), other = Scripts.FindUser(best);
        (other.Won, other.Correct, other.Wrong) = (100000, 3, 1);
        me.Friends.Add(other.Id);
        // the expected place is worked out like the list: points descending, then id, counted from
        // 1.
        int place = Scripts.Users.OrderByDescending(Scripts.Points).ThenBy(x => x.Id).ToList().IndexOf(me) + 1;
        Game game = LoggedIn(me.Name);
        game.Click("button_progress");
        Assert.Contains(T("lang_current_place") + " " + place, game.Click("button_highscores"));
        Assert.Contains("HIGHSCORES: FREUNDE", game.Click("button_right"));
        // the friend added above appears in the friends list with 75%.
        Assert.Contains(") 75%", Host.Screen());
        Assert.Contains("HIGHSCORES: QUIZ", game.Click("button_left"));

        // the y of the row that ends with the best player's name, used to find the button in the
        // same row.
        string y = Host.Screen().Split('\n').First(l => l.EndsWith(") " + best)).Split(',')[1];
        string screen = ClickDrawn(game, l => l.StartsWith("button (") && l.Split(',')[1] == y);
        Assert.Contains(T("lang_statistics") + "      " + best, screen);
        Assert.Contains(T("lang_stat_skill") + " : 75%", screen);
        game.Click("button_ok");
        // closing the statistics dialog returns to the highscores, modus 34.
        Assert.Equal((false, 34), (anDialog, modus));
    }

    [Fact]
    public void Unpaid_store_refuses_buying_and_codes_and_keeps_invitations_and_the_wm_locked()
    {
        Game game = LoggedIn(NewUser());
        game.Click("button_invite");
        Assert.Equal(45, modus);
        // the store stub refuses the purchase while it is unpaid.
        Assert.Contains("purchase failed", game.Click("button_buy"));
        game.Click("button_restore_buy");
        game.Click("button_code");
        // four code fields filled with a code that is not valid.
        for (int i = 1; i <= 4; i++) game.Type("input_code" + i, "AB1" + i);
        Assert.Contains(T("lang_iap_code_wrong"), game.Click("button_activate"));
        game.Click("button_ok");
        Assert.Equal(20, modus);
        game.Click("button_specials");
        // the WM special leads to the store, modus 45, while nothing is bought.
        game.Click("button_wm");
        Assert.Equal(45, modus);
        Assert.Equal((false, ""), (MY_IAP.iap_purchased, PlayerPrefs.GetString("google_purchase", "")));
    }

    [Fact]
    public void Paid_store_saves_the_purchase_and_then_the_invitations_open()
    {
        Game game = Settings(NewUser());
        // makes the store stub accept; the finally block clears this flag, the purchased items and
        // the saved purchase, which are all static.
        Prime31.Store.paid = true;
        try
        {
            game.Click("button_iap");
            Assert.Contains(T("lang_item_purchased"), game.Click("button_buy"));
            // the saved purchase is the product id.
            Assert.Equal(client_ID.Get_GoogleProductID(), PlayerPrefs.GetString("google_purchase", ""));
            game.Click("button_ok");
            // after the purchase the store button has width 0 and is no longer drawn.
            Assert.Equal((30, 0f), (modus, agui.GetRect("button_iap").width));
            game.Click("button_ok");
            game.Click("button_invite");
            Assert.Equal(56, modus);
        }
        finally { Prime31.Store.paid = false; Prime31.IAP.androidPurchasedItems.Clear(); MY_IAP.Delete_Purchase(); }
    }

    [Fact]
    public void Premium_and_specials_lead_on_without_errors()
    {
        Game game = LoggedIn(NewUser());
        game.Click("button_invite_premium");
        Assert.Equal(22, modus);
        foreach (string id in new[] { "button_info", "button_steam", "button_ok", "button_specials" }) game.Click(id);
        Assert.Equal(21, modus);
        game.Click("button_gameday");
        // the game day screen starts in its mode 10.
        Assert.Equal(10, GAMEDAY.mode);
        game.Click("button_ok");
        // the live events button is only checked while an event is on.
        if (SHOW.isEvent())
        {
            game.Click("button_live_events");
            Assert.Equal(54, modus);
            game.Click("button_ok");
        }
        game.Click("button_cancel");
        Assert.Equal(20, modus);
        Assert.Empty(Engine.errors);
    }

    [Fact]
    public void Avatar_string_round_trip()
    {
        // two digits per part from ears to nose, so 08 gives 8 and 13 gives 13.
        c_avatar a = new c_avatar { String = "081310111315100409" };
        a.Make();
        Assert.Equal((8, 13, 10, 11, 13, 15, 10, 4, 9), (a.aktEars, a.aktEyes, a.aktGlasses, a.aktHair, a.aktHat, a.aktHead, a.aktMoustache, a.aktMouth, a.aktNose));
        // emptied so Make_String has to rebuild the string from the parts.
        a.String = "";
        a.Make_String();
        Assert.Equal("081310111315100409", a.String);
    }

    [Fact]
    public void Achievements_follow_the_statistics()
    {
        (stat_avatar_string, stat_cancel, stat_skill, stat_perfect) = ("010201010102010801", 0, 49, 5);
        (stat_drawn, stat_won, stat_correct, stat_wm_quiz) = (4, 10, 100, "2;3;3;3;3;3");
        ACHIEV.Check_Achievements();
        // achievements are joined with a leading ';' each.
        Assert.Equal(";CA;SL_40;PG_1;PG_5;GW_5;GW_10;CA_10;CA_50;CA_100;WCB_5;WCS_5", ACHIEV.my_achievements);
        // the eleven codes above are exactly the unlocked entries.
        Assert.Equal(11, t_achievement.Count(a => a.unlocked));
    }

    [Fact]
    public void Statistics_rows_come_from_the_servers_counts()
    {
        User u = Scripts.FindUser(NewUser());
        (u.Correct, u.Wrong, u.Won, u.Lost, u.Drawn, u.Cancel, u.Perfect, u.Best) = (30, 10, 7, 3, 2, 1, 4, 95);
        // the server script's reply for this user, as the game would receive it.
        string reply = Scripts.quiz_stat(new NameValueCollection { { "mode", "get_user_stat" }, { "user_name", u.Name }, { "lang", "german" } });
        // stores the reply in the private static field, so Make_Stat parses it as if it came over
        // the network.
        typeof(network).GetField("data_return", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, reply);
        network.Make_Stat(false);
        // rows in order correct, wrong, won, lost, drawn, cancel, an empty row, perfect and best.
        Assert.Equal(new[] { "30", "10", "7", "3", "2", "1", "", "4", "95" }, t_stat.Take(t_stat_cnt).Select(s => s.wert));
        Assert.Equal(T("lang_stat_won"), t_stat[2].info);
        // skill is 30 of 30 plus 10 answers, 75%.
        Assert.Equal((75, "75%", "Stufe 2", 30), (stat_skill, stat_skill_string, stat_activity, stat_activity_percent));
    }
}
