// Stand-in for the Unity host program: the level registry, level loads, the frame loop, script
// messages and coroutines, time and application. A plain stand-in; the caller drives it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>The host's part: the caller registers levels, loads one and runs frames.</summary>
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new();
        internal static readonly List<Coroutine> routines = new();
        internal static readonly List<(Object o, float t)> destroys = new();
        static readonly Dictionary<int, (string name, Action build)> levels = new();
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new();
        static bool loading;
        internal static int? pendingLevel;
        internal static int frame;

        internal static List<GameObject> Scene => objects.Where(o => o.inScene && o.activeInHierarchy).ToList();
        static List<MonoBehaviour> Scripts => Scene.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();

        /// <summary>Empties the scene, the level registry, time and input.</summary>
        public static void Reset()
        {
            objects.Clear(); routines.Clear(); destroys.Clear(); levels.Clear();
            pendingLevel = null; frame = 0;
            Time.Reset(); Input.Reset(); GUI.Reset();
            RenderSettings.fog = false;
            Application.loadedLevel = 0; Application.loadedLevelName = "";
        }

        /// <summary>Registers the code that builds level index, as its scene would hold it.</summary>
        public static void Level(int index, string name, Action build) => levels[index] = (name, build);

        /// <summary>Marks an object as a prefab: kept out of the scene, copied by Instantiate.</summary>
        public static GameObject Prefab(GameObject go)
        {
            go.prefab = true;
            return go;
        }

        /// <summary>Starts the game at level index: builds it and wakes it.</summary>
        public static void Load(int index) => Load(index, false);

        /// <summary>Destroys the scene, builds level index, wakes it and, for Application.LoadLevel, sends OnLevelWasLoaded.</summary>
        static void Load(int index, bool loadLevel)
        {
            foreach (var o in objects.Where(o => o.inScene).ToList()) Remove(o);
            routines.Clear(); destroys.Clear(); pendingLevel = null;
            levels.TryGetValue(index, out var level);
            loading = true;
            try { level.build?.Invoke(); } finally { loading = false; }
            Application.loadedLevel = index;
            Application.loadedLevelName = level.name ?? "";
            foreach (var o in Scene) Wake(o);
            if (loadLevel)
                foreach (var b in Scripts) Send(b, "OnLevelWasLoaded", index);
        }

        /// <summary>Runs one frame of dt seconds, scaled by Time.timeScale.</summary>
        public static void Step(float dt)
        {
            frame++;
            Time.Advance(dt);
            Input.Advance();
            GUI.drawn.Clear();
            foreach (var b in Scripts.Where(b => b.enabled && b.woken && !b.started))
            {
                b.started = true;
                Send(b, "Start");
            }
            Physics.Step();
            Input.SendMouse();
            foreach (var b in Scripts.Where(b => b.enabled && b.started)) Send(b, "Update");
            Coroutine.StepAll();
            foreach (var b in Scripts.Where(b => b.enabled && b.started)) Send(b, "LateUpdate");
            foreach (var cam in Scene.SelectMany(o => o.components.OfType<Camera>()).Where(c => c.enabled).ToList())
            {
                Send(cam.gameObject, "OnPreRender");
                cam.renderedWithFog = RenderSettings.fog;
                Send(cam.gameObject, "OnPostRender");
            }
            foreach (var b in Scripts.Where(b => b.enabled && b.started)) Send(b, "OnGUI");
            GUI.click = null;
            foreach (var d in destroys.Where(d => d.t <= Time.time + 1e-4f).ToList())
            {
                destroys.Remove(d);
                if (d.o is GameObject go) Remove(go);
                else if (d.o is Component c) { c.destroyed = true; c.gameObject.components.Remove(c); }
            }
            if (pendingLevel is int next) Load(next, true);
        }

        /// <summary>Runs frames of step seconds for the given time.</summary>
        public static void Run(float seconds, float step = 0.02f)
        {
            for (int i = 0; i < (int)Math.Round(seconds / step); i++) Step(step);
        }

        static void Remove(GameObject go)
        {
            foreach (Transform child in go.transform) Remove(child.gameObject);
            go.destroyed = true;
            go.components.ForEach(c => c.destroyed = true);
            go.transform.parent?.children.Remove(go.transform);
            objects.Remove(go);
        }

        /// <summary>Awake, Main and OnEnable for scripts not yet woken, on an active scene object.</summary>
        internal static void Wake(GameObject go)
        {
            if (loading || !go.inScene || !go.activeInHierarchy) return;
            foreach (var b in go.components.OfType<MonoBehaviour>().Where(b => !b.woken).ToList())
            {
                b.woken = true;
                Send(b, "Awake");
                Send(b, "Main");
                if (b.enabled) Send(b, "OnEnable");
            }
            foreach (Transform child in go.transform) Wake(child.gameObject);
        }

        internal static void Send(GameObject go, string message, params object[] args)
        {
            foreach (var b in go.components.OfType<MonoBehaviour>().ToList()) Send(b, message, args);
        }

        internal static void Send(MonoBehaviour b, string message, params object[] args)
        {
            var key = (b.GetType(), message, args.Length);
            if (!methods.TryGetValue(key, out var m))
                methods[key] = m = b.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                    .FirstOrDefault(x => x.Name == message && x.GetParameters().Length == args.Length);
            if (m == null || b.destroyed) return;
            try
            {
                // Any message method that returns an IEnumerator is run here as a coroutine,
                // Update included, which Unity refuses to run as one.
                if (m.Invoke(b, args) is IEnumerator routine) b.StartCoroutine(routine);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
        }
    }

    /// <summary>A running coroutine; yields null, WaitForSeconds, an IEnumerator or a Coroutine.</summary>
    public sealed class Coroutine
    {
        MonoBehaviour owner;
        IEnumerator routine;
        Coroutine waitFor;
        float waitUntil;
        int lastFrame;
        bool done;

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine)
        {
            var c = new Coroutine { owner = owner, routine = routine };
            Engine.routines.Add(c);
            c.Advance();
            return c;
        }

        void Advance()
        {
            lastFrame = Engine.frame;
            waitFor = null;
            try
            {
                if (!routine.MoveNext()) { done = true; return; }
            }
            catch (Exception e)
            {
                done = true;
                Debug.LogException(e);
                return;
            }
            if (routine.Current is WaitForSeconds w) waitUntil = Time.time + w.seconds;
            else if (routine.Current is IEnumerator nested) waitFor = Start(owner, nested);
            else if (routine.Current is Coroutine c) waitFor = c;
        }

        internal static void StepAll()
        {
            foreach (var c in Engine.routines.ToList())
            {
                if (!c.owner) c.done = true;
                if (c.done || c.lastFrame == Engine.frame || (c.waitFor != null && !c.waitFor.done) || Time.time + 1e-4f < c.waitUntil) continue;
                c.Advance();
            }
            Engine.routines.RemoveAll(c => c.done);
        }
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public static class Time
    {
        static double now, real;

        public static float deltaTime { get; private set; }
        public static float time => (float)now;
        public static float realtimeSinceStartup => (float)real;
        public static float timeScale = 1;

        internal static void Reset() { now = real = 0; deltaTime = 0; timeScale = 1; }

        internal static void Advance(float dt)
        {
            deltaTime = dt * timeScale;
            now += deltaTime;
            real += dt;
        }
    }

    public static class Application
    {
        static readonly string folder = Path.Combine(Path.GetTempPath(), "safari-" + Environment.ProcessId);

        public static int loadedLevel { get; internal set; }
        public static string loadedLevelName { get; internal set; } = "";
        /// <summary>
        /// Always true in this stub, so code takes its editor branches.
        /// </summary>
        public static bool isEditor => true;
        /// <summary>As in the editor: the project folder's Assets; screenshots go to the project folder.</summary>
        public static string dataPath => Path.Combine(folder, "Assets");

        public static void LoadLevel(int index) => Engine.pendingLevel = index;

        /// <summary>Writes a blank grey PNG of the screen's size.</summary>
        public static void CaptureScreenshot(string filename)
        {
            // Unity captures the rendered frame once the frame ends; this stub writes a blank
            // image of the screen's size at once, into a temporary folder for this process rather
            // than the project folder.
            Directory.CreateDirectory(folder);
            var raw = new MemoryStream();
            using (var z = new ZLibStream(raw, CompressionLevel.Fastest, true))
                for (int y = 0; y < Screen.height; y++) z.Write(new byte[Screen.width + 1]);
            var png = new MemoryStream();
            png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
            Chunk(png, "IHDR", BigEndian(Screen.width).Concat(BigEndian(Screen.height)).Concat(new byte[] { 8, 0, 0, 0, 0 }).ToArray());
            Chunk(png, "IDAT", raw.ToArray());
            Chunk(png, "IEND", new byte[0]);
            File.WriteAllBytes(Path.Combine(folder, filename), png.ToArray());
        }

        static byte[] BigEndian(int v) => new[] { (byte)(v >> 24), (byte)(v >> 16), (byte)(v >> 8), (byte)v };

        static void Chunk(Stream s, string type, byte[] data)
        {
            var body = type.Select(ch => (byte)ch).Concat(data).ToArray();
            uint crc = 0xFFFFFFFF;
            foreach (var b in body)
            {
                crc ^= b;
                for (int k = 0; k < 8; k++) crc = (crc >> 1) ^ (0xEDB88320 & (uint)-(int)(crc & 1));
            }
            s.Write(BigEndian(data.Length));
            s.Write(body);
            s.Write(BigEndian((int)~crc));
        }
    }

    public static class Screen
    {
        public static int width = 800;
        public static int height = 600;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.Error.WriteLine(message);
        internal static void LogException(Exception e) => Console.Error.WriteLine(e);
    }

    public static class RenderSettings
    {
        public static bool fog;
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        /// <summary>
        /// The type is dropped, so this attribute cannot make anything add the required component
        /// as Unity's does.
        /// </summary>
        public RequireComponent(Type type) { }
    }

    public sealed class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName) { }
    }
}
