// Stand-in for the Unity engine (not Unity): scenes of GameObjects with components, Awake/Start by reflection,
// fixed-step frames (Update, Invoke, coroutines, OnGUI), only the members the game's files use.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name = "";
        public override string ToString() { return name; }
        /// <summary>
        /// Empty here, so the object stays in the scene and its components keep getting Update and
        /// OnGUI; Unity removes it at the end of the frame.
        /// </summary>
        public static void Destroy(Object obj) { }
    }

    public class Component : Object
    {
        public GameObject gameObject;
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class YieldInstruction { }

    public class Coroutine : YieldInstruction
    {
        internal IEnumerator routine;
        internal object waitingFor;
        internal bool done;
    }

    public class WaitForSeconds : YieldInstruction
    {
        internal float until;
        public WaitForSeconds(float seconds) { until = Time.time + seconds; }
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(routine); }

        // calls the (private too) instance method by name after the delay in game time
        public void Invoke(string methodName, float time) { Engine.Invoke(this, methodName, time); }
        // drops this behaviour's pending Invokes
        public void CancelInvoke() { Engine.invokes.RemoveAll(i => i.target == this); }

        public static void print(object message) { Debug.Log(message); }
    }

    public class GameObject : Object
    {
        public List<Component> components = new List<Component>();
        public bool active = true;

        public GameObject(string name, params Type[] types)
        {
            this.name = name;
            foreach (Type t in types) AddComponent(t);
            // Registering is all that happens here: Awake and Start run only for objects present
            // when Load builds a scene, while Unity calls Awake at AddComponent and Start before
            // the component's first Update.
            Engine.objects.Add(this);
        }

        public Component AddComponent(Type t)
        {
            Component c = (Component)Activator.CreateInstance(t);
            c.gameObject = this;
            c.name = name;
            components.Add(c);
            return c;
        }

        public static GameObject Find(string name)
        {
            return Engine.objects.Find(o => o.name == name && o.active);
        }
    }

    // The player loop: the host registers scenes and calls Tick once a frame.
    public static class Engine
    {
        internal static List<GameObject> objects = new List<GameObject>();
        static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static List<Coroutine> coroutines = new List<Coroutine>();
        internal static List<(float at, MonoBehaviour target, Action call)> invokes = new List<(float at, MonoBehaviour target, Action call)>();
        static string pendingScene;
        public static bool quit;
        public static List<string> errors = new List<string>();

        public static void RegisterScene(string name, Action build) { scenes[name] = build; }

        // Application.LoadLevel: the new scene replaces the old one at the end of this frame
        public static void LoadScene(string name) { pendingScene = name; }

        // the player's first scene, loaded at once
        public static void Load(string name)
        {
            objects.Clear();
            coroutines.Clear();
            invokes.Clear();
            pendingScene = null;
            scenes[name]();
            foreach (Component c in AllComponents()) Call(c, "Awake");
            foreach (Component c in AllComponents()) Call(c, "Start");
        }

        static List<Component> AllComponents()
        {
            List<Component> list = new List<Component>();
            foreach (GameObject o in objects.ToArray())
                if (o.active) list.AddRange(o.components);
            return list;
        }

        static void Call(Component c, string message)
        {
            MethodInfo m = c.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            if (m == null) return;
            Run(() => m.Invoke(c, null));
        }

        static void Run(Action a)
        {
            try { a(); }
            catch (Exception e)
            {
                while (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
                errors.Add(e.ToString());
                Console.WriteLine("Exception: " + e);
            }
        }

        public static Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine c = new Coroutine { routine = routine };
            Step(c);
            if (!c.done) coroutines.Add(c);
            return c;
        }

        static void Step(Coroutine c)
        {
            c.done = true;
            Run(() =>
            {
                if (c.routine.MoveNext()) { c.waitingFor = c.routine.Current; c.done = false; }
            });
        }

        static bool Waiting(object w)
        {
            if (w is WaitForSeconds) return Time.time < ((WaitForSeconds)w).until;
            if (w is Coroutine) return !((Coroutine)w).done;
            return false;
        }

        public static void Invoke(MonoBehaviour target, string method, float delay)
        {
            MethodInfo m = target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            if (m == null) { Debug.Log("Invoke: no method " + method); return; }
            invokes.Add((Time.time + delay, target, () => m.Invoke(m.IsStatic ? null : target, null)));
        }

        // One frame: time, Update, due Invokes, coroutines, OnGUI; the input of this frame is set before.
        public static void Tick()
        {
            Time.time += Time.deltaTime;
            foreach (Component c in AllComponents()) Call(c, "Update");
            foreach (var inv in invokes.ToArray())
            {
                if (inv.at > Time.time) continue;
                invokes.Remove(inv);
                Run(inv.call);
            }
            foreach (Coroutine c in coroutines.ToArray())
            {
                if (c.done || Waiting(c.waitingFor)) continue;
                Step(c);
            }
            coroutines.RemoveAll(c => c.done);
            GUI.BeginFrame();
            // OnGUI runs once a frame here; Unity calls it at least twice a frame, for the layout
            // and the repaint events.
            foreach (Component c in AllComponents()) Call(c, "OnGUI");
            Input.EndFrame();
            if (pendingScene != null)
            {
                string s = pendingScene;
                pendingScene = null;
                Load(s);
            }
        }
    }

    public static class Time
    {
        public static float time;
        /// <summary>
        /// The step is fixed, so every Tick advances Time.time by a thirtieth of a second and a
        /// WaitForSeconds(1) resumes about 30 Ticks later; Unity measures the real frame time.
        /// </summary>
        public static float deltaTime = 1f / 30f;
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
    }
}
