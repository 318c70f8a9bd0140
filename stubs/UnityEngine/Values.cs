// Stand-in for the Unity engine: the value types and static helpers the game's scripts use.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y) { this.x = x; this.y = y; }
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

        public static Vector3 up { get { return new Vector3(0, 1, 0); } }

        public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }

        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }

        public override string ToString() { return string.Format("({0:F2}, {1:F2}, {2:F2})", x, y, z); }
    }

    /// <summary>
    /// Keeps only the Euler angles it was made from.
    /// </summary>
    public struct Quaternion
    {
        public Vector3 eulerAngles;

        public static Quaternion Euler(float x, float y, float z)
        {
            return new Quaternion { eulerAngles = new Vector3(x, y, z) };
        }
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
    }

    public struct Rect
    {
        public float x, y, width, height;

        public Rect(float x, float y, float width, float height)
        {
            this.x = x; this.y = y; this.width = width; this.height = height;
        }

        public bool Contains(Vector2 point)
        {
            return point.x >= x && point.x < x + width && point.y >= y && point.y < y + height;
        }
    }

    public static class Mathf
    {
        public const float Rad2Deg = (float)(180 / Math.PI);

        public static float Lerp(float a, float b, float t) { return a + (b - a) * Math.Clamp(t, 0f, 1f); }
        public static float Abs(float f) { return Math.Abs(f); }
        public static float Atan2(float y, float x) { return (float)Math.Atan2(y, x); }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();

        /// <summary>
        /// Excludes max.
        /// </summary>
        public static int Range(int min, int max) { return random.Next(min, max); }
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed here; Unity's Screen.width and height give the real window size.
        /// </summary>
        public const int width = 1920, height = 1080;
    }

    public class GUIStyle { }

    public static class GUI
    {
        /// <summary>
        /// A tap the host placed this frame, in screen points from the top left.
        /// </summary>
        internal static Vector2? tap;

        /// <summary>
        /// Draws nothing here: it answers a tap the host placed, then takes it so no later button
        /// that frame sees it; Unity's button draws itself and reports a click.
        /// </summary>
        public static bool Button(Rect position, string text, GUIStyle style)
        {
            if (tap == null || !position.Contains(tap.Value))
            {
                return false;
            }
            tap = null;
            return true;
        }
    }

    /// <summary>
    /// Kept for the process, so a value saved survives a level load.
    /// </summary>
    public static class PlayerPrefs
    {
        /// <summary>
        /// Held in memory only; Unity also writes PlayerPrefs to disk, so they last across runs.
        /// </summary>
        static readonly Dictionary<string, float> floats = new Dictionary<string, float>();

        public static float GetFloat(string key)
        {
            float value;
            return floats.TryGetValue(key, out value) ? value : 0f;
        }

        public static void SetFloat(string key, float value) { floats[key] = value; }
    }

    public static class Application
    {
        public static void LoadLevel(string name) { Engine.levelToLoad = name; }
    }
}
