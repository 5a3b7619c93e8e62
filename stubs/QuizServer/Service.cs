using System.Collections.Specialized;

public static partial class Scripts
{
    // quiz_service.php: the start handshake; no Facebook, no new URL.
    public static string quiz_service(NameValueCollection q)
    {
        return "ok=1&new_url=&fb_ios=false&fb_android=false&fb_web=false";
    }
}
