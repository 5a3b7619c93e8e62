// Two users play each other: the first through the game (the host's scenes), the second through the server's answers.
using System.Reflection;
using UnityEngine;
using Xunit;
using static AccountTests;
using static quiz_main;

public class PlayTests
{
    static string T(string key) { return Game.Text(key); }

    static string Http(string script, string query)
    {
        // Blocks on .Result until the reply arrives. The query is sent as given, so callers must
        // encode spaces themselves, as in Hallo%20du.
        return new HttpClient().GetStringAsync(Game.ServerUrl() + script + ".php?" + query).Result;
    }

    static int Id(string name) { return Scripts.FindUser(name).Id; }

    // the other player's answer (file a1 host, a2 client) and a host's poll while waiting
    static void Send(string game, string file, int i, int points)
    {
        Http("quiz_game", "mode=send_answer&file=" + file + "&game_id=" + game + "&akt_frage=" + i + "&answer_string=" + points);
    }

    /// <summary>
    /// Registers the user as waiting. Each later call is also that user's poll, and its reply holds
    /// start_game=true once a host has chosen them.
    /// </summary>
    static string Waits(string name) { return Http("quiz_connect", "mode=start_game&user_id=" + Id(name)); }

    // the answer button where the code put the right answer
    static int Right() { return (int)typeof(quiz_main).GetField("quiz_zufall", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null); }

    // game time passes in steps of 0.1 s until the condition holds
    static void Until(Game game, Func<bool> done, float seconds = 30)
    {
        // At most seconds × 10 steps, so 30 s is 300 steps. The check after the loop fails with
        // the modus reached, which shows where the game stopped.
        for (int i = 0; i < seconds * 10 && !done(); i++) game.Do("wait 0.1");
        Assert.True(done(), "still modus " + modus);
    }

    // a click on the first drawn line (list rows too) with this text
    static string ClickText(Game game, string text)
    {
        // A drawn line reads "kind (x,y,w,h) text", and the click goes to its middle:
        // (50,270,180,50) is clicked at 140 295. First throws when no line ends with the text.
        string line = Host.Screen().Split('\n').First(l => l.EndsWith(") " + text));
        string[] r = line.Substring(line.IndexOf('(') + 1, line.IndexOf(')') - line.IndexOf('(') - 1).Split(',');
        return game.Do("click " + (float.Parse(r[0]) + float.Parse(r[2]) / 2) + " " + (float.Parse(r[1]) + float.Parse(r[3]) / 2), "wait 0.5");
    }

    // a live duel started by the first player, joined by a new one through the server; on the VS screen
    static Game Hosted(out string other)
    {
        Game game = LoggedIn(NewUser());
        other = NewUser();
        game.Click("button_duell");
        game.Click("button_start_game");
        // The server joins the new user to the game named by the host's user_id and answers with
        // that host's id.
        Assert.Contains("ok=1&host_id=" + user_id, Http("quiz_connect", "mode=join_game&select_game=" + user_id + "&user_id=" + Id(other)));
        Until(game, () => modus == 62);
        return game;
    }

    static void Answer(Game game, bool right)
    {
        // A wrong click wraps to another button in 1 to 4: right answer 4 clicks 1, right answer 2
        // clicks 3.
        game.Click("button_answer" + (right ? Right() : Right() % 4 + 1));
        game.Do("wait 2.1");
    }

    // paid for this test only: the user buys in the shop, then opens the invitations
    static void Invitations(Game game, Action play)
    {
        // The finally block clears the flag, the bought items and the saved purchase, so later
        // tests start with an unpaid store.
        Prime31.Store.paid = true;
        try
        {
            game.Click("button_invite");
            Assert.Equal(45, modus);
            game.Click("button_buy");
            game.Click("button_ok");
            game.Click("button_ok");
            game.Click("button_invite");
            // After the purchase the same button leads to the invitations (56) instead of the shop
            // (45).
            Assert.Equal(56, modus);
            play();
        }
        finally { Prime31.Store.paid = false; Prime31.IAP.androidPurchasedItems.Clear(); MY_IAP.Delete_Purchase(); }
    }

    [Fact]
    public void Live_duel_host_waits_and_cancels_then_joins_an_open_game()
    {
        Game game = LoggedIn(NewUser());
        string other = NewUser();
        game.Click("button_duell");
        Assert.Equal(50, modus);
        Assert.Contains(T("lang_label_wait_opponent"), game.Click("button_start_game"));
        // Duel_Waiting holds ints while user_id is a string, hence the parse.
        Assert.Contains(int.Parse(user_id), Scripts.Duel_Waiting);
        game.Click("button_cancel");
        Assert.Equal(50, modus);
        Assert.DoesNotContain(int.Parse(user_id), Scripts.Duel_Waiting);

        // Makes the other user show up in the list of open games that button_join_game opens.
        Waits(other);
        game.Click("button_join_game");
        Assert.Equal(52, modus);
        Until(game, () => Host.Screen().Contains(") " + other));
        ClickText(game, other);
        // Joining someone else's game makes that user the host and this one the client.
        Assert.Equal((60, Id(other).ToString(), user_id), (modus, host_id, client_id));
        Assert.Contains("start_game=true", Waits(other));
        // The game is created on the host's side through the server; the client only waits for it.
        Assert.Contains("ok=1&game_id=", Http("quiz_game", "mode=create_game&host_id=" + Id(other) + "&client_id=" + user_id));
        Until(game, () => modus == 62);
        Assert.Contains(") " + other, game.Do("wait 0.1"));
    }

    [Fact]
    public void Random_match_joins_a_waiting_player_or_waits_for_one()
    {
        // Emptied so the random match can find only the user made to wait below, not one left by
        // another test.
        Scripts.Duel_Waiting.Clear();
        Game game = LoggedIn(NewUser());
        string first = NewUser(), second = NewUser();
        Waits(first);
        game.Click("button_duell");
        game.Click("button_random_game");
        Assert.Equal((60, Id(first).ToString(), "join"), (modus, host_id, random_mode));
        game.Click("button_cancel");
        // Cancel from a random join goes back to the menu (20), not to the duel screen (50) as
        // after hosting.
        Assert.Equal(20, modus);

        game.Click("button_duell");
        game.Click("button_random_game");
        // Nobody is waiting now, so the game opens its own game and waits for a player.
        Assert.Equal((53, "create"), (modus, random_mode));
        game.Do("wait 3");
        Assert.Contains(int.Parse(user_id), Scripts.Duel_Waiting);
        Http("quiz_connect", "mode=join_game&select_game=" + user_id + "&user_id=" + Id(second));
        Until(game, () => modus == 62);
        Assert.Contains(second, game.Do("wait 0.1"));
    }

    [Fact]
    public void Quiz_both_answer_all_rounds_and_see_the_same_final_and_statistics()
    {
        Game game = Hosted(out string other);
        // A new user has no answers yet, so the skill shown is 0%.
        Assert.Contains(T("lang_stat_skill") + " : 0%", game.Do("wait 0.1"));
        string g = game_id;
        // The other player answers every question up front and scores on every second one, so its
        // correct count is half of Duel_N from the first round on.
        for (int i = 0; i < Scripts.Duel_N; i++) Send(g, "a2", i, i % 2 == 0 ? 400 : 0);
        Until(game, () => modus == 61);   // not paid: the interstitial, 5 s
        Until(game, () => modus == 70, 5.1f);

        // the right answer is where the code put it; right, wrong, timed out, right with 2 s left
        Assert.Equal(t_frage[0].a1, agui.GetText("button_answer" + Right()));
        Assert.Contains(t_frage[0].f, game.Do("wait 0.1"));
        Answer(game, true);
        Answer(game, false);
        // No click: the third question is still open after 19.8 s and must time out within the
        // next 3 s.
        game.Do("wait 19.8");
        Assert.Equal(2, akt_frage);
        Until(game, () => akt_frage == 3, 3);
        game.Do("wait 17.9");
        Answer(game, true);
        Scripts.Duel duel = Scripts.Duels.Find(d => d.Id.ToString() == g);
        Assert.Equal(new[] { 0, 0 }, new[] { duel.A[0][1], duel.A[0][2] });
        // The ranges leave room for frame steps. The first answer came at once, the last with
        // about 2 s left, and the wrong and timed-out ones score 0.
        Assert.InRange(duel.A[0][0], 4700, 5000);
        Assert.InRange(duel.A[0][3], 450, 560);

        for (int round = 1; round <= 3; round++)
        {
            Assert.Equal(80, modus);
            game.Do("wait 3");
            // The host's score counts right answers. Round one ended with 2, and each later round
            // adds 4, giving 2, 6 and 10 here and 14 at the end; the other's 8 are all in from the
            // start.
            Assert.Equal(((round - 1) * 4 + 2, 8), (int.Parse(agui.GetText("label_score_host")), int.Parse(agui.GetText("label_score_client"))));
            game.Click("button_continue");
            for (int i = 0; i < 4; i++) Answer(game, true);
        }
        Until(game, () => modus == 90);   // the other has answered all: the finale at once

        string status = Http("quiz_game", "mode=get_game_status&game_id=" + g);
        string screen = game.Do("wait 0.1");
        // The scores the server keeps must match the ones shown.
        Assert.Contains("&host_score=" + agui.GetText("label_score_host") + "&client_score=" + agui.GetText("label_score_client") + "&", status);
        Assert.Equal(("14", "8"), (agui.GetText("label_correct_host"), agui.GetText("label_correct_client")));
        Assert.Contains(other, screen);
        Assert.DoesNotContain("Revanche (", screen);
        // The other asks for a revenge, and the finale learns of it from the server within 1.1 s.
        Http("quiz_game", "mode=check_revenge&game_id=" + g + "&user_id=" + Id(other) + "&revenge_action=2");
        Assert.Contains("Revanche (", game.Do("wait 1.1"));

        game.Click("button_continue");
        Assert.Equal(92, modus);
        List<string> lines = game.Do("wait 0.1").Split('\n').ToList();
        foreach (var (key, value) in new[] { ("lang_stat_correct", "14"), ("lang_stat_wrong", "2"), ("lang_stat_won", "1"), ("lang_stat_lost", "0") })
            Assert.EndsWith(") " + value, lines[lines.FindIndex(l => l.EndsWith(" " + T(key))) + 1]);
        // input_login holds the host's name.
        Assert.Equal((1, 1), (Scripts.FindUser(input_login).Won, Scripts.FindUser(other).Lost));
        game.Click("button_ok");
        Assert.Equal(20, modus);
        Assert.Empty(Engine.errors);
    }

    [Fact]
    public void Cancel_asks_first_then_ends_the_duel_and_the_other_learns_it()
    {
        Game game = Hosted(out string other);
        Until(game, () => modus == 70);
        // Cancel asks first. The dialog's cancel keeps the question running (70) and closes the
        // dialog.
        Assert.Contains(T("lang_dialog_cancel_game"), game.Click("button_cancel"));
        game.Click("button_dialog_cancel");
        Assert.Equal((70, false), (modus, anDialog));
        game.Click("button_cancel");
        Assert.Contains(T("lang_game_cancelled"), game.Click("button_dialog_ok"));
        Assert.Equal(20, modus);
        string status = Http("quiz_game", "mode=get_game_status&game_id=" + game_id);
        // Host status 3 and finale=1 end the duel for the other. The canceller gets a cancel and
        // the other a win.
        Assert.Contains("&host_status=3&", status);
        Assert.EndsWith("&finale=1", status);
        Assert.Equal((1, 1), (Scripts.FindUser(input_login).Cancel, Scripts.FindUser(other).Won));
    }

    [Fact]
    public void Chat_shows_the_other_players_lines_and_sends_own()
    {
        Game game = Hosted(out string other);
        Until(game, () => modus == 70);
        Http("quiz_chat", "mode=chat_msg&id=" + game_id + "&user_id=" + Id(other) + "&pointer=0&text=Hallo%20du");
        game.Click("label_txt_chat");
        Assert.True(ACHAT.chat_visible);
        Assert.Contains(") Hallo du", game.Do("wait 3"));
        game.Type("input_chat_text", "Servus");
        Assert.Contains(") Servus", game.Click("button_send"));
        // The chat list starts with an empty entry and keeps each line as "user id:text".
        Assert.Equal(new[] { "", Id(other) + ":Hallo du", user_id + ":Servus" }, Scripts.Chats[game_id]);
        game.Click("button_cancel");
        Assert.Equal((false, 70), (ACHAT.chat_visible, modus));
        // the next question's chat shows all lines again, past 500 too
        Answer(game, true);
        game.Click("label_txt_chat");
        Assert.Contains(") Hallo du", game.Do("wait 3"));
        // The pointer is the index of the new line: 3 after the empty entry, Hallo du and Servus.
        for (int i = 0; i < 500; i++) Http("quiz_chat", "mode=chat_msg&id=" + game_id + "&user_id=" + Id(other) + "&pointer=" + (i + 3) + "&text=Zeile%20" + i);
        // 500 more lines need several polls, and the last one must still arrive.
        Assert.Contains(") Zeile 499", game.Do("wait 6"));
    }

    [Fact]
    public void Invitation_played_over_two_sessions_then_deleted()
    {
        string me = NewUser(), other = NewUser();
        Game game = LoggedIn(me);
        Invitations(game, () =>
        {
            // The other hosts an invitation game against this user and is added as a friend, so
            // both lists hold them.
            Http("quiz_game", "mode=create_invite_game&host_id=" + Id(other) + "&client_name=" + me);
            Http("quiz_user", "mode=add_friend&user=" + me + "&pass=geheim1&new_friend=" + Id(other));
            game.Click("button_start_game");
            Assert.Contains(T("lang_error_unknown_enemy"), game.Click("button_invite"));   // no opponent chosen yet
            game.Click("button_friends");
            ClickText(game, other);
            // Choosing the other as opponent fails while a game between the two is active.
            Assert.Contains(T("lang_error_game_enemy_active"), game.Click("button_invite"));
            game.Click("button_cancel");
            game.Do("wait 3");
            // This user is behind, so the flag is go, and one invitation waits for an action.
            Assert.Equal(("go", 1), (t_invitation_game[0].my_mode, info_invitation_aktionen));

            ClickText(game, other + " vs. " + me);
            Assert.Equal(80, modus);
            game.Click("button_continue");
            // Right, wrong, right: 2 correct, and the last answered index is 2, counting from 0.
            for (int i = 0; i < 3; i++) Answer(game, i != 1);
            game.Click("button_cancel");   // left in the middle of the round
            game.Click("button_dialog_ok");
            game.Do("wait 0.5");
            Assert.Equal((56, "go", 2, 2), (modus, t_invitation_game[0].my_mode, Get_Answered(t_invitation_game[0].p2_string), t_invitation_game[0].p2_score));

            string g = t_invitation_game[0].game_id;
            // The other plays round one: three answers at 200 and one at 0, so the row shows 3 -
            // 2.
            for (int i = 0; i < 4; i++) Send(g, "a1", i, i < 3 ? 200 : 0);
            game.Click("button_cancel");
            game = new Game(keepPrefs: true);   // the next session: the login keeps the name
            game.Click("button_start");
            game.Click("button_invite");
            game.Do("wait 0.5");
            Assert.Contains(other + " vs. " + me + "\n3 - 2", game.Do("wait 0.1"));
            ClickText(game, other + " vs. " + me);
            game.Click("button_continue");
            // Play resumes at the fourth question, the one left open.
            Assert.Equal((70, 3), (modus, akt_frage));   // the rest of round 1, then round 2
            Answer(game, true);
            int[] points = Scripts.Duels.First(d => d.Id.ToString() == g).A[1];
            // 600 = 3 × 200 from the other's round. This player's label must equal the positive
            // points the server stored.
            Assert.Equal(("600", points.Where(p => p > 0).Sum().ToString()), (agui.GetText("label_points_host"), agui.GetText("label_points_client")));
            game.Click("button_continue");
            Assert.Equal((70, 4), (modus, akt_frage));
            for (int i = 0; i < 4; i++) Answer(game, true);
            game.Click("button_continue");
            game.Do("wait 0.5");
            // Eight answers in all give last index 7; right answers are 2 + 1 + 4 = 7.
            Assert.Equal((56, 7, 7), (modus, Get_Answered(t_invitation_game[0].p2_string), t_invitation_game[0].p2_score));

            // The "-" on the row marks it for deleting, and the delete also removes the duel from
            // the server.
            ClickText(game, "-");
            ClickText(game, T("lang_delete"));
            Assert.DoesNotContain(Scripts.Duels, d => d.Id.ToString() == g);
            Assert.DoesNotContain(other + " vs. ", game.Do("wait 3"));
        });
    }

    [Fact]
    public void Friend_list_removes_a_friend_and_invites_another()
    {
        string me = NewUser(), drop = NewUser(), keep = NewUser();
        foreach (string f in new[] { drop, keep }) Http("quiz_user", "mode=add_friend&user=" + me + "&pass=geheim1&new_friend=" + Id(f));
        Game game = LoggedIn(me);
        Invitations(game, () =>
        {
            game.Click("button_start_game");
            game.Click("button_friends");
            Assert.Equal(58, modus);
            ClickText(game, "-");   // the first row: drop
            ClickText(game, drop);  // a click on the name takes the delete mark back
            Assert.DoesNotContain(T("lang_delete"), game.Do("wait 0.1"));
            ClickText(game, "-");
            // The delete redraws the list without the removed friend.
            Assert.DoesNotContain(drop, ClickText(game, T("lang_delete")));
            game.Click("button_ok");
            Assert.Equal(57, modus);
            Assert.Equal(new[] { Id(keep) }, Scripts.FindUser(me).Friends);
            game.Click("button_friends");
            ClickText(game, keep);
            Assert.Equal(57, modus);
            // Choosing a friend returns to the invitation screen (57) with that name as opponent.
            Assert.Contains(") " + keep, game.Do("wait 0.1"));
        });
    }

    [Fact]
    public void Search_finds_a_name_adds_the_friend_and_chooses_the_opponent()
    {
        string me = NewUser(), other = NewUser();
        Game game = LoggedIn(me);
        Invitations(game, () =>
        {
            game.Click("button_start_game");
            game.Click("button_search");
            Assert.Equal(59, modus);
            game.Type("button_name", "Sp");
            // The length message is fixed German text, not a T key.
            Assert.Contains("Suchbegriff Mindestlänge 3 Buchstaben", game.Click("button_search"));
            game.Type("button_name", other.Substring(2));   // the field keeps "Sp": now the whole name
            game.Click("button_search");
            // The "+" adds the found user as a friend and is then no longer drawn.
            ClickText(game, "+");
            Assert.Equal(new[] { Id(other) }, Scripts.FindUser(me).Friends);
            Assert.DoesNotContain(") +", game.Do("wait 0.1"));
            ClickText(game, other);
            Assert.Equal((57, other), (modus, agui.GetText("button_name")));
        });
    }

    [Fact]
    public void Answer_strings_give_score_correct_answers_round_and_last_answered()
    {
        // 4 rounds of 4 questions, so each string holds 16 answers, with -1 for not yet answered.
        anz_runden = fragen_pro_runde = 4;
        string none = "-1;-1;-1;-1;-1;-1;-1;-1", one_round = "350;0;120;0;-1;-1;-1;-1", two_rounds = "350;0;120;0;0;10;0;0;";
        // No answers: score 0, last answered index -1, round 0.
        Assert.Equal((0, 0, -1, 0), (Get_Score(none), Get_Correct(none), Get_Answered(none), Get_Runde(none)));
        // 350 + 120 = 470 from 2 positive entries. Four are answered, so the last index is 3 and
        // round 1 is done.
        Assert.Equal((470, 2, 3, 1), (Get_Score(one_round), Get_Correct(one_round), Get_Answered(one_round), Get_Runde(one_round)));
        // A zero still counts as answered: 470 + 10 = 480, 3 correct, last index 7, two rounds.
        // The trailing ";" does not count as an answer.
        Assert.Equal((480, 3, 7, 2), (Get_Score(two_rounds), Get_Correct(two_rounds), Get_Answered(two_rounds), Get_Runde(two_rounds)));
    }

    [Fact]
    public void Invitation_flag_is_go_for_the_player_behind_wait_when_ahead_finale_when_both_done()
    {
        anz_runden = fragen_pro_runde = 4;
        user_id = "7";
        // 16 answers of 1: every round played.
        string all = string.Join(";", Enumerable.Repeat("1", 16));
        Func<string, string, string, c_invitation_game> row = (p1, p2, status) => new c_invitation_game { p1 = "7", p2 = "8",
            status = status, p1_akt_runde = Get_Runde(p1), p2_akt_runde = Get_Runde(p2), p1_akt_frage = Get_Answered(p1), p2_akt_frage = Get_Answered(p2) };
        // User 7 is p1. A round ahead gives wait, behind or level gives go, and both done gives
        // finale. Status "91" is also finale but not shown, and the count is 4, the shown rows.
        t_invitation_game = new[] { row("1;1;1;1", "-1", "00"), row("-1", "1;1;1;1", "00"), row("1;1;1;1", "1;1;1;1", "00"),
            row(all, all, "11"), row(all, all, "91") };
        for (int i = 0; i < 5; i++) Set_Flag_Status(i);
        Assert.Equal(new[] { "wait", "go", "go", "finale", "finale" }, t_invitation_game.Select(t => t.my_mode));
        Assert.Equal(new[] { true, true, true, true, false }, t_invitation_game.Select(t => t.zeigen));
        Assert.Equal(4, Get_Count_Inivitationspiele());
    }

    [Fact]
    public void New_achievements_are_the_codes_not_had_before()
    {
        MethodInfo diff = typeof(quiz_main).GetMethod("Berechne_String_Diff", BindingFlags.NonPublic | BindingFlags.Static);
        // Returns the codes of the first list that are missing from the second, each with its ";".
        // An empty code from ";;" is dropped.
        Assert.Equal("GW_5;PG_1;", diff.Invoke(null, new object[] { "CA;GW_5;PG_1;", "CA;" }));
        Assert.Equal("", diff.Invoke(null, new object[] { "CA;", "CA;GW_5;" }));
        Assert.Equal("CA;", diff.Invoke(null, new object[] { "CA;;", "" }));
    }
}
