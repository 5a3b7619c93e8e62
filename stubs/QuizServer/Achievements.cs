using System.Collections.Specialized;

public static partial class Scripts
{
    // quiz_achievements.php: get_achievements_stat, the counts the client derives its achievements from;
    // wm_quiz is the single-player ladder's medals (Single.cs: 4 gold, 3 silver, 2 bronze)
    public static string quiz_achievements(NameValueCollection q)
    {
        if (q["mode"] != "get_achievements_stat") return "error=99";
        User u = Auth(q);
        if (u == null) return "error=1";
        return "ok=1&correct=" + u.Correct + "&wrong=" + u.Wrong + "&won=" + u.Won + "&lost=" + u.Lost + "&drawn=" + u.Drawn
             + "&cancel=" + u.Cancel + "&perfect=" + u.Perfect + "&best=" + u.Best + "&skill=" + Skill(u)
             + "&avatar=" + u.Avatar + "&wm_quiz=" + string.Join(";", u.Wm);
    }
}
