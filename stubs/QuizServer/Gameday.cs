// quiz_gameday.php: the football league of GAMEDAY.cs. Season, leagues and schedule come from gameday.txt;
// a league's current matchday is its first one with unplayed matches. A player plays once per league and
// matchday for one team of one match (send_finale); each game sent scores correct/3 goals for that team.
// Scores, the live table and the top players are computed from the file's results plus the games sent.
using System.Collections.Specialized;

public static partial class Scripts
{
    public class GdMatch
    {
        public string Liga, Team1, Team2, Result;
        public int Day;
    }

    public class GdFinale
    {
        public int User, Day, Correct, Score;
        public string Liga, Team;
    }

    public static string Gd_Season = "";
    public static List<string[]> Gd_Ligen = new List<string[]>();      // { code, name }
    public static List<GdMatch> Gd_Matches = Gd_Load();
    public static List<GdFinale> Gd_Finales = new List<GdFinale>();

    public static string quiz_gameday(NameValueCollection q)
    {
        string liga = q["liga"] ?? "";
        bool known = Gd_Ligen.Exists(l => l[0] == liga);
        int.TryParse(q["user_id"], out int uid);
        string s;
        switch (q["mode"])
        {
            // user_id= -> ok=1&count=&button_i&mode_i&played_i (i from 1; played_i 1 = this matchday played)
            case "get_button_matches_liga":
                s = "ok=1&count=" + Gd_Ligen.Count;
                for (int i = 0; i < Gd_Ligen.Count; i++)
                {
                    string code = Gd_Ligen[i][0];
                    bool played = Gd_Finales.Exists(f => f.User == uid && f.Liga == code && f.Day == Gd_Day(code));
                    s += "&button_" + (i + 1) + "=" + Gd_Ligen[i][1] + "&mode_" + (i + 1) + "=" + code
                       + "&played_" + (i + 1) + "=" + (played ? 1 : 0);
                }
                return s;

            // liga= -> ok=1&matches=T1#T2;..;&score=x:y;..;&gameday_id&gameday&season (the current matchday)
            case "get_matches_liga":
                if (!known) return "ok=0";
                return "ok=1" + Gd_Plan(liga, Gd_Day(liga)) + "&season=" + Gd_Season;

            // liga= -> ok=1&teams=A;B;..; (GAMEDAY.Init_GD_Select_Team sends it, but nothing calls that)
            case "get_teams_liga":
                if (!known) return "ok=0";
                return "ok=1&teams=" + string.Concat(Gd_Teams(liga).Select(t => t + ";"));

            // lang= -> ok=1&frage0..frage9&spezial0..spezial9 (empty: no "top-aktuell" sticker)
            case "get_questions":
                s = "ok=1" + Frage_Keys(10, 10);
                for (int i = 0; i < 10; i++) s += "&spezial" + i + "=";
                return s;

            // user_id&gameday_id&team (spaces arrive as "%20")&correct&score&lang -> ok=1
            case "send_finale":
                string team = (q["team"] ?? "").Replace("%20", " ");
                GdMatch m = Gd_Matches.Find(x => Gd_Id(x.Liga, x.Day) == q["gameday_id"] && x.Day == Gd_Day(x.Liga)
                                                 && (x.Team1 == team || x.Team2 == team));
                if (FindUser(uid) == null || m == null) return "ok=0";
                if (!int.TryParse(q["correct"], out int correct) || !int.TryParse(q["score"], out int score)) return "ok=0";
                if (Gd_Finales.Exists(f => f.User == uid && f.Liga == m.Liga && f.Day == m.Day)) return "ok=0&error=1";
                Gd_Finales.Add(new GdFinale { User = uid, Liga = m.Liga, Day = m.Day, Team = team, Correct = correct, Score = score });
                return "ok=1";

            // liga&day (0: the current matchday)&lang -> ok=1&matches&score&gameday_id&gameday&max_gameday&season
            case "get_gameday_plan":
                if (!known) return "ok=0";
                int max = Gd_Matches.Where(x => x.Liga == liga).Max(x => x.Day);
                int.TryParse(q["day"], out int day);
                if (day < 1 || day > max) day = Gd_Day(liga);
                return "ok=1" + Gd_Plan(liga, day) + "&max_gameday=" + max + "&season=" + Gd_Season;

            // liga&lang -> ok=1&count&team_i&points_i&goals_i&a_goals_i (i from 0, in table order)
            case "get_liga_table":
                if (!known) return "ok=0";
                var rows = Gd_Teams(liga).Select(t => (Team: t, V: new int[3])).ToList();   // V: points, goals, goals against
                foreach (GdMatch x in Gd_Matches.Where(x => x.Liga == liga && Gd_Score(x) != "-:-"))
                {
                    int g1 = Gd_Goals(x, x.Team1), g2 = Gd_Goals(x, x.Team2);
                    int[] a = rows.Find(r => r.Team == x.Team1).V, b = rows.Find(r => r.Team == x.Team2).V;
                    a[0] += g1 > g2 ? 3 : g1 == g2 ? 1 : 0; a[1] += g1; a[2] += g2;
                    b[0] += g2 > g1 ? 3 : g1 == g2 ? 1 : 0; b[1] += g2; b[2] += g1;
                }
                rows = rows.OrderByDescending(r => r.V[0]).ThenByDescending(r => r.V[1] - r.V[2]).ThenByDescending(r => r.V[1]).ToList();
                s = "ok=1&count=" + rows.Count;
                for (int i = 0; i < rows.Count; i++)
                {
                    // goals_i before a_goals_i: the client finds "goals_i=" inside "a_goals_i=" too
                    s += "&team_" + i + "=" + rows[i].Team + "&points_" + i + "=" + rows[i].V[0]
                       + "&goals_" + i + "=" + rows[i].V[1] + "&a_goals_" + i + "=" + rows[i].V[2];
                }
                return s;

            // liga&lang -> ok=1&count&name_i&correct_i&score_i (players of this league, best score first)
            case "get_top_player":
                if (!known) return "ok=0";
                var players = Gd_Finales.Where(f => f.Liga == liga).GroupBy(f => f.User)
                    .Select(g => new { User = FindUser(g.Key), Correct = g.Sum(f => f.Correct), Score = g.Sum(f => f.Score) })
                    .Where(p => p.User != null)
                    .OrderByDescending(p => p.Score).ThenByDescending(p => p.Correct).ToList();
                s = "ok=1&count=" + players.Count;
                for (int i = 0; i < players.Count; i++)
                {
                    s += "&name_" + i + "=" + players[i].User.Name + "&correct_" + i + "=" + players[i].Correct + "&score_" + i + "=" + players[i].Score;
                }
                return s;
        }
        return "ok=0";
    }

    // gameday.txt -> Gd_Season, Gd_Ligen and the matches
    static List<GdMatch> Gd_Load()
    {
        var list = new List<GdMatch>();
        foreach (string line in File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "gameday.txt")))
        {
            string[] p = line.Split(';');
            if (line.StartsWith("#") || p.Length < 2) continue;
            if (p[0] == "season") Gd_Season = p[1];
            else if (p[0] == "liga" && p.Length >= 3) Gd_Ligen.Add(new[] { p[1], p[2] });
            else if (p.Length >= 4 && p[2].Contains('#'))
            {
                string[] t = p[2].Split('#');
                list.Add(new GdMatch { Liga = p[0], Day = int.Parse(p[1]), Team1 = t[0], Team2 = t[1], Result = p[3] });
            }
        }
        return list;
    }

    static string Gd_Id(string liga, int day)
    {
        return liga + "-" + day;
    }

    // the current matchday: the first with a match without result (the last when all are played)
    static int Gd_Day(string liga)
    {
        var open = Gd_Matches.Where(x => x.Liga == liga && x.Result == "").Select(x => x.Day).ToList();
        return open.Count > 0 ? open.Min() : Gd_Matches.Where(x => x.Liga == liga).Max(x => x.Day);
    }

    // the league's teams in the order they first appear in the schedule
    static List<string> Gd_Teams(string liga)
    {
        return Gd_Matches.Where(x => x.Liga == liga).SelectMany(x => new[] { x.Team1, x.Team2 }).Distinct().ToList();
    }

    // goals of a team in a match: from the file's result, else one per 3 correct answers of each game sent for it
    static int Gd_Goals(GdMatch m, string team)
    {
        if (m.Result != "") return int.Parse(m.Result.Split(':')[team == m.Team1 ? 0 : 1]);
        return Gd_Finales.Where(f => f.Liga == m.Liga && f.Day == m.Day && f.Team == team).Sum(f => f.Correct / 3);
    }

    // "x:y": the file's result, or the live score once a game was sent for the match; "-:-" before
    static string Gd_Score(GdMatch m)
    {
        if (m.Result == "" && !Gd_Finales.Exists(f => f.Liga == m.Liga && f.Day == m.Day && (f.Team == m.Team1 || f.Team == m.Team2))) return "-:-";
        return Gd_Goals(m, m.Team1) + ":" + Gd_Goals(m, m.Team2);
    }

    // &matches=T1#T2;..;&score=x:y;..;&gameday_id=&gameday= of one matchday (gameday= before max_gameday=)
    static string Gd_Plan(string liga, int day)
    {
        var ms = Gd_Matches.Where(x => x.Liga == liga && x.Day == day).ToList();
        return "&matches=" + string.Concat(ms.Select(x => x.Team1 + "#" + x.Team2 + ";"))
             + "&score=" + string.Concat(ms.Select(x => Gd_Score(x) + ";"))
             + "&gameday_id=" + Gd_Id(liga, day) + "&gameday=" + day;
    }
}
