// quiz_chat.php: the chat of a game (id = game id), lines "uid:text"; a client's pointer is the last line it has.
using System.Collections.Specialized;

public static partial class Scripts
{
    // per chat id its lines; line 0 is an empty one, so pointer 0 means "nothing read yet"
    public static Dictionary<string, List<string>> Chats = new Dictionary<string, List<string>>();

    public static string quiz_chat(NameValueCollection q)
    {
        string id = q["id"] ?? "";
        List<string> lines = Chats.GetValueOrDefault(id) ?? new List<string> { "" };
        switch (q["mode"])
        {
            // id=&pointer= (polled every 3 s)
            case "get_chat":
                return Chat_Lines(lines, q["pointer"]);

            // id=&user_id=&pointer=&text= (the client has taken out '#' and ';'; '&' and '=' would break the reply)
            case "chat_msg":
                if (!int.TryParse(q["user_id"], out int uid)) return "error=1";
                string text = (q["text"] ?? "").Replace("&", "").Replace("=", "").Trim();
                if (text != "")
                {
                    lines.Add(uid + ":" + text);
                    Chats[id] = lines;
                }
                return Chat_Lines(lines, q["pointer"]);
        }
        return "error=99";
    }

    // ok=1&start=<pointer>&count=<new lines>&txt<pointer>..txt<last>; a pointer past the end starts again at 0
    static string Chat_Lines(List<string> lines, string pointer)
    {
        if (!int.TryParse(pointer, out int p) || p < 0 || p >= lines.Count) p = 0;
        string r = "ok=1&start=" + p + "&count=" + (lines.Count - 1 - p);
        for (int n = p; n < lines.Count; n++) r += "&txt" + n + "=" + lines[n];
        return r;
    }
}
