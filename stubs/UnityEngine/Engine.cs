// Stand-in for the Unity engine, which can't run here: the frame loop over game time, scene
// loading, coroutines and invokes, input, time and the few engine services the scripts call.
// It is not the engine's code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>What the engine runs: the loaded scene's objects, and the frames that drive them.</summary>
    public static class Engine
    {
        internal sealed class Task
        {
            public Component owner;
            public double due;
            public int frame;
            public IEnumerator routine;
            public string method;
            public float repeat;
        }

        public static readonly List<GameObject> objects = new List<GameObject>();
        /// <summary>What happened since it was last cleared: scenes loaded, triggers, sounds, quit.</summary>
        public static readonly List<string> log = new List<string>();
        public static string scene;
        public static bool quit;

        internal static readonly List<Task> tasks = new List<Task>();
        internal static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        internal static double time;
        static int frameCount;
        static bool inFrame, loading;
        static string pending;
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>One frame: input for it, Start where due, Update, then the invokes, coroutines and clip ends whose time has come.</summary>
        public static void Frame(float deltaTime, KeyCode key = KeyCode.None, bool click = false)
        {
            frameCount++;
            time += deltaTime;
            Time.deltaTime = deltaTime;
            Input.key = key;
            Input.click = click;
            inFrame = true;
            foreach (var b in Active())
                if (b.awoken && !b.started && Live(b))
                {
                    b.started = true;
                    Send(b, "Start");
                }
            foreach (var b in Active())
                if (b.started && Live(b))
                    Send(b, "Update");
            foreach (var t in tasks.ToArray())
            {
                if (t.due > time || t.frame == frameCount || !tasks.Contains(t))
                    continue;
                if (t.owner.destroyed)
                    tasks.Remove(t);
                else if (t.routine != null)
                    Resume(t);
                else if (t.repeat > 0)
                {
                    t.due += t.repeat;
                    Send(t.owner, t.method);
                }
                else
                {
                    // A clip's end event: sent to each behaviour on the animator's object.
                    tasks.Remove(t);
                    foreach (var b in t.owner.gameObject.components.OfType<MonoBehaviour>().ToList())
                        Send(b, t.method);
                }
            }
            inFrame = false;
            Input.key = KeyCode.None;
            Input.click = false;
            if (pending != null)
            {
                var name = pending;
                pending = null;
                Load(name);
            }
        }

        static MonoBehaviour[] Active() =>
            objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<MonoBehaviour>().ToArray();

        static bool Live(MonoBehaviour b) => !b.destroyed && b.enabled && b.gameObject.activeInHierarchy;

        internal static Task Add(Task t)
        {
            t.frame = frameCount;
            tasks.Add(t);
            return t;
        }

        internal static void Resume(Task t)
        {
            t.frame = frameCount;
            if (!t.routine.MoveNext())
                tasks.Remove(t);
            else
                t.due = time + (t.routine.Current is WaitForSeconds wait ? wait.seconds : 0);
        }

        internal static void After(Component owner, float seconds, string method) =>
            Add(new Task { owner = owner, due = time + seconds, method = method });

        /// <summary>Calls the named method of the behaviour, public or not, if it has one.</summary>
        static void Send(Component target, string method)
        {
            var key = (target.GetType(), method);
            if (!methods.TryGetValue(key, out var info))
                methods[key] = info = key.Item1.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            info?.Invoke(target, null);
        }

        /// <summary>Awake, once, for each behaviour on an active object; none while a scene is being built.</summary>
        internal static void AwakenActive()
        {
            if (loading)
                return;
            foreach (var b in Active())
                if (!b.awoken && !b.destroyed)
                {
                    b.awoken = true;
                    Send(b, "Awake");
                }
        }

        internal static void LoadScene(string name)
        {
            if (inFrame)
                pending = name;
            else
                Load(name);
        }

        static void Load(string name)
        {
            foreach (var o in objects)
                o.Kill();
            objects.Clear();
            tasks.Clear();
            scene = name;
            log.Add("loaded " + name);
            loading = true;
            try
            {
                builders[name]();
            }
            finally
            {
                loading = false;
            }
            AwakenActive();
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
    }

    public enum KeyCode { None, Return, KeypadEnter, Space }

    public static class Input
    {
        internal static KeyCode key;
        internal static bool click;

        public static bool GetKeyDown(KeyCode k) => k != KeyCode.None && k == key;

        public static bool GetMouseButtonDown(int button) => button == 0 && click;
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public static class Application
    {
        public static void Quit()
        {
            Engine.quit = true;
            Engine.log.Add("quit");
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>The program registers how each scene is built, as the engine's scene files would hold it.</summary>
        public static void Register(string sceneName, Action build) => Engine.builders[sceneName] = build;

        /// <summary>Takes effect at the end of the frame when a script calls it, at once otherwise.</summary>
        public static void LoadScene(string sceneName) => Engine.LoadScene(sceneName);
    }
}
