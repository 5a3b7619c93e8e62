// quiz_mp.php: the questions for the local multiplayer of MULTIPLAYER.cs.
using System.Collections.Specialized;

public static partial class Scripts
{
    public static string quiz_mp(NameValueCollection q)
    {
        switch (q["mode"])
        {
            // count=10|20|30|40|50&lang= -> ok=1&count=N&frage0..frage{N-1}
            case "get_questions":
                if (!int.TryParse(q["count"], out int count) || count < 1) return "ok=0";
                return "ok=1&count=" + count + Frage_Keys(0, count);
        }
        return "ok=0";
    }

    // &frage0=..&frage{count-1}=.. from questions.txt, starting at line `first` and going round when it runs out
    public static string Frage_Keys(int first, int count)
    {
        return Frage_Keys(Enumerable.Range(first, count).Select(k => k % Questions.Count).ToArray());
    }

    // &frage0=.. for these lines of questions.txt; an "&" in a text goes as "%23", which the clients turn back
    public static string Frage_Keys(int[] lines)
    {
        string s = "";
        for (int i = 0; i < lines.Length; i++)
        {
            s += "&frage" + i + "=" + Questions[lines[i]].Replace("&", "%23");
        }
        return s;
    }
}
