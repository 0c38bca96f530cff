// A plain stand-in for the Unity engine's math types, not the real thing: only the members that the
// game's scripts and the example call.
using System;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 forward => new Vector3(0, 0, 1);
        public float magnitude => (float)Math.Sqrt(x * x + y * y + z * z);
        /// <summary>
        /// Any index but 0 or 1 gives z here, and there is no setter; Unity's indexer throws
        /// outside 0 to 2 and can be assigned.
        /// </summary>
        public float this[int i] => i == 0 ? x : i == 1 ? y : z;

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);

        public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;
        public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * Mathf.Clamp01(t);

        /// <summary>The angle in degrees between two directions.</summary>
        public static float Angle(Vector3 a, Vector3 b)
        {
            // A zero vector divides by zero and gives NaN here, while Unity's Vector3.Angle
            // returns 0.
            var cos = (a.x * b.x + a.y * b.y + a.z * b.z) / (a.magnitude * b.magnitude);
            return (float)(Math.Acos(Math.Clamp(cos, -1, 1)) * 180 / Math.PI);
        }
    }

    public struct Quaternion
    {
        public float x, y, z, w;

        public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

        public static Quaternion identity => new Quaternion(0, 0, 0, 1);

        static Quaternion Axis(float degrees, float ax, float ay, float az)
        {
            var half = degrees * Math.PI / 360;
            var s = (float)Math.Sin(half);
            return new Quaternion(ax * s, ay * s, az * s, (float)Math.Cos(half));
        }

        /// <summary>As in Unity: z degrees about z first, then x about x, then y about y.</summary>
        public static Quaternion Euler(float x, float y, float z) => Axis(y, 0, 1, 0) * Axis(x, 1, 0, 0) * Axis(z, 0, 0, 1);
        public static Quaternion Euler(Vector3 euler) => Euler(euler.x, euler.y, euler.z);

        /// <summary>Faces the direction with no roll: yaw about y, then pitch down for a direction below.</summary>
        public static Quaternion LookRotation(Vector3 direction) => Euler(
            (float)(-Math.Asin(direction.y / direction.magnitude) * 180 / Math.PI),
            (float)(Math.Atan2(direction.x, direction.z) * 180 / Math.PI), 0);

        static float Degrees(double radians) => (float)((radians * 180 / Math.PI + 360) % 360);

        public Vector3 eulerAngles => new Vector3(
            Degrees(Math.Asin(Math.Clamp(2 * (w * x - y * z), -1, 1))),
            Degrees(Math.Atan2(2 * (x * z + w * y), 1 - 2 * (x * x + y * y))),
            Degrees(Math.Atan2(2 * (x * y + w * z), 1 - 2 * (x * x + z * z))));

        public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
            a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
            a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
            a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
            a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

        public static Vector3 operator *(Quaternion q, Vector3 v)
        {
            var r = q * new Quaternion(v.x, v.y, v.z, 0) * new Quaternion(-q.x, -q.y, -q.z, q.w);
            return new Vector3(r.x, r.y, r.z);
        }
    }

    public static class Mathf
    {
        public static float Clamp01(float t) => Math.Clamp(t, 0, 1);
        public static float Lerp(float a, float b, float t) => a + (b - a) * Clamp01(t);
    }

    public static class Random
    {
        static readonly System.Random source = new System.Random();

        /// <summary>The upper bound is excluded.</summary>
        public static int Range(int min, int max) => source.Next(min, max);
        /// <summary>
        /// NextDouble never reaches 1, so max is never returned, unlike Unity's float Random.Range,
        /// which includes max.
        /// </summary>
        public static float Range(float min, float max) => min + (float)source.NextDouble() * (max - min);
    }
}
