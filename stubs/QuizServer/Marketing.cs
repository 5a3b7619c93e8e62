/*
 * Gives a logged-in user the thema's questions whose ids the client lists, with his saved answers,
 * and stores new answers only for known ids, refusing an empty answer to a must question.
 */
using System.Collections.Specialized;

public partial class User
{
    // survey answers: "thema/id" -> the chosen options as the client sends them ("opt;opt;", spaces as %20)
    public Dictionary<string, string> Survey = new Dictionary<string, string>();
}

public static partial class Scripts
{
    // marketing.txt beside the server: "thema|id|multi|must|question|choice#choice#..."
    public static List<string[]> SurveyQuestions = File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "marketing.txt"))
        .Where(l => !l.StartsWith("#")).Select(l => l.Split('|')).Where(f => f.Length == 6).ToList();

    // quiz_marketing.php: get_umfrage (the questions of thema whose ids are in detail, and my_save), set_umfrage
    public static string quiz_marketing(NameValueCollection q)
    {
        User u = Auth(q);
        if (u == null) return "error=1";
        string thema = q["thema"] ?? "";
        switch (q["mode"])
        {
            case "get_umfrage":
                string[] ids = (q["detail"] ?? "").Split(',');
                List<string[]> list = SurveyQuestions.Where(f => f[0] == thema && ids.Contains(f[1])).ToList();
                string r = "ok=1&count=" + list.Count, save = "";
                for (int i = 0; i < list.Count; i++)
                {
                    string[] f = list[i];
                    r += "&um_id" + i + "=" + f[1] + "&um_text" + i + "=" + f[4] + "&um_wahl" + i + "=" + f[5]
                       + "&um_multi" + i + "=" + f[2] + "&um_must" + i + "=" + f[3];
                    if (u.Survey.TryGetValue(thema + "/" + f[1], out string sel)) save += f[1] + "%" + sel + "@";
                }
                return r + "&my_save=" + save;

            case "set_umfrage":
                // my_save = "id%opt;opt;@id%opt;@..."; every must question of the thema needs a choice
                var answers = new Dictionary<string, string>();
                foreach (string item in (q["my_save"] ?? "").Split('@'))
                {
                    string[] p = item.Split('%', 2);
                    if (p.Length == 2 && SurveyQuestions.Any(f => f[0] == thema && f[1] == p[0])) answers[p[0]] = p[1];
                }
                if (answers.Count == 0) return "error=2";
                if (SurveyQuestions.Any(f => f[0] == thema && f[3] == "1" && answers.ContainsKey(f[1]) && answers[f[1]] == "")) return "error=3";
                foreach (var a in answers) u.Survey[thema + "/" + a.Key] = a.Value;
                return "ok=1";
        }
        return "error=99";
    }
}
