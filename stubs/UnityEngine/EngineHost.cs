// Stand-in for the Unity engine (not the engine itself): the frame loop, the clock, coroutines,
// destruction, and the host side that the example and the tests drive (steps, keys, prefabs and
// the record of what was played, loaded or quit).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class EngineHost
    {
        /// <summary>The fixed length of one frame, in seconds.</summary>
        public const float FrameTime = 0.02f;

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        private static readonly List<(Object obj, double at)> destroyQueue = new List<(Object, double)>();
        private static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
        private static bool running;

        internal static int frame;
        internal static double time, realtime;
        internal static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>();
        private static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>(), holding = new HashSet<KeyCode>();

        /// <summary>Clips played, as "clip name" for AudioSource.Play or PlayClipAtPoint.</summary>
        public static readonly List<string> Played = new List<string>();
        /// <summary>Scenes asked for with SceneManager.LoadScene, in order.</summary>
        public static readonly List<string> LoadedScenes = new List<string>();
        /// <summary>What Debug.Log printed, and the exceptions scripts threw (logged, as in the engine).</summary>
        public static readonly List<string> Log = new List<string>(), Errors = new List<string>();
        public static bool QuitCalled { get; internal set; }
        /// <summary>Written to the console as it happens when set (the example sets it).</summary>
        public static Action<string> Echo;

        /// <summary>Clears the scene, the clock, the keys and the records: a fresh engine.</summary>
        public static void Reset(string activeScene = "")
        {
            foreach (var g in objects) { g.destroyed = true; foreach (var c in g.components) c.destroyed = true; }
            objects.Clear(); coroutines.Clear(); destroyQueue.Clear();
            held.Clear(); down.Clear(); pressed.Clear(); holding.Clear();
            Played.Clear(); LoadedScenes.Clear(); Log.Clear(); Errors.Clear();
            Physics.Reset();
            QuitCalled = false; Echo = null; running = false;
            frame = 0; time = realtime = 0; Time.timeScale = 1f;
            Screen.width = Screen.height = 0;
            SceneManagement.SceneManager.active = activeScene;
            // Seeding with 0 on every reset makes each run give the same random numbers, while the
            // engine seeds its generator differently at each start.
            Random.InitState(0);
        }

        /// <summary>Makes an object outside the scene, to be copied in by Instantiate.</summary>
        public static GameObject Prefab(string name) => new GameObject(name, true);

        /// <summary>The key goes down in the next frame and is up again after it.</summary>
        public static void Press(KeyCode key) { pressed.Add(key); }
        /// <summary>The key goes down in the next frame and stays held until Release.</summary>
        public static void Hold(KeyCode key) { if (holding.Add(key)) pressed.Add(key); }
        public static void Release(KeyCode key) { holding.Remove(key); }

        /// <summary>Runs whole frames for about that many seconds.</summary>
        public static void Run(float seconds)
        {
            int frames = (int)Math.Round(seconds / FrameTime);
            for (int i = 0; i < frames; i++) Step();
        }

        /// <summary>One frame: Start, FixedUpdate, physics, Update, coroutines, LateUpdate, destruction.</summary>
        public static void Step(int frames = 1)
        {
            for (int i = 0; i < frames; i++) StepOnce();
        }

        private static void StepOnce()
        {
            running = true;
            frame++;
            realtime += FrameTime;
            time += FrameTime * Time.timeScale;
            down.Clear(); down.UnionWith(pressed); pressed.Clear();
            held.Clear(); held.UnionWith(holding); held.UnionWith(down);
            AwakeReady();
            CallStarts();
            // FixedUpdate runs exactly once per frame here, followed by one physics step. The
            // engine runs it zero or more times a frame, as many fixed steps as fit into the time
            // that has passed.
            Broadcast("FixedUpdate");
            Physics.Simulate();
            CallStarts();
            Broadcast("Update");
            RunCoroutines();
            Broadcast("LateUpdate");
            DestroyDue();
        }

        internal static IEnumerable<GameObject> Live() => objects.Where(g => g.InScene && g.activeInHierarchy).ToList();

        private static IEnumerable<MonoBehaviour> LiveBehaviours() =>
            Live().SelectMany(g => g.components.OfType<MonoBehaviour>()).Where(b => !b.destroyed).ToList();

        internal static MethodInfo FindMethod(Type type, string name, int parameters)
        {
            var key = (type, name, parameters);
            if (methods.TryGetValue(key, out var found)) return found;
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && found == null; t = t.BaseType)
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == parameters);
            return methods[key] = found;
        }

        /// <summary>Calls a message on a behaviour, logging what it throws as the engine does.</summary>
        internal static void Call(MonoBehaviour b, string name, params object[] args)
        {
            MethodInfo m = FindMethod(b.GetType(), name, args.Length);
            if (m == null) return;
            try { m.Invoke(b, args.Length == 0 ? null : args); }
            catch (TargetInvocationException e) { Report(e.InnerException); }
        }

        internal static void Report(Exception e)
        {
            Errors.Add(e.ToString());
            Echo?.Invoke("error: " + e.Message);
        }

        private static void Broadcast(string message)
        {
            foreach (var b in LiveBehaviours())
                if (b.started && b.enabled && !b.destroyed && b.gameObject.activeInHierarchy) Call(b, message);
        }

        internal static void AwakeReady(bool force = false)
        {
            if (!running && !force) return;
            foreach (var b in LiveBehaviours().Where(b => !b.awoken))
            {
                b.awoken = true;
                Call(b, "Awake");
            }
        }

        private static void CallStarts()
        {
            foreach (var b in LiveBehaviours().Where(b => b.awoken && !b.started && b.enabled))
            {
                b.started = true;
                Call(b, "Start");
            }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name)
        {
            var c = new Coroutine { owner = owner, methodName = name };
            c.stack.Push(routine);
            coroutines.Add(c);
            Advance(c);
            return c;
        }

        // Runs a coroutine up to its next yield and works out what it waits for.
        private static void Advance(Coroutine c)
        {
            while (!c.done)
            {
                IEnumerator top = c.stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { Report(e); more = false; c.done = true; }
                if (c.done) break;
                if (!more)
                {
                    c.stack.Pop();
                    if (c.stack.Count == 0) { c.done = true; break; }
                    continue;
                }
                object y = top.Current;
                if (y is IEnumerator nested) { c.stack.Push(nested); continue; }
                c.waitingFor = y;
                c.resumeFrame = frame + 1;
                if (y is WaitForSeconds w) c.resumeAt = time + w.seconds;
                if (y is WaitForSecondsRealtime r) c.resumeAt = realtime + r.seconds;
                return;
            }
            coroutines.Remove(c);
        }

        private static void RunCoroutines()
        {
            foreach (var c in coroutines.ToList())
            {
                if (c.done) { coroutines.Remove(c); continue; }
                if (frame < c.resumeFrame) continue;
                bool ready = c.waitingFor switch
                {
                    WaitForSeconds _ => time >= c.resumeAt - 1e-6,
                    WaitForSecondsRealtime _ => realtime >= c.resumeAt - 1e-6,
                    Coroutine other => other.done,
                    _ => true,
                };
                if (ready) Advance(c);
            }
        }

        internal static void StopCoroutinesOfInactive()
        {
            foreach (var c in coroutines.Where(c => c.owner.destroyed || !c.owner.gameObject.activeInHierarchy)) c.done = true;
        }

        internal static void ScheduleDestroy(Object obj, float t) => destroyQueue.Add((obj, time + t));

        private static void DestroyDue()
        {
            foreach (var entry in destroyQueue.Where(e => e.at <= time + 1e-6).ToList())
            {
                destroyQueue.Remove(entry);
                if (entry.obj is GameObject g)
                {
                    foreach (Transform t in g.transform.Hierarchy().ToList())
                    {
                        t.gameObject.destroyed = true;
                        foreach (var c in t.gameObject.components) c.destroyed = true;
                        objects.Remove(t.gameObject);
                    }
                    g.transform.parent?.children.Remove(g.transform);
                }
                else if (entry.obj is Component c && !(c is Transform))
                {
                    c.destroyed = true;
                    c.gameObject.components.Remove(c);
                }
                else entry.obj.destroyed = true;
            }
            StopCoroutinesOfInactive();
        }
    }

    public static class Time
    {
        public static float time => (float)EngineHost.time;
        /// <summary>
        /// This is always the fixed 0.02 seconds times timeScale. In the engine it is the measured
        /// length of the last frame, so it varies from frame to frame.
        /// </summary>
        public static float deltaTime => EngineHost.FrameTime * timeScale;
        public static float timeScale = 1f;
    }

    public class YieldInstruction { }

    public class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    /// <summary>Waits on the unscaled clock.</summary>
    public class WaitForSecondsRealtime : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSecondsRealtime(float time) { seconds = time; }
    }

    public static class Debug
    {
        public static void Log(object message) { EngineHost.Log.Add(message?.ToString()); EngineHost.Echo?.Invoke(message?.ToString()); }
        /// <summary>
        /// Warnings go into the same Log list as plain messages, with nothing to mark them. The
        /// engine keeps them as a separate log type.
        /// </summary>
        public static void LogWarning(object message) => Log(message);
    }

    public static class Screen
    {
        /// <summary>
        /// These are plain fields that stay 0 until SetResolution. In the engine they are read-only
        /// and report the current window size.
        /// </summary>
        public static int width, height;
        /// <summary>
        /// The fullscreen argument is ignored here, while the engine applies it along with the
        /// size.
        /// </summary>
        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width; Screen.height = height;
        }
    }

    public static class Application
    {
        /// <summary>
        /// This only records the call and echoes it. The engine closes the running player, and
        /// ignores the call in the editor.
        /// </summary>
        public static void Quit() { EngineHost.QuitCalled = true; EngineHost.Echo?.Invoke("quit"); }
    }
}
