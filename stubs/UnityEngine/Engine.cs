// Stand-in for the Unity player loop: the host (example, tests) registers scenes and prefabs, then runs frames.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal class Timer { public MonoBehaviour target; public string method; public float due, repeat; }
        internal static List<Timer> timers = new List<Timer>();
        public static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        public static Dictionary<string, Func<GameObject>> prefabs = new Dictionary<string, Func<GameObject>>();

        public static IEnumerable<GameObject> Objects { get { return GameObject.all.ToArray(); } }

        public static void Frame(float deltaTime)
        {
            Time.deltaTime = deltaTime * Time.timeScale;
            Time.time += Time.deltaTime;
            Input.BeginFrame();
            foreach (Timer t in timers.Where(t => t.due <= Time.time).OrderBy(t => t.due).ToArray())
            {
                if (!timers.Contains(t)) continue;
                if (t.repeat > 0) t.due += t.repeat; else timers.Remove(t);
                if (t.target) t.target.Send(t.method);
            }
            // Bodies only integrate gravity and velocity once per frame: nothing collides and no
            // collision or trigger message is sent, unlike Unity's fixed-step physics.
            foreach (Rigidbody rb in Components<Rigidbody>())
            {
                if (rb.isKinematic) continue;
                if (rb.useGravity) rb.velocity += new Vector3(0, -9.81f, 0) * Time.deltaTime;
                rb.transform.position += rb.velocity * Time.deltaTime;
            }
            // A click is handled by an OnGUI pass of its own before the one that draws, as Unity's mouse event and repaint.
            foreach (string message in GUI.clicked == null ? new[] { "Update", "OnGUI" } : new[] { "Update", "OnGUI", "OnGUI" })
            {
                GUI.drawn.Clear();
                foreach (MonoBehaviour mb in Components<MonoBehaviour>())
                {
                    if (!mb || !mb.enabled || !mb.gameObject.activeInHierarchy) continue;
                    if (!mb.started) { mb.started = true; mb.Send("Start"); }
                    mb.Send(message);
                }
            }
            Input.touches = new Touch[0];
            GUI.clicked = null;
        }

        public static void Run(float seconds, float step = 0.02f)
        {
            for (float t = 0; t < seconds - 1e-4f; t += step) Frame(step);
        }

        public static T[] Components<T>() where T : Component
        {
            return GameObject.all.ToArray().SelectMany(go => go.components.OfType<T>()).ToArray();
        }

        public static void SendToAll(string message, params object[] args)
        {
            foreach (MonoBehaviour mb in Components<MonoBehaviour>()) mb.Send(message, args);
        }

        // A clean world: every static of the engine and of the game's code back to its first value.
        public static void Reset()
        {
            foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies()
                .Where(a => a == typeof(Engine).Assembly || a.GetReferencedAssemblies().Any(r => r.Name == "UnityEngine")))
                foreach (Type t in a.GetTypes().Where(t => !t.ContainsGenericParameters && !t.Name.Contains("<")))
                {
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (!f.IsLiteral && !f.IsInitOnly && !f.Name.Contains("<")) f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
                    if (t.TypeInitializer == null) continue;
                    // Reflection runs a type initializer only once: call it again through a dynamic method.
                    System.Reflection.Emit.DynamicMethod rerun = new System.Reflection.Emit.DynamicMethod("cctor", null, Type.EmptyTypes, t.Module, true);
                    System.Reflection.Emit.ILGenerator il = rerun.GetILGenerator();
                    il.Emit(System.Reflection.Emit.OpCodes.Call, t.TypeInitializer);
                    il.Emit(System.Reflection.Emit.OpCodes.Ret);
                    rerun.Invoke(null, null);
                }
        }
    }

    public static class Time
    {
        public static float deltaTime;
        public static float time;
        public static float timeScale = 1;
    }

    public enum KeyCode { None, Space, Escape, LeftShift }
    public enum TouchPhase { Began, Moved, Ended, Canceled }

    public struct Touch
    {
        public Vector2 position;
        public TouchPhase phase;
    }

    public static class Input
    {
        public static Dictionary<string, float> axes = new Dictionary<string, float>();
        public static HashSet<KeyCode> held = new HashSet<KeyCode>();
        public static Touch[] touches = new Touch[0];
        static HashSet<KeyCode> previous = new HashSet<KeyCode>(), down = new HashSet<KeyCode>();

        internal static void BeginFrame()
        {
            down = new HashSet<KeyCode>(held.Except(previous));
            previous = new HashSet<KeyCode>(held);
        }

        /// <summary>
        /// An axis never set reads 0 here, where Unity throws for an axis name not defined in its
        /// input settings.
        /// </summary>
        public static float GetAxis(string axisName) { float v; return axes.TryGetValue(axisName, out v) ? v : 0; }
        public static bool GetKey(KeyCode key) { return held.Contains(key); }
        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
    }

    public static class Screen
    {
        public static int width = 800;
        public static int height = 480;
    }

    public static class GUI
    {
        public static List<string> drawn = new List<string>();
        public static string clicked;

        public static void Box(Rect position, string text) { drawn.Add(text); }

        public static bool Button(Rect position, string text)
        {
            drawn.Add("[" + text + "]");
            if (clicked != text && clicked != text.Replace("\n", " ")) return false;
            clicked = null;
            return true;
        }

        /// <summary>
        /// maxLength is ignored and the text comes back unchanged, since nothing is ever typed
        /// here; Unity returns the edited, clipped text.
        /// </summary>
        public static string TextField(Rect position, string text, int maxLength) { drawn.Add(text); return text; }
    }

    public static class Gizmos
    {
        public static List<string> drawn = new List<string>();
        public static void DrawLine(Vector3 from, Vector3 to) { drawn.Add("line " + from + " " + to); }
        public static void DrawWireSphere(Vector3 center, float radius) { drawn.Add("sphere " + center); }
    }

    public static class Application
    {
        public static string loadedLevelName;

        public static void LoadLevel(string name)
        {
            foreach (GameObject go in GameObject.all.Where(g => g.transform.parent == null && !g.kept).ToArray()) Object.Destroy(go);
            Engine.timers.RemoveAll(t => !t.target);
            loadedLevelName = name;
            Engine.scenes[name]();
        }
    }
}
