// Stands in for Unity's engine: Vector2, Vector3, Color, Mathf and the seeded Random.
using System;
using System.Globalization;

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

        public static Vector3 zero { get { return new Vector3(0, 0, 0); } }

        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }

        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }

        public static Vector3 operator -(Vector3 v) { return new Vector3(-v.x, -v.y, -v.z); }

        public static Vector3 operator *(Vector3 v, float d) { return new Vector3(v.x * d, v.y * d, v.z * d); }

        public static float Distance(Vector3 a, Vector3 b) { return Length(a - b); }

        // The angle in degrees between two directions.
        public static float Angle(Vector3 from, Vector3 to)
        {
            float lengths = Length(from) * Length(to);
            if (lengths < 1e-15f) return 0;
            float cos = (from.x * to.x + from.y * to.y + from.z * to.z) / lengths;
            return MathF.Acos(Math.Clamp(cos, -1f, 1f)) * 180 / MathF.PI;
        }

        static float Length(Vector3 v) { return MathF.Sqrt(v.x * v.x + v.y * v.y + v.z * v.z); }

        public override string ToString() { return string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1})", x, y, z); }
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }

        public Color(float r, float g, float b) : this(r, g, b, 1) { }

        public static Color black { get { return new Color(0, 0, 0); } }
        public static Color blue { get { return new Color(0, 0, 1); } }
        public static Color clear { get { return new Color(0, 0, 0, 0); } }
        public static Color cyan { get { return new Color(0, 1, 1); } }
        public static Color grey { get { return new Color(0.5f, 0.5f, 0.5f); } }
        public static Color green { get { return new Color(0, 1, 0); } }
        public static Color magenta { get { return new Color(1, 0, 1); } }
        public static Color red { get { return new Color(1, 0, 0); } }
        public static Color white { get { return new Color(1, 1, 1); } }
        public static Color yellow { get { return new Color(1, 0.92156863f, 0.015686275f); } }
    }

    public static class Mathf
    {
        public static float Abs(float f) { return Math.Abs(f); }

        public static int Min(int a, int b) { return Math.Min(a, b); }

        public static float Floor(float f) { return MathF.Floor(f); }

        public static float Sqrt(float f) { return MathF.Sqrt(f); }

        // t is clamped to [0, 1].
        public static float Lerp(float a, float b, float t) { return a + (b - a) * Math.Clamp(t, 0f, 1f); }
    }

    // One seeded generator: the same seed draws the same numbers.
    public static class Random
    {
        static int current = Environment.TickCount;
        static System.Random generator = new System.Random(current);

        public static int seed
        {
            get { return current; }
            set { current = value; generator = new System.Random(value); }
        }

        /// <summary>
        /// NextDouble stays below 1, so this never returns 1, unlike Unity's value, which can.
        /// </summary>
        public static float value { get { return (float)generator.NextDouble(); } }

        // max excluded.
        public static int Range(int min, int max) { return min < max ? generator.Next(min, max) : min; }

        /// <summary>
        /// Because value stays below 1, max is never returned here, while Unity's float Range
        /// includes max.
        /// </summary>
        public static float Range(float min, float max) { return min + (max - min) * value; }
    }
}
