// Stand-in for Unity's value types and small helpers: Vector2, Vector3, Quaternion, Color, Mathf,
// Random, Rect, Debug, Screen, the enums and the attributes that the game's scripts use.
using System;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static Vector2 zero { get { return new Vector2(0, 0); } }
        public static Vector2 one { get { return new Vector2(1, 1); } }
        public static Vector2 operator +(Vector2 a, Vector2 b) { return new Vector2(a.x + b.x, a.y + b.y); }
        public static Vector2 operator /(Vector2 a, float d) { return new Vector2(a.x / d, a.y / d); }
        public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
        public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z = 0) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
        public static Vector3 one { get { return new Vector3(1, 1, 1); } }
        public static Vector3 forward { get { return new Vector3(0, 0, 1); } }
        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
        public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
        {
            t = Mathf.Clamp01(t);
            return new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
        }
        public override string ToString() { return string.Format("({0:0.0}, {1:0.0}, {2:0.0})", x, y, z); }
    }

    /// <summary>Holds Euler angles only: nothing here rotates anything.</summary>
    public struct Quaternion
    {
        internal Vector3 euler;
        public static Quaternion Euler(Vector3 e) { return new Quaternion { euler = e }; }
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color white { get { return new Color(1, 1, 1, 1); } }
        public static Color Lerp(Color x, Color y, float t)
        {
            t = Mathf.Clamp01(t);
            return new Color(x.r + (y.r - x.r) * t, x.g + (y.g - x.g) * t, x.b + (y.b - x.b) * t, x.a + (y.a - x.a) * t);
        }
        /// <summary>
        /// Compares the four channels exactly, unlike Unity's Color equality, which treats colors
        /// within a tiny distance of each other as equal.
        /// </summary>
        public static bool operator ==(Color x, Color y) { return x.r == y.r && x.g == y.g && x.b == y.b && x.a == y.a; }
        public static bool operator !=(Color x, Color y) { return !(x == y); }
        public override bool Equals(object o) { return o is Color && this == (Color)o; }
        public override int GetHashCode() { return r.GetHashCode() ^ g.GetHashCode() << 2 ^ b.GetHashCode() >> 2 ^ a.GetHashCode(); }
        public override string ToString() { return string.Format("RGBA({0:0.00}, {1:0.00}, {2:0.00}, {3:0.00})", r, g, b, a); }
    }

    public struct Rect
    {
        public float x, y, width, height;
        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
    }

    public static class Mathf
    {
        public static float Abs(float f) { return Math.Abs(f); }
        public static float Clamp01(float f) { return f < 0 ? 0 : f > 1 ? 1 : f; }
        public static float Lerp(float a, float b, float t) { return a + (b - a) * Clamp01(t); }
    }

    public static class Random
    {
        static System.Random rng = new System.Random();
        public static void InitState(int seed) { rng = new System.Random(seed); }
        public static int Range(int min, int max) { return max <= min ? min : rng.Next(min, max); }
        /// <summary>
        /// NextDouble never returns 1, so max is never produced, unlike Unity, where the float
        /// overload includes max.
        /// </summary>
        public static float Range(float min, float max) { return min + (float)rng.NextDouble() * (max - min); }
        public static Vector3 insideUnitSphere
        {
            get
            {
                while (true)
                {
                    var v = new Vector3(Range(-1f, 1f), Range(-1f, 1f), Range(-1f, 1f));
                    if (v.x * v.x + v.y * v.y + v.z * v.z <= 1) return v;
                }
            }
        }
        public static Vector2 insideUnitCircle
        {
            get
            {
                while (true)
                {
                    var v = new Vector2(Range(-1f, 1f), Range(-1f, 1f));
                    if (v.x * v.x + v.y * v.y <= 1) return v;
                }
            }
        }
    }

    public static class Debug
    {
        public static void Log(object message) { Engine.Log(message == null ? "Null" : message.ToString()); }
    }

    public static class Screen
    {
        /// <summary>
        /// These are plain fields that stay 0 until some code assigns them, unlike Unity, where
        /// width and height are read-only and come from the display.
        /// </summary>
        public static int width;
        public static int height;
    }

    public enum KeyCode { Escape }
    public enum Space { World, Self }
    public enum TextAnchor { UpperLeft }
    public enum TextureWrapMode { Repeat, Clamp }

    [AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public class TooltipAttribute : Attribute { public TooltipAttribute(string tooltip) { } }
    [AttributeUsage(AttributeTargets.Class)] public class ExecuteInEditMode : Attribute { }
}
