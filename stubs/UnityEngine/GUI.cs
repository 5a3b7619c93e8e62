// Stand-in for the Unity engine (not Unity): immediate-mode GUI that records what each frame draws
// (kind, rect, text) for the host to print, answers this frame's click and takes typed text into the focused field.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

    public class GUIStyleState
    {
        public Texture2D background;
        public Color textColor = Color.black;
    }

    public class GUIStyle
    {
        public GUIStyleState normal = new GUIStyleState(), hover = new GUIStyleState(), active = new GUIStyleState(),
            onNormal = new GUIStyleState();
        public RectOffset border = new RectOffset(), margin = new RectOffset(), padding = new RectOffset(), overflow = new RectOffset();
        public Font font;
        public int fontSize;
        public TextAnchor alignment;
        public bool wordWrap, stretchWidth;
        public float fixedWidth;
    }

    public class GUISkin : Object
    {
        public GUIStyle label = new GUIStyle(), box = new GUIStyle(), button = new GUIStyle(), textField = new GUIStyle(),
            window = new GUIStyle(), verticalScrollbar = new GUIStyle(), verticalScrollbarThumb = new GUIStyle();
    }

    public class Event
    {
        public bool isMouse;
        public Vector2 delta;
        public static Event current = new Event();
    }

    public class GUILayoutOption
    {
        internal bool isWidth;
        internal float value;
    }

    public static class GUIUtility
    {
        /// <summary>
        /// Both pivot helpers are empty, so the recorded rects stay unscaled and unrotated; Unity
        /// changes GUI.matrix with them.
        /// </summary>
        public static void ScaleAroundPivot(Vector2 scale, Vector2 pivot) { }
        public static void RotateAroundPivot(float angle, Vector2 pivot) { }
    }

    public static class GUI
    {
        public class Drawn
        {
            public string kind, text;
            public Rect rect;
            public override string ToString() { return kind + " (" + Math.Round(rect.x) + "," + Math.Round(rect.y) + "," + Math.Round(rect.width) + "," + Math.Round(rect.height) + ") " + text; }
        }

        // a coordinate space: a layout area, scroll view, window or horizontal row
        internal class Group
        {
            public float ox, oy, width, cx, cy, rowHeight, fixedHeight;
            public bool horizontal;
            public Rect clip;
        }

        public delegate void WindowFunction(int id);

        static GUISkin defaultSkin = new GUISkin();
        static GUISkin currentSkin = defaultSkin;
        public static GUISkin skin { get { return currentSkin; } set { currentSkin = value ?? defaultSkin; } }
        public static Color color = Color.white;
        public static int depth;
        public static Matrix4x4 matrix;

        public static List<Drawn> drawn = new List<Drawn>();
        internal static Stack<Group> groups = new Stack<Group>();
        internal static Rect lastRect;
        static Rect? focused;
        static bool clickTaken;
        // Unity's button answers a press that began on it: only a button the user saw last frame takes this frame's click
        static HashSet<Rect> buttonsBefore = new HashSet<Rect>(), buttonsNow = new HashSet<Rect>();

        internal static void BeginFrame()
        {
            if (Input.ClickPoint() != null && !clickTaken) focused = null;
            clickTaken = false;
            buttonsBefore = buttonsNow;
            buttonsNow = new HashSet<Rect>();
            drawn = new List<Drawn>();
            groups.Clear();
            groups.Push(new Group { width = Screen.width, clip = new Rect(0, 0, Screen.width, Screen.height) });
        }

        internal static Rect Abs(Rect r)
        {
            Group g = groups.Peek();
            return new Rect(r.x + g.ox, r.y + g.oy, r.width, r.height);
        }

        static bool Visible(Rect abs)
        {
            Rect c = groups.Peek().clip;
            return abs.x < c.xMax && abs.xMax > c.x && abs.y < c.yMax && abs.yMax > c.y;
        }

        internal static Rect Record(string kind, Rect r, string text)
        {
            Rect abs = Abs(r);
            if (Visible(abs)) drawn.Add(new Drawn { kind = kind, rect = abs, text = text ?? "" });
            return abs;
        }

        internal static bool Clicked(Rect abs)
        {
            Vector2? p = Input.ClickPoint();
            return p != null && abs.Contains(p.Value) && groups.Peek().clip.Contains(p.Value);
        }

        public static void DrawTexture(Rect r, Texture t)
        {
            if (t != null) Record("texture", r, t.name);
        }

        public static void Label(Rect r, string text) { Record("label", r, text); }
        public static void Box(Rect r, string text) { Record("box", r, text); }
        public static void Box(Rect r, Texture t) { if (t != null) Record("texture", r, t.name); }
        public static bool Button(Rect r, string text) { return Pressed(Record("button", r, text)); }

        internal static bool Pressed(Rect abs)
        {
            buttonsNow.Add(abs);
            return Clicked(abs) && buttonsBefore.Contains(abs);
        }

        public static string TextField(Rect r, string text) { return TextField(r, text, -1); }

        public static string TextField(Rect r, string text, int maxLength)
        {
            return Field("field", r, text ?? "", maxLength, null);
        }

        public static string PasswordField(Rect r, string text, char mask)
        {
            return Field("password", r, text ?? "", -1, mask);
        }

        static string Field(string kind, Rect r, string text, int maxLength, char? mask)
        {
            Rect abs = Abs(r);
            if (Clicked(abs)) { focused = abs; clickTaken = true; }
            if (focused == abs)
            {
                if (Input.GetKeyDown("backspace") && text.Length > 0) text = text.Substring(0, text.Length - 1);
                text += Input.inputString;
                if (maxLength >= 0 && text.Length > maxLength) text = text.Substring(0, maxLength);
            }
            Record(kind + (focused == abs ? "*" : ""), r, mask == null ? text : new string(mask.Value, text.Length));
            return text;
        }

        public static Rect Window(int id, Rect r, WindowFunction func, string title)
        {
            Rect abs = Record("window", r, title);
            groups.Push(new Group { ox = abs.x, oy = abs.y, width = abs.width, clip = abs });
            try { func(id); }
            finally { groups.Pop(); }
            return r;
        }

        /// <summary>
        /// Empty here; Unity moves that window in front of the others.
        /// </summary>
        public static void BringWindowToFront(int id) { }
    }

    public static class GUILayoutUtility
    {
        public static Rect GetLastRect() { return GUI.lastRect; }
    }

    public static class GUILayout
    {
        public static GUILayoutOption Width(float w) { return new GUILayoutOption { isWidth = true, value = w }; }
        public static GUILayoutOption Height(float h) { return new GUILayoutOption { value = h }; }

        static float? Get(GUILayoutOption[] options, bool width)
        {
            float? v = null;
            if (options != null) foreach (GUILayoutOption o in options) if (o.isWidth == width) v = o.value;
            return v;
        }

        // the next rect of the current group, in its own coordinates
        static Rect Next(GUILayoutOption[] options)
        {
            GUI.Group g = GUI.groups.Peek();
            float w = Get(options, true) ?? (g.horizontal ? 100 : g.width - g.cx);
            // A control without Height is 24 high; without Width it is 100 wide in a row and
            // otherwise takes the rest of the width. Unity sizes it from its style and content.
            float h = Get(options, false) ?? (g.horizontal && g.fixedHeight > 0 ? g.fixedHeight : 24);
            Rect r = new Rect(g.cx, g.cy, w, h);
            if (g.horizontal) { g.cx += w; g.rowHeight = Math.Max(g.rowHeight, h); }
            else g.cy += h;
            GUI.lastRect = r;
            return r;
        }

        public static void BeginArea(Rect r)
        {
            Rect abs = GUI.Abs(r);
            GUI.groups.Push(new GUI.Group { ox = abs.x, oy = abs.y, width = r.width, clip = abs });
        }

        public static void EndArea() { GUI.groups.Pop(); }

        // content heights of last frame's scroll views, by view rect: a position past the end is clamped, as Unity does
        static Dictionary<Rect, float> contentHeight = new Dictionary<Rect, float>();

        public static Vector2 BeginScrollView(Vector2 position, bool alwaysHorizontal, bool alwaysVertical, params GUILayoutOption[] options)
        {
            GUI.Group g = GUI.groups.Peek();
            Rect view = new Rect(g.ox + g.cx, g.oy + g.cy, g.width - g.cx, g.clip.yMax - (g.oy + g.cy));
            float content;
            contentHeight.TryGetValue(view, out content);
            // The bound comes from last frame's content height, so on a view's first frame the
            // content is 0 and any position clamps to 0. On later frames, with 300 of content in a
            // view 200 high, a position of 150 becomes 100. Unity measures the content in the same
            // frame.
            position.y = Math.Max(0, Math.Min(position.y, content - view.height));
            GUI.groups.Push(new GUI.Group { ox = view.x, oy = view.y - position.y, width = view.width, clip = view });
            return position;
        }

        public static void EndScrollView()
        {
            GUI.Group g = GUI.groups.Pop();
            contentHeight[g.clip] = g.cy;
        }

        /// <summary>
        /// The style name is ignored here; Unity draws the row with that style.
        /// </summary>
        public static void BeginHorizontal(string style, params GUILayoutOption[] options) { BeginHorizontal(options); }

        public static void BeginHorizontal(params GUILayoutOption[] options)
        {
            GUI.Group g = GUI.groups.Peek();
            GUI.groups.Push(new GUI.Group { ox = g.ox, oy = g.oy, width = g.width, cx = g.cx, cy = g.cy, clip = g.clip, horizontal = true, fixedHeight = Get(options, false) ?? 0 });
        }

        public static void EndHorizontal()
        {
            GUI.Group row = GUI.groups.Pop();
            GUI.Group g = GUI.groups.Peek();
            float h = Math.Max(row.rowHeight, row.fixedHeight);
            GUI.lastRect = new Rect(g.cx, g.cy, row.cx - g.cx, h);
            if (g.horizontal) { g.cx = row.cx; g.rowHeight = Math.Max(g.rowHeight, h); }
            else g.cy += h;
        }

        /// <summary>
        /// This adds no space, where Unity inserts space that fills the free room of the row or
        /// column.
        /// </summary>
        public static void FlexibleSpace() { }

        public static void Box(string text, params GUILayoutOption[] options) { GUI.Record("box", Next(options), text); }
        public static void Box(Texture t, params GUILayoutOption[] options) { Rect r = Next(options); if (t != null) GUI.Record("texture", r, t.name); }
        public static void Label(string text, params GUILayoutOption[] options) { GUI.Record("label", Next(options), text); }
        public static bool Button(string text, params GUILayoutOption[] options) { return GUI.Pressed(GUI.Record("button", Next(options), text)); }
    }
}
