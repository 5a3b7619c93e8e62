// Stand-in for the Unity engine (not Unity): the input of one frame, set by the host before Engine.Tick.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public TouchPhase phase;
        public Vector2 deltaPosition;
    }

    public static class Input
    {
        static bool mouseDown;
        static HashSet<string> keys = new HashSet<string>();
        static HashSet<string> buttons = new HashSet<string>(), buttonsUp = new HashSet<string>();
        static Dictionary<string, float> axes = new Dictionary<string, float>();
        public static Vector3 mousePosition;
        public static string inputString = "";
        public static Touch[] touches = new Touch[0];
        public static int touchCount { get { return touches.Length; } }

        // a click at GUI point (x,y): Unity's mouse origin is bottom-left
        public static void Click(float x, float y)
        {
            mousePosition = new Vector3(x, Screen.height - y, 0);
            mouseDown = true;
        }

        public static void PressKey(string name) { keys.Add(name); }
        public static void PressButton(string name) { buttons.Add(name); }
        public static void ReleaseButton(string name) { buttonsUp.Add(name); }
        public static void Type(string text) { inputString += text; }
        public static void SetAxis(string name, float value) { axes[name] = value; }

        internal static void EndFrame()
        {
            mouseDown = false;
            keys.Clear();
            buttons.Clear();
            buttonsUp.Clear();
            axes.Clear();
            inputString = "";
        }

        /// <summary>
        /// Only button 0 ever reports a press in this stub, while Unity also reports buttons 1 and
        /// 2.
        /// </summary>
        public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown; }
        public static bool GetKeyDown(string name) { return name == "mouse 0" ? mouseDown : keys.Contains(name); }
        public static bool GetButtonDown(string name) { return buttons.Contains(name); }
        public static bool GetButtonUp(string name) { return buttonsUp.Contains(name); }
        /// <summary>
        /// Unknown axis names give 0 in this stub, while Unity throws for an axis that is not set
        /// up in its input manager.
        /// </summary>
        public static float GetAxis(string name) { float v; return axes.TryGetValue(name, out v) ? v : 0f; }

        // the GUI point of this frame's click, or null
        public static Vector2? ClickPoint() { return mouseDown ? new Vector2(mousePosition.x, Screen.height - mousePosition.y) : (Vector2?)null; }
    }
}
