// Stand-in for the game's PHP server (not the real one): an HttpListener on 127.0.0.1 that answers
// /app/<script>.php?mode=... in the client's own key=value&key=value form, with all state in memory.
// Each script is a static method of the partial class Scripts named like the script (quiz_login, ...).
using System.Collections.Specialized;
using System.Net;
using System.Reflection;
using System.Text;
using System.Web;

public static partial class Scripts
{
}

public static class Server
{
    public static HttpListener Start(int port)
    {
        var listener = new HttpListener();
        listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
        listener.Start();
        new Thread(() =>
        {
            while (listener.IsListening)
            {
                HttpListenerContext ctx;
                try { ctx = listener.GetContext(); } catch { return; }
                string body;
                // a POST's fields (the passwords) count as the query's
                NameValueCollection query = new NameValueCollection(ctx.Request.QueryString);
                if (ctx.Request.HasEntityBody) query.Add(HttpUtility.ParseQueryString(new StreamReader(ctx.Request.InputStream).ReadToEnd()));
                lock (typeof(Scripts))
                {
                    body = Handle(ctx.Request.Url.AbsolutePath, query);
                }
                byte[] bytes = Encoding.UTF8.GetBytes(body);
                ctx.Response.ContentType = "text/html; charset=utf-8";
                ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
                ctx.Response.Close();
            }
        }) { IsBackground = true }.Start();
        return listener;
    }

    // "/app/quiz_login.php" -> Scripts.quiz_login(query)
    public static string Handle(string path, NameValueCollection query)
    {
        string script = Path.GetFileNameWithoutExtension(path);
        MethodInfo method = typeof(Scripts).GetMethod(script, BindingFlags.Public | BindingFlags.Static);
        if (method == null) return "error=404";
        return (string)method.Invoke(null, new object[] { query });
    }

    public static void Main(string[] args)
    {
        int port = args.Length > 0 ? int.Parse(args[0]) : 5080;
        Start(port);
        Console.WriteLine("QuizServer stand-in on http://127.0.0.1:" + port + "/app/");
        Thread.Sleep(Timeout.Infinite);
    }
}
