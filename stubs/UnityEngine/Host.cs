// Stand-in for Unity's engine, the host's side that Unity itself does in a real build: it runs
// frames, keeps the scene registry that Application.LoadLevel reads, holds a key for one frame and
// resets the engine for tests. Not Unity's API.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        // One frame's time: a power of two, so that whole seconds add up exactly.
        public const float step = 1f / 64;
        // Scene name to the code that builds it.
        public static readonly Dictionary<string, System.Action> scenes = new Dictionary<string, System.Action>();
        internal static readonly List<AsyncOperation> loads = new List<AsyncOperation>();
        internal static readonly List<Routine> invokes = new List<Routine>();
        static readonly List<Routine> routines = new List<Routine>();
        static int frame;

        // An invoke (method) or a coroutine (body), due after `until` and after the frame it waits in.
        internal class Routine
        {
            public MonoBehaviour owner;
            public string method;
            public IEnumerator body;
            public double until;
            public int frame;
            public AsyncOperation load;
        }

        public static void HoldKey(KeyCode key) { Input.held.Add(key); }

        public static void Run(float seconds)
        {
            for (int i = 0; i < System.Math.Round(seconds / step); i++) Frame();
        }

        // One frame: additive loads, Start, Update, then due invokes and coroutines.
        public static void Frame()
        {
            frame++;
            Time.deltaTime = step * Time.timeScale;
            Time.now += Time.deltaTime;
            foreach (var load in loads.ToArray())
            {
                loads.Remove(load);
                Build(load.scene);
                load.isDone = true;
            }
            foreach (var b in Live().Where(b => !b.started))
            {
                b.started = true;
                var body = Call(b, "Start") as IEnumerator;
                if (body != null) b.StartCoroutine(body);
            }
            foreach (var b in Live().Where(b => b.started)) Call(b, "Update");
            Input.held.Clear();
            foreach (var i in invokes.ToArray()) if (Time.now >= i.until && invokes.Remove(i) && i.owner) Call(i.owner, i.method);
            routines.RemoveAll(r => !r.owner);
            foreach (var r in routines.ToArray())
            {
                if (frame > r.frame && Time.now >= r.until && (r.load == null || r.load.isDone) && routines.Remove(r)) Resume(r);
            }
        }

        public static void Reset()
        {
            foreach (var g in GameObject.all.ToArray()) Object.Destroy(g);
            loads.Clear();
            invokes.Clear();
            routines.Clear();
            Input.held.Clear();
            PlayerPrefs.ints.Clear();
            Time.now = 0;
            Time.timeScale = 1f;
            Application.platform = RuntimePlatform.LinuxPlayer;
            Advertisements.Advertisement.initialized = false;
            Heyzap.HeyzapAds.started = Heyzap.HZInterstitialAd.available = false;
            admob.Admob.instance = null;
        }

        internal static void Build(string scene)
        {
            Debug.Log("Scene " + scene + " loaded");
            System.Action build;
            if (!scenes.TryGetValue(scene, out build)) return;
            Debug.muted = true;
            try { build(); }
            finally { Debug.muted = false; }
        }

        // Runs a coroutine to its next yield and files it to wait for what it yielded.
        internal static void Resume(Routine r)
        {
            try { if (!r.body.MoveNext()) return; }
            catch (System.Exception e) { System.Console.Error.WriteLine(e); return; }
            r.frame = frame;
            r.load = r.body.Current as AsyncOperation;
            var wait = r.body.Current as WaitForSeconds;
            r.until = Time.now + (wait == null ? 0 : wait.seconds);
            routines.Add(r);
        }

        // Calls a method by name, private ones too, as Unity does; an exception is logged, not thrown.
        internal static object Call(Behaviour b, string method)
        {
            var m = b.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, System.Type.EmptyTypes, null);
            try { return m == null ? null : m.Invoke(b, null); }
            catch (TargetInvocationException e) { System.Console.Error.WriteLine(e.InnerException); return null; }
        }

        // The enabled behaviours on active objects, each checked as it is reached.
        static IEnumerable<MonoBehaviour> Live()
        {
            return GameObject.all.ToArray().SelectMany(g => g.components.ToArray()).OfType<MonoBehaviour>()
                .Where(b => b && b.enabled && b.gameObject.activeInHierarchy);
        }
    }
}
