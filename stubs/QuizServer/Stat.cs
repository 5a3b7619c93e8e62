/*
 * Builds statistics replies from a user's counters: skill is the whole percent of correct answers,
 * 0 with none, and 23 games give activity level 3, with 3 games done and 7 still needed.
 */
using System.Collections.Specialized;

public static partial class Scripts
{
    // quiz_stat.php: get_stat (own, by user=&pass=), get_user_stat (by user_name=), get_vs_info (two names)
    public static string quiz_stat(NameValueCollection q)
    {
        switch (q["mode"])
        {
            case "get_stat":
                User me = Auth(q);
                return me == null ? "error=1" : "ok=1" + StatKeys(me, q["lang"]);

            case "get_user_stat":
                User other = FindUser(q["user_name"] ?? "");
                return other == null ? "error=1" : "ok=1" + StatKeys(other, q["lang"]);

            case "get_vs_info":
                User host = FindUser(q["host_name"] ?? ""), client = FindUser(q["client_name"] ?? "");
                return "ok=1&host_skill_string=" + (host == null ? "" : SkillString(host))
                     + "&client_skill_string=" + (client == null ? "" : SkillString(client))
                     + "&host_activity=" + (host == null ? "" : Activity(host, q["lang"]))
                     + "&client_activity=" + (client == null ? "" : Activity(client, q["lang"]));
        }
        return "error=99";
    }

    static string StatKeys(User u, string lang)
    {
        return "&avatar=" + u.Avatar + "&avatar_mode=" + u.AvatarMode + "&avatar_photo=" + u.AvatarPhoto
             + "&correct=" + u.Correct + "&wrong=" + u.Wrong + "&won=" + u.Won + "&lost=" + u.Lost + "&drawn=" + u.Drawn
             + "&cancel=" + u.Cancel + "&perfect=" + u.Perfect + "&best=" + u.Best
             + "&skill=" + Skill(u) + "&skill_string=" + SkillString(u)
             + "&activity=" + Activity(u, lang) + "&activity_steps=" + Games(u) % 10 + "&activity_points=" + (10 - Games(u) % 10);
    }

    // skill: percent of correct answers
    public static int Skill(User u)
    {
        return u.Correct + u.Wrong == 0 ? 0 : u.Correct * 100 / (u.Correct + u.Wrong);
    }

    static string SkillString(User u)
    {
        return Skill(u) + "%";
    }

    // games played (cancelled ones included)
    static int Games(User u)
    {
        return u.Won + u.Lost + u.Drawn + u.Cancel;
    }

    // activity: one level per 10 games; activity_steps/activity_points are the games done/still needed in this level
    static string Activity(User u, string lang)
    {
        return (lang == "english" ? "Level " : "Stufe ") + (Games(u) / 10 + 1);
    }
}
