// Stand-in for Unity's engine (Unity is not here): values, time, input, the application and its
// scene loads, saved preferences, random numbers and logging, with only the members the project
// calls, each doing its plain work.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

        public static Vector3 up { get { return new Vector3(0, 1, 0); } }
        public float magnitude { get { return (float)System.Math.Sqrt(x * x + y * y + z * z); } }
        public Vector3 normalized { get { float m = magnitude; return m > 0 ? this * (1 / m) : this; } }

        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }

        public static float Distance(Vector3 a, Vector3 b) { return (a - b).magnitude; }

        public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
        {
            Vector3 d = target - current;
            float m = d.magnitude;
            return m <= maxDistanceDelta ? target : current + d * (maxDistanceDelta / m);
        }
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }

        public static Color green { get { return new Color(0, 1, 0, 1); } }
        public static Color red { get { return new Color(1, 0, 0, 1); } }
    }

    // Scaled time: timeScale 0 stops it, and with it invokes and waits.
    public static class Time
    {
        internal static double now;
        public static float timeScale = 1f;
        public static float time { get { return (float)now; } }
        public static float deltaTime { get; internal set; }
    }

    public enum KeyCode { None, Escape, F }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();

        public static bool GetKey(KeyCode key) { return held.Contains(key); }
    }

    public enum RuntimePlatform { LinuxPlayer, Android }

    public static class Application
    {
        // Set by the host; a desktop player unless it says otherwise.
        public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
        public static bool isEditor { get { return false; } }
        public static string loadedLevelName { get; private set; }

        // Every object that DontDestroyOnLoad did not keep goes, then the scene is built.
        public static void LoadLevel(string name)
        {
            foreach (var g in GameObject.all.ToArray()) if (g.transform.parent == null && !g.kept) Object.Destroy(g);
            loadedLevelName = name;
            Host.Build(name);
        }

        // Builds the scene on the next frame and keeps what is loaded.
        public static AsyncOperation LoadLevelAdditiveAsync(string name)
        {
            var load = new AsyncOperation { scene = name };
            Host.loads.Add(load);
            return load;
        }

        public static void OpenURL(string url) { Debug.Log("Open URL " + url); }
    }

    public class AsyncOperation
    {
        internal string scene;
        public bool isDone { get; internal set; }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    // Kept in memory for the run.
    public static class PlayerPrefs
    {
        internal static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

        public static int GetInt(string key) { int value; return ints.TryGetValue(key, out value) ? value : 0; }
        public static void SetInt(string key, int value) { ints[key] = value; }
    }

    public static class Random
    {
        internal static readonly System.Random source = new System.Random();

        public static float value { get { return (float)source.NextDouble(); } }
        public static int Range(int min, int max) { return source.Next(min, max); }
    }

    public static class Mathf
    {
        public static float Lerp(float a, float b, float t) { return a + (b - a) * System.Math.Clamp(t, 0f, 1f); }

        // Smooth noise from 0 to 1: values hashed at whole points, blended with a smooth step.
        public static float PerlinNoise(float x, float y)
        {
            int ix = (int)System.Math.Floor(x), iy = (int)System.Math.Floor(y);
            float sx = Smooth(x - ix), sy = Smooth(y - iy);
            return Lerp(Lerp(Hash(ix, iy), Hash(ix + 1, iy), sx), Lerp(Hash(ix, iy + 1), Hash(ix + 1, iy + 1), sx), sy);
        }

        static float Smooth(float t) { return t * t * (3 - 2 * t); }

        static float Hash(int x, int y)
        {
            uint h = (uint)(x * 374761393 + y * 668265263);
            h = (h ^ (h >> 13)) * 1274126177u;
            return (h ^ (h >> 16)) % 1024 / 1023f;
        }
    }

    public static class Debug
    {
        // Set while the host builds a scene, so that only changes are told.
        internal static bool muted;

        public static void Log(object message) { if (!muted) System.Console.WriteLine(message); }
    }

    public class UnityException : System.Exception { }

    public class HeaderAttribute : System.Attribute
    {
        public HeaderAttribute(string header) { }
    }

    public class Sprite : Object { }

    public class AudioClip : Object { }
}
