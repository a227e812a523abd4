// Stand-in for the Unity engine, written for this project: value types and small services.
using System.Collections.Generic;
using static System.Math;

namespace UnityEngine
{
    public record struct Vector2(float x, float y)
    {
        public static Vector2 zero => default;
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y);
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
    }

    /// <summary>
    /// Equality here is exact, while Unity's Vector3 == treats vectors closer than about 0.00001 as
    /// equal.
    /// </summary>
    public record struct Vector3(float x, float y, float z = 0)
    {
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => a + b * -1;
        public static Vector3 operator *(Vector3 a, float k) => new Vector3(a.x * k, a.y * k, a.z * k);
        public static Vector3 operator /(Vector3 a, float k) => a * (1 / k);
        internal static Vector3 Scale(Vector3 a, Vector3 b) => new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);
        internal static Vector3 Unscale(Vector3 a, Vector3 b) => new Vector3(a.x / b.x, a.y / b.y, a.z / b.z);
    }

    // Color(r, g, b) leaves alpha at 0.
    public record struct Color(float r, float g, float b, float a = 0)
    {
        /// <summary>
        /// Unity's Color(r, g, b) sets alpha to 1, not 0.
        /// </summary>
        public static Color white => new Color(1, 1, 1, 1);
        public static Color red => new Color(1, 0, 0, 1);
        public static Color green => new Color(0, 1, 0, 1);
        public static Color operator +(Color p, Color q) => new Color(p.r + q.r, p.g + q.g, p.b + q.b, p.a + q.a);
    }

    // Tests x and y only.
    public record struct Bounds(Vector3 center, Vector3 size)
    {
        public bool Contains(Vector3 p) => Abs(p.x - center.x) <= size.x / 2 && Abs(p.y - center.y) <= size.y / 2;
        internal bool Intersects(Bounds o) => Abs(o.center.x - center.x) < (size.x + o.size.x) / 2 && Abs(o.center.y - center.y) < (size.y + o.size.y) / 2;
    }

    public struct LayerMask
    {
        // The project's layers.
        static readonly Dictionary<string, int> layers = new Dictionary<string, int> { { "Default", 0 }, { "Movable", 8 } };
        int value;
        public static LayerMask GetMask(params string[] names)
        {
            LayerMask mask = default;
            foreach (string n in names) mask.value |= 1 << layers[n];
            return mask;
        }
        public static implicit operator int(LayerMask mask) => mask.value;
    }

    public enum KeyCode { None, Escape, M, N }

    public static class Input
    {
        public static Vector3 mousePosition;
        // The host's side, read in the next frame.
        public static bool mouseHeld;
        public static KeyCode key;
        public static float wheel;

        static bool down, up, held;
        static KeyCode keyDown;
        static float scroll;

        internal static void Advance()
        {
            (down, up, held) = (mouseHeld && !held, held && !mouseHeld, mouseHeld);
            (keyDown, key, scroll, wheel) = (key, KeyCode.None, wheel, 0);
        }

        public static bool GetMouseButtonDown(int button) => button == 0 && down;
        public static bool GetMouseButtonUp(int button) => button == 0 && up;
        public static bool GetKeyDown(KeyCode k) => k == keyDown;
        public static float GetAxis(string axisName) => axisName == "Mouse ScrollWheel" ? scroll : 0;
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 800 by 600, where Unity reports the real screen size.
        /// </summary>
        public const int width = 800, height = 600;
    }

    public static class Application
    {
        public static int loadedLevel { get; internal set; }
        public static void LoadLevel(int index) => Host.levelToLoad = index;
        /// <summary>
        /// Quit only sets a flag and the program runs on, where Unity's player exits.
        /// </summary>
        public static void Quit() => Host.quitCalled = true;
    }

    // In memory.
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> ints = new Dictionary<string, int>();
        public static int GetInt(string key) => ints.GetValueOrDefault(key);
        public static void SetInt(string key, int value) => ints[key] = value;
    }

    public static class Random
    {
        static readonly System.Random rng = new System.Random();
        public static int Range(int min, int max) => rng.Next(min, max);
    }

    public static class Debug
    {
        public static void LogWarning(object message) => System.Console.WriteLine("Warning: " + message);
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public class HideInInspectorAttribute : System.Attribute { }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        UnityAction calls;
        public void AddListener(UnityAction call) => calls += call;
        public void Invoke() => calls?.Invoke();
    }
}
