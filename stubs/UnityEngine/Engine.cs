// Stand-in for the Unity engine, not the engine: the player loop that the host drives, scene
// loading from the build list, time, Invoke and coroutines.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// The host's side: Load(n) loads scene n, Run(seconds) runs frames at 60 a second, Objects
    /// lists the live objects.
    /// </summary>
    public static class Engine
    {
        class Timer
        {
            public MonoBehaviour owner;
            public string method;
            public IEnumerator routine;
            public double due;
            public int frame;
        }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Timer> timers = new List<Timer>();
        static double time, fixedTime;
        static int frame;
        internal static int pendingLoad = -1;
        public static bool quit;

        public static IEnumerable<GameObject> Objects { get { return objects.ToArray(); } }

        /// <summary>
        /// The previous scene's objects go with their Invokes and coroutines, the builder runs,
        /// then each behaviour on an active object gets Awake and OnEnable, and Start before any
        /// input can reach the scene. Statics stay.
        /// </summary>
        public static void Load(int index)
        {
            pendingLoad = -1;
            objects.Clear();
            timers.Clear();
            Application.loadedLevel = index;
            SceneManagement.SceneManager.buildList[index]();
            foreach (GameObject o in Objects)
            {
                if (o.transform.parent == null)
                {
                    Wake(o);
                }
            }
            StartNew();
        }

        internal static void Wake(GameObject o)
        {
            if (!o.activeInHierarchy)
            {
                return;
            }
            foreach (MonoBehaviour b in o.Components.OfType<MonoBehaviour>().Where(b => !b.awake))
            {
                b.awake = true;
                Send(b, "Awake");
                Send(b, "OnEnable");
            }
            foreach (Transform child in o.transform)
            {
                Wake(child.gameObject);
            }
        }

        public static void Run(float seconds)
        {
            for (int n = (int)Math.Round(seconds * 60); n > 0 && !quit; n--)
            {
                Frame();
            }
        }

        /// <summary>
        /// Start for new behaviours, a FixedUpdate for each 0.02 s of scaled time, Update, due
        /// Invokes and coroutines, then a pending load.
        /// </summary>
        static void Frame()
        {
            frame++;
            Time.deltaTime = Time.timeScale / 60f;
            StartNew();
            for (fixedTime += Time.deltaTime; fixedTime >= Time.fixedDeltaTime - 1e-6; fixedTime -= Time.fixedDeltaTime)
            {
                foreach (MonoBehaviour b in Behaviours())
                {
                    Send(b, "FixedUpdate");
                }
                foreach (GameObject o in Objects.Where(o => o.activeInHierarchy))
                {
                    Rigidbody body = o.GetComponent<Rigidbody>();
                    if (body != null)
                    {
                        o.transform.position += body.velocity * Time.fixedDeltaTime;
                    }
                }
            }
            foreach (MonoBehaviour b in Behaviours())
            {
                Send(b, "Update");
            }
            time += Time.deltaTime;
            foreach (Timer t in timers.Where(t => t.frame < frame && t.due <= time + 1e-4).ToArray())
            {
                timers.Remove(t);
                if (t.routine == null)
                {
                    Call(t.owner, t.method);
                }
                else
                {
                    Resume(t.owner, t.routine);
                }
            }
            if (pendingLoad >= 0)
            {
                Load(pendingLoad);
            }
        }

        static void StartNew()
        {
            foreach (MonoBehaviour b in Behaviours().Where(b => b.awake && !b.started && b.enabled && b.gameObject.activeInHierarchy))
            {
                b.started = true;
                Send(b, "Start");
            }
        }

        static List<MonoBehaviour> Behaviours()
        {
            return objects.SelectMany(o => o.Components).OfType<MonoBehaviour>().ToList();
        }

        /// <summary>
        /// An engine message, found by name, public or private, reaches only enabled behaviours on
        /// active objects; Start comes before any FixedUpdate or Update.
        /// </summary>
        static void Send(MonoBehaviour b, string message)
        {
            bool due = message == "Awake" || message == "OnEnable" || b.started;
            if (due && b.enabled && b.gameObject.activeInHierarchy && b.GetType().GetMethod(message, Flags, Type.EmptyTypes) != null)
            {
                Call(b, message);
            }
        }

        const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        /// <summary>
        /// An exception is printed, as the engine's console does, and the frame goes on.
        /// </summary>
        internal static object Call(MonoBehaviour b, string method)
        {
            try
            {
                return b.GetType().GetMethod(method, Flags).Invoke(b, null);
            }
            catch (Exception e)
            {
                Report(e, b, method);
                return null;
            }
        }

        static void Report(Exception e, MonoBehaviour b, string method)
        {
            Exception cause = e.GetBaseException();
            Console.WriteLine(cause.GetType().Name + ": " + cause.Message + " (in " + b.GetType().Name + "." + method + ")");
        }

        internal static void Later(MonoBehaviour owner, string method, IEnumerator routine, float seconds)
        {
            timers.Add(new Timer { owner = owner, method = method, routine = routine, due = time + seconds, frame = frame });
        }

        /// <summary>
        /// Runs a coroutine to its next yield: after a WaitForSeconds it goes on when that scaled
        /// time has passed, after any other yield on the next frame.
        /// </summary>
        internal static void Resume(MonoBehaviour owner, IEnumerator routine)
        {
            try
            {
                if (routine == null || !routine.MoveNext())
                {
                    return;
                }
            }
            catch (Exception e)
            {
                Report(e, owner, "coroutine");
                return;
            }
            WaitForSeconds wait = routine.Current as WaitForSeconds;
            Later(owner, null, routine, wait == null ? 0 : wait.seconds);
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public static class Time
    {
        public static float timeScale = 1;
        public static float deltaTime { get; internal set; }
        public static float fixedDeltaTime = 0.02f;
    }

    public static class Application
    {
        public static int loadedLevel { get; internal set; }

        /// <summary>
        /// The load happens at the end of the frame.
        /// </summary>
        public static void LoadLevel(int index)
        {
            Engine.pendingLoad = index;
        }

        public static void Quit()
        {
            Debug.Log("Application.Quit");
            Engine.quit = true;
        }

        public static void OpenURL(string url)
        {
            Debug.Log("OpenURL " + url);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>
        /// The build list: the builder of scene n stands at index n, registered by the host.
        /// </summary>
        public static readonly List<Action> buildList = new List<Action>();
    }
}
