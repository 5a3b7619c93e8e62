/*
 * Answers the account modes: login checks user and pass, register adds a user with an id one above
 * the highest, and a six-digit code printed to the console allows a new password.
 */
using System.Collections.Specialized;

public partial class User
{
    public string Code = "";   // the password-reset code of forgot_pass ("" = none)
}

public static partial class Scripts
{
    // quiz_login.php: login, register, forgot_pass, verify_code, set_new_pass
    public static string quiz_login(NameValueCollection q)
    {
        string name = q["user"] ?? "";
        User u = FindUser(name);
        switch (q["mode"])
        {
            case "login":
                u = Auth(q);
                return u == null ? "error=1" : "ok=1&user_id=" + u.Id;

            case "register":
                if (name == "" || (q["pass"] ?? "") == "") return "error=1";
                if (u != null) return "error=90";
                u = new User
                {
                    Id = Users.Count == 0 ? 1 : Users.Max(x => x.Id) + 1,
                    Name = name, Pass = q["pass"], Mail = q["mail"] ?? "", Birth = q["birth"] ?? "", Gender = q["gender"] ?? ""
                };
                Users.Add(u);
                return "ok=1&new_id=" + u.Id;

            case "forgot_pass":
                if (u == null) return "error=1";
                if (u.Mail == "") return "error=2";
                if (!string.Equals(u.Mail, q["from"], StringComparison.OrdinalIgnoreCase)) return "error=3";
                u.Code = Random.Shared.Next(100000, 1000000).ToString();
                Console.WriteLine("mail to " + u.Mail + ": code " + u.Code);
                return "ok=1";

            case "verify_code":
                if (u == null || u.Code == "") return "error=1";
                return u.Code == q["code"] ? "ok=1" : "error=2";

            case "set_new_pass":
                if (u == null || u.Code == "") return "error=1";
                if (u.Code != q["code"] || (q["new_pass"] ?? "") == "") return "error=2";
                u.Pass = q["new_pass"];
                u.Code = "";
                return "ok=1";
        }
        return "error=99";
    }
}
