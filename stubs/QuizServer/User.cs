/*
 * Answers the profile and friend modes for the user named by user and pass; only search_name works
 * without them. Friends are kept as ids: set_list_friends rebuilds the list through AddFriend,
 * which refuses oneself and unknown ids and adds each id once. set_avatar accepts exactly 18
 * digits and returns to the puzzle mode, while set_avatar_photo switches to the photo.
 */
using System.Collections.Specialized;

public partial class User
{
    public string Lang = "";
    public List<int> Friends = new List<int>();
    // the client's c_avatar string: 9 parts x 2 digits (ears, eyes, glasses, hair, hat, head, moustache, mouth, nose);
    // the default is the one ACHIEV treats as "avatar not changed yet"
    public string Avatar = "000100000001000700";
    public int AvatarMode;          // 0 = puzzle avatar, 1 = photo
    public string AvatarPhoto = ""; // photo name as the client sends it (spaces as %20)
}

public static partial class Scripts
{
    // quiz_user.php: language, friends, search, profile, password, avatar, answer counters
    public static string quiz_user(NameValueCollection q)
    {
        string mode = q["mode"];
        if (mode == "search_name") return SearchName(q["search"] ?? "");

        User u = Auth(q);
        if (u == null) return "error=1";
        switch (mode)
        {
            case "set_lang":
                u.Lang = q["lang"] ?? "";
                return "ok=1";

            case "get_list_friends":
                List<User> friends = u.Friends.Select(id => FindUser(id)).Where(f => f != null).ToList();
                string r = "ok=1&count=" + friends.Count;
                for (int i = 0; i < friends.Count; i++)
                    r += "&fid" + i + "=" + friends[i].Id + "&nick" + i + "=" + friends[i].Name + "&av" + i + "=" + friends[i].Avatar;
                return r;

            case "set_list_friends":
                u.Friends = new List<int>();
                foreach (string s in (q["friends"] ?? "").Split(';'))
                    if (int.TryParse(s, out int id)) AddFriend(u, id);
                return "ok=1";

            case "add_friend":
                return int.TryParse(q["new_friend"], out int fid) && AddFriend(u, fid) ? "ok=1" : "error=2";

            case "check_profile":
                return u.Mail == "" || u.Birth == "" || u.Gender == "" ? "error=10" : "ok=1";

            case "get_profile":
                return "ok=1&gender=" + (u.Gender == "female" ? "1" : "0") + "&birth_year=" + u.Birth + "&mail=" + u.Mail;

            case "set_profile":
                u.Mail = q["mail"] ?? "";
                u.Birth = q["birth_year"] ?? "";
                u.Gender = q["gender"] ?? "";
                return "ok=1";

            case "set_pass":
                if ((q["new_pass"] ?? "") == "") return "error=2";
                u.Pass = q["new_pass"];
                return "ok=1";

            case "get_avatar":
                return "ok=1&avatar=" + u.Avatar;

            case "set_avatar":
                string a = q["new_avatar"] ?? "";
                if (a.Length != 18 || !a.All(char.IsDigit)) return "error=2";
                u.Avatar = a;
                u.AvatarMode = 0;
                return "ok=1";

            case "set_avatar_photo":
                if ((q["new_avatar_photo"] ?? "") == "") return "error=2";
                u.AvatarPhoto = q["new_avatar_photo"];
                u.AvatarMode = 1;
                return "ok=1";

            case "inc_correct":
                u.Correct++;
                return "ok=1";

            case "inc_wrong":
                u.Wrong++;
                return "ok=1";
        }
        return "error=99";
    }

    // a friend is another existing user, listed once
    static bool AddFriend(User u, int id)
    {
        if (id == u.Id || FindUser(id) == null) return false;
        if (!u.Friends.Contains(id)) u.Friends.Add(id);
        return true;
    }

    // users whose name contains the text (the client asks with at least 3 characters)
    static string SearchName(string text)
    {
        List<User> found = text == "" ? new List<User>()
            : Users.Where(x => x.Name.Contains(text, StringComparison.OrdinalIgnoreCase)).OrderBy(x => x.Name).ToList();
        string r = "ok=1&count=" + found.Count;
        for (int i = 0; i < found.Count; i++)
            r += "&s" + i + "=" + found[i].Name + "&id" + i + "=" + found[i].Id + "&av" + i + "=" + found[i].Avatar
               + "&avm" + i + "=" + found[i].AvatarMode + "&avp" + i + "=" + found[i].AvatarPhoto;
        return r;
    }
}
