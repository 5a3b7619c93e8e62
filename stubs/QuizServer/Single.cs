// quiz_single.php: the WM career of SingleModus.cs, 15 levels; a medal per level kept per user
// (0 grey, 1 open/played, 2 bronze, 3 silver, 4 gold) that a later, worse game never lowers.
using System.Collections.Specialized;

public partial class User
{
    public int[] Wm = new int[15];
}

public static partial class Scripts
{
    public static string quiz_single(NameValueCollection q)
    {
        User u;
        switch (q["mode"])
        {
            // user=&pass=&single_game_typ=1 -> ok=1&status=s0;...;s14
            case "get_status":
                u = Auth(q);
                if (u == null) return "ok=0";
                return "ok=1&status=" + string.Join(";", u.Wm);

            // user=&pass=&single_game_typ=1&new_status=s0;...;s14; -> ok=1 (each level keeps its best)
            case "set_status":
                u = Auth(q);
                if (u == null) return "ok=0";
                string[] s = (q["new_status"] ?? "").Split(';');
                for (int i = 0; i < u.Wm.Length && i < s.Length; i++)
                {
                    if (int.TryParse(s[i], out int n) && n >= 0 && n <= 4 && n > u.Wm[i]) u.Wm[i] = n;
                }
                return "ok=1";

            // level=0..14&single_game_typ=1&lang= -> ok=1&frage0..frage9 (the client always reads 10)
            case "get_questions":
                if (!int.TryParse(q["level"], out int level) || level < 0 || level > 14) return "ok=0";
                return "ok=1" + Frage_Keys(level * 10, 10);
        }
        return "ok=0";
    }
}
