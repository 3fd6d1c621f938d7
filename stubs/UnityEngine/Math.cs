// Stand-in for Unity's engine (UnityEngine): Vector2, Vector3, Quaternion, Color, Rect, Mathf, Random; not the engine.
using System;
using System.Globalization;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float x, float y) { this.x = x; this.y = y; }

        public static Vector2 zero { get { return new Vector2(0f, 0f); } }

        /// <summary>"(1.0, 2.0)": one decimal, invariant culture, as Vector3.</summary>
        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1})", x, y);
        }
    }

    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

        public static Vector3 zero { get { return new Vector3(0f, 0f, 0f); } }
        public static Vector3 one { get { return new Vector3(1f, 1f, 1f); } }

        /// <summary>t is clamped to 0..1, as in Unity.</summary>
        public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
        {
            t = Mathf.Clamp01(t);
            return new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
        }

        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }

        /// <summary>"(1.0, 2.0, 3.0)": one decimal, invariant culture.</summary>
        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1})", x, y, z);
        }

        /// <summary>Each component in format, invariant culture (PlayerInfo packs with "R" and parses it back).</summary>
        public string ToString(string format)
        {
            return "(" + x.ToString(format, CultureInfo.InvariantCulture) + ", " + y.ToString(format, CultureInfo.InvariantCulture) + ", " +
                z.ToString(format, CultureInfo.InvariantCulture) + ")";
        }
    }

    /// <summary>A rotation as in Unity: Euler angles in degrees, applied z, then x, then y.</summary>
    public struct Quaternion
    {
        public float x;
        public float y;
        public float z;
        public float w;

        public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

        public static Quaternion identity { get { return new Quaternion(0f, 0f, 0f, 1f); } }

        public static Quaternion operator *(Quaternion a, Quaternion b)
        {
            return new Quaternion(
                a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
                a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
                a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x,
                a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
        }

        public static Quaternion Inverse(Quaternion q)
        {
            float n = q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w;
            if (n < 1e-12f) return q;
            return new Quaternion(-q.x / n, -q.y / n, -q.z / n, q.w / n);
        }

        public static Quaternion Euler(float x, float y, float z)
        {
            double rx = x * Math.PI / 360.0, ry = y * Math.PI / 360.0, rz = z * Math.PI / 360.0;
            Quaternion qx = new Quaternion((float)Math.Sin(rx), 0f, 0f, (float)Math.Cos(rx));
            Quaternion qy = new Quaternion(0f, (float)Math.Sin(ry), 0f, (float)Math.Cos(ry));
            Quaternion qz = new Quaternion(0f, 0f, (float)Math.Sin(rz), (float)Math.Cos(rz));
            return qy * qx * qz;
        }

        public static Quaternion Euler(Vector3 euler) { return Euler(euler.x, euler.y, euler.z); }

        /// <summary>Degrees, each in 0..360.</summary>
        public Vector3 eulerAngles
        {
            get
            {
                Quaternion q = Normalized(this);
                double m02 = 2.0 * (q.x * q.z + q.y * q.w), m22 = 1.0 - 2.0 * (q.x * q.x + q.y * q.y);
                double m10 = 2.0 * (q.x * q.y + q.z * q.w), m11 = 1.0 - 2.0 * (q.x * q.x + q.z * q.z);
                double m12 = 2.0 * (q.y * q.z - q.x * q.w);
                double m00 = 1.0 - 2.0 * (q.y * q.y + q.z * q.z), m20 = 2.0 * (q.x * q.z - q.y * q.w);
                double ax = Math.Asin(Math.Max(-1.0, Math.Min(1.0, -m12)));
                double ay, az;
                if (Math.Abs(m12) < 0.999999)
                {
                    ay = Math.Atan2(m02, m22);
                    az = Math.Atan2(m10, m11);
                }
                else
                {
                    ay = Math.Atan2(-m20, m00);
                    az = 0.0;
                }
                return new Vector3(Degrees(ax), Degrees(ay), Degrees(az));
            }
            set { this = Euler(value.x, value.y, value.z); }
        }

        static float Degrees(double radians)
        {
            double d = radians * 180.0 / Math.PI % 360.0;
            if (d < 0.0) d += 360.0;
            float f = (float)d;
            return f >= 360f ? 0f : f;
        }

        /// <summary>Unit length; a zero quaternion (a field never set) becomes identity.</summary>
        internal static Quaternion Normalized(Quaternion q)
        {
            float n = (float)Math.Sqrt(q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w);
            if (n < 1e-6f) return identity;
            return new Quaternion(q.x / n, q.y / n, q.z / n, q.w / n);
        }

        /// <summary>"(0.0, 0.7, 0.0, 0.7)": one decimal, invariant culture.</summary>
        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1}, {3:F1})", x, y, z, w);
        }

        /// <summary>Each component in format, invariant culture (PlayerInfo packs with "R" and parses it back).</summary>
        public string ToString(string format)
        {
            return "(" + x.ToString(format, CultureInfo.InvariantCulture) + ", " + y.ToString(format, CultureInfo.InvariantCulture) + ", " +
                z.ToString(format, CultureInfo.InvariantCulture) + ", " + w.ToString(format, CultureInfo.InvariantCulture) + ")";
        }
    }

    public struct Color
    {
        public float r;
        public float g;
        public float b;
        public float a;

        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }

        public static Color red { get { return new Color(1f, 0f, 0f, 1f); } }
        public static Color green { get { return new Color(0f, 1f, 0f, 1f); } }
        public static Color white { get { return new Color(1f, 1f, 1f, 1f); } }
    }

    public struct Rect
    {
        /// <summary>
        /// This stub's Rect throws away all four arguments and keeps no fields, unlike Unity's
        /// Rect, which stores the position and size and exposes them as x, y, width and height.
        /// </summary>
        public Rect(float x, float y, float width, float height) { }
    }

    public static class Mathf
    {
        public static float Abs(float f) { return Math.Abs(f); }
        public static float Max(float a, float b) { return a > b ? a : b; }
        public static float Clamp(float value, float min, float max) { return value < min ? min : value > max ? max : value; }
        public static float Clamp01(float value) { return Clamp(value, 0f, 1f); }
        /// <summary>t is clamped to 0..1, as in Unity.</summary>
        public static float Lerp(float a, float b, float t) { return a + (b - a) * Clamp01(t); }
    }

    /// <summary>Unity's Random on a System.Random; the host seeds it with InitState.</summary>
    public static class Random
    {
        static System.Random sRandom = new System.Random();

        /// <summary>
        /// A seed here gives the sequence of System.Random, not the numbers Unity's own generator
        /// gives for the same seed, so seeded results differ from the engine's.
        /// </summary>
        public static void InitState(int seed) { sRandom = new System.Random(seed); }

        /// <summary>min &lt;= result &lt; max (min when max &lt;= min).</summary>
        public static int Range(int min, int max) { return max <= min ? min : sRandom.Next(min, max); }

        /// <summary>min &lt;= result &lt;= max.</summary>
        public static float Range(float min, float max)
        {
            const int Steps = 1 << 24;
            return min + (max - min) * (sRandom.Next(0, Steps + 1) / (float)Steps);
        }
    }
}
