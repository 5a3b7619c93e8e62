// quiz_show.php: the live events of SHOW.cs. The server holds one event (id 1) of Show_Count questions;
// it starts when the server answers its first request, and its questions are released one more every Show_Every seconds.
// A player joins with make_show (a game of his own), waits for the released questions (get_max),
// and has played the event once his answers are sent; then make_show answers error=1.
using System.Collections.Specialized;

public static partial class Scripts
{
    public class ShowGame
    {
        public int User;
        public string Answers = "";
    }

    public static int Show_Every = 5, Show_Count = 10, Show_First = 20;
    public static DateTime Show_Start = DateTime.Now;
    public static List<ShowGame> Show_Games = new List<ShowGame>();   // game id = index + 1
    public static HashSet<int> Show_Played = new HashSet<int>();      // user ids whose answers were sent

    public static string quiz_show(NameValueCollection q)
    {
        ShowGame g = Show_Game(q["game_id"]);
        switch (q["mode"])
        {
            // user_id= -> ok=1&count=1&id_0&info_0&typ_0&start_0&end_0&my_status_0 (0 = not yet played)&anz_fragen0
            case "check_shows":
                int.TryParse(q["user_id"], out int uid);
                return "ok=1&count=1&id_0=1&info_0=Live-Show&typ_0=1"
                    + "&start_0=" + Show_Start.ToString("HH:mm:ss")
                    + "&end_0=" + Show_Start.AddSeconds((Show_Count - 1) * Show_Every).ToString("HH:mm:ss")
                    + "&my_status_0=" + (Show_Played.Contains(uid) ? "1" : "0")
                    + "&anz_fragen0=" + Show_Count;

            // game_id=1 (the event)&user_id=&lang= -> ok=1&new_game_id=N, or error=1 when already played
            case "make_show":
                User u = int.TryParse(q["user_id"], out int id) ? FindUser(id) : null;
                if (q["game_id"] != "1" || u == null) return "ok=0";
                if (Show_Played.Contains(u.Id)) return "ok=0&error=1";
                Show_Games.Add(new ShowGame { User = u.Id });
                return "ok=1&new_game_id=" + Show_Games.Count;

            // game_id=N&lang= -> ok=1&count=&frage0..
            case "get_questions":
                if (g == null) return "ok=0";
                return "ok=1&count=" + Show_Count + Frage_Keys(Show_First, Show_Count);

            // game_id=N -> ok=1&show_max= (questions released so far)
            case "get_max":
                if (g == null) return "ok=0";
                int released = 1 + (int)((DateTime.Now - Show_Start).TotalSeconds / Show_Every);
                return "ok=1&show_max=" + Math.Min(released, Show_Count);

            // game_id=N&answers=p0;p1;...; (points per question, 0 = wrong) -> ok=1
            case "send_answers":
                if (g == null) return "ok=0";
                g.Answers = q["answers"] ?? "";
                Show_Played.Add(g.User);
                return "ok=1";
        }
        return "ok=0";
    }

    static ShowGame Show_Game(string id)
    {
        return int.TryParse(id, out int n) && n >= 1 && n <= Show_Games.Count ? Show_Games[n - 1] : null;
    }
}
