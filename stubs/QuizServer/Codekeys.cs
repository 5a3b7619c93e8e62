using System.Collections.Specialized;

public static partial class Scripts
{
    // codekeys_tool.php: check_code; the stand-in knows no keys, so every code is refused as wrong
    // (the client: error=2 -> lang_iap_code_wrong, error=1 -> lang_iap_code_error_activate, ok=1 -> premium)
    public static string codekeys_tool(NameValueCollection q)
    {
        return q["mode"] == "check_code" ? "error=2" : "error=99";
    }
}
