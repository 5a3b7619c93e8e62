using System.Collections.Specialized;

public partial class User
{
    public DateTime Joined = DateTime.Today; // shown as the date of a highscore row
}

public static partial class Scripts
{
    // quiz_hiscore.php: hs_show for list "quiz" (all players, by points) or "freunde" (check_name and his friends,
    // by skill: the client shows the values of every list but "quiz" as percent)
    public static string quiz_hiscore(NameValueCollection q)
    {
        if (q["mode"] != "hs_show") return "error=99";
        User me = FindUser(q["check_name"] ?? "");
        List<User> list = Users;
        Func<User, int> value = Points;
        if (q["liste_name"] == "freunde")
        {
            value = Skill;
            list = me == null ? new List<User>() : me.Friends.Select(id => FindUser(id)).Where(f => f != null).Append(me).ToList();
        }
        else if (q["liste_name"] != "quiz")
            list = new List<User>();
        list = list.OrderByDescending(value).ThenBy(u => u.Id).ToList();
        int place = list.IndexOf(me) + 1, count = Math.Min(list.Count, 100);

        string r = "ok=1&count=" + count;
        for (int k = 1; k <= count; k++)
        {
            User u = list[k - 1];
            r += "&n" + k + "=" + u.Name + "&p" + k + "=" + value(u) + "&d" + k + "=" + u.Joined.ToString("dd.MM.yyyy")
               + "&a" + k + "=" + u.Avatar + "&ph" + k + "=" + u.AvatarPhoto + "&avm" + k + "=" + u.AvatarMode;
        }
        return r + "&my_place=" + place + "&cnt_liste=1&liste_1=freunde";
    }

    // points: 3 a game won, 1 a game drawn, 1 a correct answer
    public static int Points(User u)
    {
        return 3 * u.Won + u.Drawn + u.Correct;
    }
}
