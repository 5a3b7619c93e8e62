// Stand-in for the Unity engine (not Unity): assets from the Resources folder copied beside the binary,
// PlayerPrefs in one file, WWW as a real HTTP GET (a POST with a WWWForm), and the application, screen and camera facts.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        public string text = "";
        public byte[] bytes;
        public override string ToString() { return text; }
    }

    public class Texture : Object
    {
        public int width, height;
    }

    public enum TextureFormat { RGBA32, ARGB32, RGB24 }

    public class Texture2D : Texture
    {
        Color[] pixels;
        public Texture2D(int width, int height) { this.width = width; this.height = height; pixels = new Color[width * height]; }
        public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(width, height) { }
        public void SetPixel(int x, int y, Color c) { if (x >= 0 && y >= 0 && x < width && y < height) pixels[y * width + x] = c; }
        public void Apply() { }
        public void Apply(bool updateMipmaps) { }

        // reads the size from a PNG header (the pixels of placeholder art are not needed)
        public bool LoadImage(byte[] data)
        {
            // Any data of 24 bytes or more succeeds, and only the width and height are read, as
            // big-endian ints at bytes 16 to 23 where a PNG header holds them, so every pixel is
            // left default; Unity decodes the PNG or JPG pixels and returns false on data it
            // cannot decode.
            if (data == null || data.Length < 24) return false;
            width = (data[16] << 24) | (data[17] << 16) | (data[18] << 8) | data[19];
            height = (data[20] << 24) | (data[21] << 16) | (data[22] << 8) | data[23];
            pixels = new Color[width * height];
            return true;
        }
    }

    public class Font : Object { }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public static List<string> played = new List<string>();
        /// <summary>
        /// This stub only adds the clip's name to played for the host to check, and nothing is
        /// heard; Unity plays the clip through a temporary AudioSource.
        /// </summary>
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { played.Add(clip.name); }
    }

    public static class Resources
    {
        public static string root = Path.Combine(AppContext.BaseDirectory, "Resources");

        // path without extension; null when absent, as Unity
        public static Object Load(string path)
        {
            string dir = Path.GetDirectoryName(Path.Combine(root, path));
            string file = Path.GetFileName(path);
            if (!Directory.Exists(dir)) return null;
            foreach (string f in Directory.GetFiles(dir, file + ".*"))
            {
                if (Path.GetFileNameWithoutExtension(f) != file) continue;
                string ext = Path.GetExtension(f).ToLowerInvariant();
                // Only .txt becomes a TextAsset here, so a .bytes, .json or .xml file gives null,
                // though Unity loads those as TextAssets too.
                if (ext == ".txt") return new TextAsset { name = file, text = File.ReadAllText(f), bytes = File.ReadAllBytes(f) };
                if (ext == ".png" || ext == ".jpg") { Texture2D t = new Texture2D(1, 1) { name = file }; t.LoadImage(File.ReadAllBytes(f)); return t; }
                if (ext == ".ttf" || ext == ".otf") return new Font { name = file };
                if (ext == ".wav" || ext == ".ogg" || ext == ".mp3") return new AudioClip { name = file };
            }
            return null;
        }
    }

    public static class PlayerPrefs
    {
        public static string file = "PlayerPrefs.txt";
        static Dictionary<string, string> prefs;

        static Dictionary<string, string> Prefs()
        {
            if (prefs != null) return prefs;
            prefs = new Dictionary<string, string>();
            if (File.Exists(file))
                foreach (string line in File.ReadAllLines(file))
                {
                    int i = line.IndexOf('=');
                    if (i > 0) prefs[Uri.UnescapeDataString(line.Substring(0, i))] = Uri.UnescapeDataString(line.Substring(i + 1));
                }
            return prefs;
        }

        public static void Reload() { prefs = null; }
        public static string GetString(string key, string defaultValue = "") { string v; return Prefs().TryGetValue(key, out v) ? v : defaultValue; }
        public static void SetString(string key, string value) { Prefs()[key] = value ?? ""; }
        public static int GetInt(string key, int defaultValue = 0) { int v; return int.TryParse(GetString(key, ""), out v) ? v : defaultValue; }
        public static void SetInt(string key, int value) { SetString(key, value.ToString()); }

        public static void Save()
        {
            List<string> lines = new List<string>();
            foreach (KeyValuePair<string, string> p in Prefs()) lines.Add(Uri.EscapeDataString(p.Key) + "=" + Uri.EscapeDataString(p.Value));
            File.WriteAllLines(file, lines);
        }
    }

    public class WWW : IDisposable
    {
        static HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
        public string url, error;
        public byte[] bytes = new byte[0];
        /// <summary>
        /// Fixed at true because the constructor blocks until the reply is in; Unity's WWW starts
        /// at false and finishes in the background.
        /// </summary>
        public bool isDone = true;

        public WWW(string url) : this(url, null) { }

        // the request is done here, before the first yield, so runs are deterministic
        public WWW(string url, WWWForm form)
        {
            this.url = url;
            try
            {
                if (url.StartsWith("file://")) bytes = File.ReadAllBytes(url.Substring(7));
                else
                {
                    HttpResponseMessage r = (form == null ? client.GetAsync(url) : client.PostAsync(url, new FormUrlEncodedContent(form.fields))).Result;
                    bytes = r.Content.ReadAsByteArrayAsync().Result;
                    if (!r.IsSuccessStatusCode) error = (int)r.StatusCode + " " + r.ReasonPhrase;
                }
            }
            catch (Exception e)
            {
                error = e.InnerException is HttpRequestException || e is HttpRequestException ? "couldn't connect to host" : e.Message;
            }
        }

        public string text { get { return System.Text.Encoding.UTF8.GetString(bytes); } }
        public Texture2D texture { get { Texture2D t = new Texture2D(1, 1); t.LoadImage(bytes); return t; } }
        public void LoadImageIntoTexture(Texture2D t) { t.LoadImage(bytes); }
        public static string EscapeURL(string s) { return Uri.EscapeDataString(s).Replace("%20", "+"); }
        public void Dispose() { }
    }

    // the fields of a POST
    public class WWWForm
    {
        public Dictionary<string, string> fields = new Dictionary<string, string>();
        public void AddField(string name, string value) { fields[name] = value; }
    }

    public enum RuntimePlatform
    {
        OSXEditor, OSXPlayer, WindowsPlayer, OSXWebPlayer, WindowsWebPlayer, WindowsEditor,
        IPhonePlayer, Android, LinuxPlayer, WebGLPlayer, XboxOne
    }

    public enum SystemLanguage { English, German }

    public static class Application
    {
        public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
        public static SystemLanguage systemLanguage = SystemLanguage.German;
        public static bool isWebPlayer = false;
        public static string dataPath = Path.Combine(AppContext.BaseDirectory, "Data");
        public static string persistentDataPath = Directory.GetCurrentDirectory();
        public static void LoadLevel(string name) { Engine.LoadScene(name); }
        // Unity writes the PlayerPrefs when the application quits
        public static void Quit() { Engine.quit = true; PlayerPrefs.Save(); }
        /// <summary>
        /// This only logs the URL; Unity opens it in the device's browser.
        /// </summary>
        public static void OpenURL(string url) { Debug.Log("OpenURL: " + url); }
        public static void ExternalEval(string script) { Debug.Log("ExternalEval: " + script); }
    }

    public static class Screen
    {
        public static int width = 480, height = 800;
        public static float dpi = 160;
        public static void SetResolution(int w, int h, bool fullscreen) { width = w; height = h; }
    }

    public class Camera : Behaviour
    {
        public Color backgroundColor;
        public static Camera main = new Camera();
    }

    public enum TouchScreenKeyboardType { Default, URL }

    // no on-screen keyboard of the device on this platform
    public class TouchScreenKeyboard
    {
        public string text = "";
        public static bool visible = false;
        public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType type, bool autocorrection = true, bool multiline = false, bool secure = false, bool alert = false, string placeholder = "")
        {
            return new TouchScreenKeyboard { text = text };
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string name) { Engine.LoadScene(name); }
    }
}
