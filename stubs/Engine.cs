// A plain stand-in for the Unity engine's services and its frame, not the real thing: only what the
// game's scripts and the example call. Engine is the host's side: the scene's objects, the levels'
// builders, and one call that runs one frame and sends the scripts their messages.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1;
        internal static float frame;
        public static float deltaTime => frame * timeScale;
    }

    public enum KeyCode { Escape }

    /// <summary>What the host set for this frame.</summary>
    public static class Input
    {
        public static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
        public static bool fire1;
        public static Vector3 mousePosition;

        public static bool GetKey(KeyCode key) => held.Contains(key);
        public static bool GetButtonDown(string button) => button == "Fire1" && fire1;
    }

    /// <summary>Kept in a small file of key=value lines, so the records survive a restart.</summary>
    public static class PlayerPrefs
    {
        public static string path = "PlayerPrefs.txt";

        static Dictionary<string, float> Read() => !File.Exists(path) ? new Dictionary<string, float>() :
            File.ReadAllLines(path).Select(line => line.Split('='))
                .ToDictionary(pair => pair[0], pair => float.Parse(pair[1], CultureInfo.InvariantCulture));

        /// <summary>0 when the key is missing.</summary>
        public static float GetFloat(string key) => Read().GetValueOrDefault(key);

        public static void SetFloat(string key, float value)
        {
            var all = Read();
            all[key] = value;
            File.WriteAllLines(path, all.Select(pair => pair.Key + "=" + pair.Value.ToString("R", CultureInfo.InvariantCulture)));
        }
    }

    public static class Screen
    {
        public static int width = 800, height = 480, sleepTimeout;
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public static class Application
    {
        public static int loadedLevel { get; internal set; }
        public static string loadedLevelName => Engine.levels[loadedLevel];

        /// <summary>The load happens at the end of the frame.</summary>
        public static void LoadLevel(int index) => Engine.pending = index;
        public static void LoadLevel(string name) => LoadLevel(Array.IndexOf(Engine.levels, name));
        public static void OpenURL(string url) => Console.WriteLine("open page: " + url);

        public static void Quit()
        {
            Console.WriteLine("quit");
            Engine.quit = true;
        }
    }

    public static class Engine
    {
        /// <summary>The level names in build order, and the host's builder for a level by name.</summary>
        public static string[] levels;
        public static Action<string> build;
        public static readonly List<GameObject> objects = new List<GameObject>();
        public static bool quit;
        internal static int? pending;

        class Routine
        {
            public IEnumerator body;
            public float wait;
            public int frame;
        }

        static readonly List<Routine> routines = new List<Routine>();
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
        static int frameCount;

        /// <summary>Empties the scene and has the host's builder build the level.</summary>
        public static void Load(int index)
        {
            objects.Clear();
            routines.Clear();
            touching.Clear();
            Application.loadedLevel = index;
            build(levels[index]);
        }

        /// <summary>The components of the objects that are active when the enumeration reaches them.</summary>
        public static IEnumerable<T> Active<T>() where T : Component =>
            objects.ToList().Where(o => o.active).SelectMany(o => o.components.OfType<T>());

        static IEnumerable<MonoBehaviour> Scripts() => Active<MonoBehaviour>().Where(s => s.enabled);

        static object Send(MonoBehaviour script, string message, params object[] args)
        {
            var key = (script.GetType(), message);
            if (!messages.TryGetValue(key, out var method))
                messages[key] = method = script.GetType().GetMethod(message);
            return method?.Invoke(script, BindingFlags.DoNotWrapExceptions, null, args, null);
        }

        internal static void StartCoroutine(IEnumerator body) => Step(new Routine { body = body });

        static void Step(Routine routine)
        {
            routines.Remove(routine);
            if (!routine.body.MoveNext())
                return;
            routine.wait = (routine.body.Current as WaitForSeconds)?.seconds ?? 0;
            routine.frame = frameCount;
            routines.Add(routine);
        }

        /// <summary>
        /// One frame of the given length: Start once, Update, the trigger messages, coroutines resumed,
        /// LateUpdate, then a pending level load.
        /// </summary>
        public static void Frame(float seconds)
        {
            Time.frame = seconds;
            frameCount++;
            foreach (var script in Scripts().Where(s => !s.started))
            {
                script.started = true;
                if (Send(script, "Start") is IEnumerator routine)
                    script.StartCoroutine(routine);
            }
            foreach (var script in Scripts())
                Send(script, "Update");
            Triggers();
            foreach (var routine in routines.ToList())
                if (routine.frame != frameCount && (routine.wait -= Time.deltaTime) <= 0)
                    Step(routine);
            foreach (var script in Scripts())
                Send(script, "LateUpdate");
            if (pending is int level)
            {
                pending = null;
                Load(level);
            }
        }

        /// <summary>Enter, Stay and Exit go to the scripts of both objects of each touching pair.</summary>
        static void Triggers()
        {
            var colliders = Active<Collider>().ToList();
            var now = new HashSet<(Collider, Collider)>();
            for (var i = 0; i < colliders.Count; i++)
                for (var j = i + 1; j < colliders.Count; j++)
                    if (colliders[i].Touches(colliders[j]))
                        now.Add((colliders[i], colliders[j]));
            foreach (var pair in now)
                Both(pair, touching.Contains(pair) ? "OnTriggerStay" : "OnTriggerEnter");
            foreach (var pair in touching.Where(p => !now.Contains(p)))
                Both(pair, "OnTriggerExit");
            touching = now;
        }

        static void Both((Collider a, Collider b) pair, string message)
        {
            Tell(pair.a, pair.b, message);
            Tell(pair.b, pair.a, message);
        }

        static void Tell(Collider to, Collider other, string message)
        {
            if (to.gameObject.active)
                foreach (var script in to.gameObject.components.OfType<MonoBehaviour>().Where(s => s.enabled))
                    Send(script, message, other);
        }
    }
}
