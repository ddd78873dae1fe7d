// Stand-in for Unity's math types (Vector3, Quaternion, Color, Mathf, Random): the members the
// scripts call, with Unity's conventions (Euler angles in Z, X, Y order, read back in 0..360).
using System;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 one => new Vector3(1, 1, 1);
        public static Vector3 up => new Vector3(0, 1, 0);

        public float magnitude => (float)Math.Sqrt(x * x + y * y + z * z);

        public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator -(Vector3 a) => new Vector3(-a.x, -a.y, -a.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static Vector3 operator *(float d, Vector3 a) => a * d;
        public static Vector3 operator /(Vector3 a, float d) => new Vector3(a.x / d, a.y / d, a.z / d);

        public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
    }

    public struct Quaternion
    {
        public float x, y, z, w;

        public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

        public static Quaternion identity => new Quaternion(0, 0, 0, 1);

        /// <summary>Rotates about Z, then X, then Y, as Unity does.</summary>
        public static Quaternion Euler(float x, float y, float z)
        {
            Quaternion Axis(float deg, int i)
            {
                float h = deg * Mathf.Deg2Rad / 2, s = (float)Math.Sin(h);
                return new Quaternion(i == 0 ? s : 0, i == 1 ? s : 0, i == 2 ? s : 0, (float)Math.Cos(h));
            }
            return Axis(y, 1) * Axis(x, 0) * Axis(z, 2);
        }

        public static Quaternion Euler(Vector3 e) => Euler(e.x, e.y, e.z);

        public Vector3 eulerAngles
        {
            get
            {
                float Deg(double rad) => (float)((rad * Mathf.Rad2Deg % 360 + 360) % 360);
                return new Vector3(
                    Deg(Math.Asin(Math.Clamp(2 * (w * x - y * z), -1, 1))),
                    Deg(Math.Atan2(2 * (x * z + w * y), 1 - 2 * (x * x + y * y))),
                    Deg(Math.Atan2(2 * (x * y + w * z), 1 - 2 * (x * x + z * z))));
            }
        }

        internal static Quaternion Inverse(Quaternion q) => new Quaternion(-q.x, -q.y, -q.z, q.w);

        public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
            a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
            a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
            a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
            a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

        public static Vector3 operator *(Quaternion q, Vector3 v)
        {
            var u = new Vector3(q.x, q.y, q.z);
            Vector3 t = Cross(u, v) * 2;
            return v + t * q.w + Cross(u, t);
        }

        static Vector3 Cross(Vector3 a, Vector3 b) => new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }

        public static Color black => new Color(0, 0, 0, 1);
        public static Color white => new Color(1, 1, 1, 1);
    }

    public static class Mathf
    {
        internal const float Deg2Rad = (float)Math.PI / 180, Rad2Deg = 180 / (float)Math.PI;

        public static float Lerp(float a, float b, float t) => a + (b - a) * Clamp(t, 0, 1);

        public static float Clamp(float value, float min, float max) => value < min ? min : value > max ? max : value;

        public static float Abs(float f) => Math.Abs(f);

        public static int FloorToInt(float f) => (int)Math.Floor(f);

        internal static float DeltaAngle(float current, float target)
        {
            float d = ((target - current) % 360 + 360) % 360;
            return d > 180 ? d - 360 : d;
        }

        public static float MoveTowardsAngle(float current, float target, float maxDelta)
        {
            float d = DeltaAngle(current, target);
            // Within reach, this returns current plus the short difference, which can differ from
            // target by whole turns: current 10 and target 370 give 10. Unity returns target
            // itself in that case.
            return Math.Abs(d) <= maxDelta ? current + d : current + Math.Sign(d) * maxDelta;
        }
    }

    public static class Random
    {
        static readonly System.Random rng = new System.Random();

        public static Vector3 insideUnitSphere
        {
            get
            {
                while (true)
                {
                    var v = new Vector3((float)rng.NextDouble() * 2 - 1, (float)rng.NextDouble() * 2 - 1, (float)rng.NextDouble() * 2 - 1);
                    if (v.magnitude <= 1) return v;
                }
            }
        }
    }
}
