using System.Collections.Specialized;

// One player of the stand-in server; scripts add their own fields in their own files (partial).
public partial class User
{
    public int Id;
    public string Name = "", Pass = "", Mail = "", Birth = "", Gender = "";
    // statistics, updated by the game scripts when a game ends
    public int Correct, Wrong, Won, Lost, Drawn, Cancel, Perfect, Best;
}

public static partial class Scripts
{
    public static List<User> Users = new List<User>();

    public static User FindUser(string name)
    {
        return Users.Find(u => string.Equals(u.Name, name, StringComparison.OrdinalIgnoreCase));
    }

    public static User FindUser(int id)
    {
        return Users.Find(u => u.Id == id);
    }

    // the user named by user=&pass= (null when the password does not match)
    public static User Auth(NameValueCollection q)
    {
        User u = FindUser(q["user"] ?? "");
        return u != null && u.Pass == q["pass"] ? u : null;
    }

    // questions.txt beside the server: one question a line, "question;right;wrong;wrong;wrong"
    public static List<string> Questions = File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "questions.txt"))
        .Where(l => l.Split(';').Length == 5).ToList();
}
