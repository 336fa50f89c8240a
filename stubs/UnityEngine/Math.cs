// A stand-in for Unity's math types (UnityEngine), not the real engine: written from the calls
// the game makes, with plain formulas. Quaternion follows Unity's conventions (Euler order Z, X, Y;
// eulerAngles in 0..360) so that rotations read back as the game expects.
using System;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y) { this.x = x; this.y = y; }

        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0f);
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

        public float magnitude => MathF.Sqrt(x * x + y * y + z * z);

        public static Vector3 forward => new Vector3(0f, 0f, 1f);

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static Vector3 operator /(Vector3 a, float d) => new Vector3(a.x / d, a.y / d, a.z / d);

        // Helpers for the stand-in itself.
        internal static Vector3 Mul(Vector3 a, Vector3 b) => new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);
        internal static Vector3 Div(Vector3 a, Vector3 b) =>
            new Vector3(b.x == 0f ? 0f : a.x / b.x, b.y == 0f ? 0f : a.y / b.y, b.z == 0f ? 0f : a.z / b.z);
        /// <summary>
        /// Dot and Cross are internal here, while Unity's Vector3.Dot and Vector3.Cross are public,
        /// so game code cannot call them.
        /// </summary>
        internal static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;
        internal static Vector3 Cross(Vector3 a, Vector3 b) =>
            new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
        internal Vector3 Unit() { float m = magnitude; return m > 1e-12f ? this / m : new Vector3(0f, 0f, 0f); }
        internal float MaxAbs() => MathF.Max(MathF.Abs(x), MathF.Max(MathF.Abs(y), MathF.Abs(z)));
    }

    public struct Quaternion
    {
        public float x, y, z;
        internal float w; // the game reads x, y and z only

        internal Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

        /// <summary>
        /// Internal here, unlike Unity's public Quaternion.identity.
        /// </summary>
        internal static Quaternion identity => new Quaternion(0f, 0f, 0f, 1f);

        // Unity applies Z first, then X, then Y: q = qy * qx * qz.
        internal static Quaternion Euler(float x, float y, float z)
        {
            // This three-float Euler overload is internal here, while Unity's is public.
            const float h = MathF.PI / 360f;
            var qx = new Quaternion(MathF.Sin(x * h), 0f, 0f, MathF.Cos(x * h));
            var qy = new Quaternion(0f, MathF.Sin(y * h), 0f, MathF.Cos(y * h));
            var qz = new Quaternion(0f, 0f, MathF.Sin(z * h), MathF.Cos(z * h));
            return qy * qx * qz;
        }

        public static Quaternion Euler(Vector3 euler) => Euler(euler.x, euler.y, euler.z);

        /// <summary>
        /// Only a getter here; Unity's eulerAngles can also be set.
        /// </summary>
        public Vector3 eulerAngles
        {
            get
            {
                // Rotation matrix entries of R = Ry * Rx * Rz.
                float m02 = 2f * (x * z + y * w), m22 = 1f - 2f * (x * x + y * y);
                float m10 = 2f * (x * y + z * w), m11 = 1f - 2f * (x * x + z * z);
                float m12 = 2f * (y * z - x * w);
                float m00 = 1f - 2f * (y * y + z * z), m20 = 2f * (x * z - y * w);
                float ax, ay, az;
                if (MathF.Abs(m12) < 0.99999f)
                {
                    ax = MathF.Asin(-m12);
                    ay = MathF.Atan2(m02, m22);
                    az = MathF.Atan2(m10, m11);
                }
                else
                {
                    ax = m12 < 0f ? MathF.PI / 2f : -MathF.PI / 2f;
                    ay = MathF.Atan2(-m20, m00);
                    az = 0f;
                }
                return new Vector3(Wrap(ax * Mathf.Rad2Deg), Wrap(ay * Mathf.Rad2Deg), Wrap(az * Mathf.Rad2Deg));
            }
        }

        static float Wrap(float deg)
        {
            deg %= 360f;
            if (deg < 0f) deg += 360f;
            return deg >= 360f || deg == 0f ? 0f : deg;
        }

        public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
            a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
            a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
            a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
            a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

        public static Vector3 operator *(Quaternion q, Vector3 v)
        {
            var u = new Vector3(q.x, q.y, q.z);
            Vector3 t = Vector3.Cross(u, v) * 2f;
            return v + t * q.w + Vector3.Cross(u, t);
        }

        /// <summary>
        /// An instance method here, where Unity offers the static Quaternion.Inverse(q).
        /// </summary>
        internal Quaternion Inverse()
        {
            float n = x * x + y * y + z * z + w * w;
            if (n < 1e-12f) return identity;
            return new Quaternion(-x / n, -y / n, -z / n, w / n);
        }

        // The rotation whose forward (0,0,1) is `forward` and whose up leans to `up`.
        internal static Quaternion LookRotation(Vector3 forward, Vector3 up)
        {
            // LookRotation is internal here; Unity's Quaternion.LookRotation is public.
            Vector3 f = forward.Unit();
            if (f.magnitude == 0f) return identity;
            Vector3 r = Vector3.Cross(up, f).Unit();
            if (r.magnitude == 0f) r = Vector3.Cross(new Vector3(0f, 0f, 1f), f).Unit();
            if (r.magnitude == 0f) r = new Vector3(1f, 0f, 0f);
            Vector3 u = Vector3.Cross(f, r);
            // Columns of the matrix are r, u, f.
            float m00 = r.x, m01 = u.x, m02 = f.x, m10 = r.y, m11 = u.y, m12 = f.y, m20 = r.z, m21 = u.z, m22 = f.z;
            float tr = m00 + m11 + m22;
            Quaternion q;
            if (tr > 0f)
            {
                float s = MathF.Sqrt(tr + 1f) * 2f;
                q = new Quaternion((m21 - m12) / s, (m02 - m20) / s, (m10 - m01) / s, 0.25f * s);
            }
            else if (m00 > m11 && m00 > m22)
            {
                float s = MathF.Sqrt(1f + m00 - m11 - m22) * 2f;
                q = new Quaternion(0.25f * s, (m01 + m10) / s, (m02 + m20) / s, (m21 - m12) / s);
            }
            else if (m11 > m22)
            {
                float s = MathF.Sqrt(1f + m11 - m00 - m22) * 2f;
                q = new Quaternion((m01 + m10) / s, 0.25f * s, (m12 + m21) / s, (m02 - m20) / s);
            }
            else
            {
                float s = MathF.Sqrt(1f + m22 - m00 - m11) * 2f;
                q = new Quaternion((m02 + m20) / s, (m12 + m21) / s, 0.25f * s, (m10 - m01) / s);
            }
            return q;
        }
    }

    public struct Color
    {
        /// <summary>
        /// The channels are internal here, while Unity's Color exposes r, g, b and a as public
        /// fields.
        /// </summary>
        internal float r, g, b, a;

        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }

        public static Color red => new Color(1f, 0f, 0f, 1f);
        public static Color white => new Color(1f, 1f, 1f, 1f);
    }

    public static class Mathf
    {
        public const float PI = MathF.PI;
        public const float Deg2Rad = MathF.PI / 180f;
        public const float Rad2Deg = 180f / MathF.PI;

        public static float Sqrt(float f) => MathF.Sqrt(f);
        public static float Pow(float f, float p) => MathF.Pow(f, p);
        public static float Abs(float f) => MathF.Abs(f);
        public static float Atan(float f) => MathF.Atan(f);
        public static float Atan2(float y, float x) => MathF.Atan2(y, x);
        public static float Sin(float f) => MathF.Sin(f);
        public static float Cos(float f) => MathF.Cos(f);
    }

    // One generator for the whole game, re-seeded by Host.Seed.
    public static class Random
    {
        static System.Random rng = new System.Random();

        internal static void Seed(int seed) => rng = new System.Random(seed);

        // max is excluded, as in Unity (and min is returned when max <= min).
        public static int Range(int min, int max) => max <= min ? min : rng.Next(min, max);

        // max is included.
        public static float Range(float min, float max) => min + (float)(rng.Next() / (double)(int.MaxValue - 1)) * (max - min);
    }
}
