// Stand-in for the Unity engine, not the real one: the vector, rotation and random members that src/ calls.
using System;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z) {
            this.x = x;
            this.y = y;
            this.z = z;
        }
        public static Vector3 forward => new Vector3(0f, 0f, 1f);
        public float magnitude => MathF.Sqrt(Dot(this, this));

        public void Normalize() {
            float length = magnitude;
            this = length > 1e-5f ? this / length : new Vector3();
        }
        public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;
        internal static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static Vector3 operator /(Vector3 a, float d) => new Vector3(a.x / d, a.y / d, a.z / d);
    }

    public struct Quaternion
    {
        public float x, y, z, w;

        public Quaternion(float x, float y, float z, float w) {
            this.x = x;
            this.y = y;
            this.z = z;
            this.w = w;
        }
        public static Quaternion identity => new Quaternion(0f, 0f, 0f, 1f);

        // Turns +z toward view: a yaw about y after a pitch about x.
        public void SetLookRotation(Vector3 view) {
            view.Normalize();
            float pitch = MathF.Asin(Mathf.Clamp(-view.y, -1f, 1f)) / 2f, yaw = MathF.Atan2(view.x, view.z) / 2f;
            this = new Quaternion(0f, MathF.Sin(yaw), 0f, MathF.Cos(yaw)) * new Quaternion(MathF.Sin(pitch), 0f, 0f, MathF.Cos(pitch));
        }
        // t is clamped; toward a zero quaternion (new Quaternion()) the rotation stays where it is.
        public static Quaternion Slerp(Quaternion a, Quaternion b, float t) {
            t = Mathf.Clamp(t, 0f, 1f);
            float dot = a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w, sign = dot < 0f ? -1f : 1f;
            float angle = MathF.Acos(Mathf.Clamp(dot * sign, 0f, 1f)), sin = MathF.Sin(angle);
            float fromA = sin < 1e-4f ? 1f - t : MathF.Sin((1f - t) * angle) / sin;
            float fromB = sign * (sin < 1e-4f ? t : MathF.Sin(t * angle) / sin);
            Quaternion q = new Quaternion(a.x * fromA + b.x * fromB, a.y * fromA + b.y * fromB, a.z * fromA + b.z * fromB, a.w * fromA + b.w * fromB);
            float length = MathF.Sqrt(q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w);
            return length < 1e-4f ? a : new Quaternion(q.x / length, q.y / length, q.z / length, q.w / length);
        }
        internal static Quaternion Inverse(Quaternion q) => new Quaternion(-q.x, -q.y, -q.z, q.w);

        public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
            a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
            a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
            a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
            a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
        public static Vector3 operator *(Quaternion q, Vector3 v) {
            Quaternion turned = q * new Quaternion(v.x, v.y, v.z, 0f) * Inverse(q);
            return new Vector3(turned.x, turned.y, turned.z);
        }
    }

    public static class Mathf
    {
        public static float Clamp(float value, float min, float max) => value < min ? min : value > max ? max : value;
        public static float Min(float a, float b) => a < b ? a : b;
    }

    public static class Random
    {
        /// <summary>
        /// A seed gives other draws here than in Unity, whose generator is not System.Random, so a
        /// seed found with this class does not carry over to Unity.
        /// </summary>
        static System.Random generator = new System.Random();

        public static void InitState(int seed) {
            generator = new System.Random(seed);
        }
        // max excluded
        public static int Range(int min, int max) => generator.Next(min, max);
        // max included
        public static float Range(float min, float max) => min + (max - min) * (generator.Next(16777217) / 16777216f);
    }
}
