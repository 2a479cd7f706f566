// Stand-in for the Unity engine: vectors, rotations, colours and the maths that the scripts call.
using System;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static Vector2 up => new Vector2(0, 1);
        public static Vector2 right => new Vector2(1, 0);

        public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
        public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);
        public static Vector2 operator /(Vector2 a, float d) => new Vector2(a.x / d, a.y / d);
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);

        public override string ToString() => $"({x:0.00}, {y:0.00})";
    }

    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);

        public override string ToString() => $"({x:0.00}, {y:0.00}, {z:0.00})";
    }

    public struct Quaternion
    {
        public float x;
        public float y;
        public float z;
        public float w;

        public Quaternion(float x, float y, float z, float w)
        {
            this.x = x;
            this.y = y;
            this.z = z;
            this.w = w;
        }

        public static Quaternion identity => new Quaternion(0, 0, 0, 1);

        /// <summary>
        /// Degrees about z, then x, then y.
        /// </summary>
        public static Quaternion Euler(float x, float y, float z)
        {
            double toHalfRadians = Math.PI / 360;
            float sx = (float)Math.Sin(x * toHalfRadians), cx = (float)Math.Cos(x * toHalfRadians);
            float sy = (float)Math.Sin(y * toHalfRadians), cy = (float)Math.Cos(y * toHalfRadians);
            float sz = (float)Math.Sin(z * toHalfRadians), cz = (float)Math.Cos(z * toHalfRadians);
            return new Quaternion(cy * sx * cz + sy * cx * sz, sy * cx * cz - cy * sx * sz,
                cy * cx * sz - sy * sx * cz, cy * cx * cz + sy * sx * sz);
        }

        public static Vector3 operator *(Quaternion q, Vector3 v)
        {
            // t = 2 (q.xyz × v); v' = v + w t + q.xyz × t
            float tx = 2 * (q.y * v.z - q.z * v.y);
            float ty = 2 * (q.z * v.x - q.x * v.z);
            float tz = 2 * (q.x * v.y - q.y * v.x);
            return new Vector3(v.x + q.w * tx + q.y * tz - q.z * ty, v.y + q.w * ty + q.z * tx - q.x * tz,
                v.z + q.w * tz + q.x * ty - q.y * tx);
        }
    }

    public static class Mathf
    {
        public static float Abs(float f) => Math.Abs(f);

        public static float Clamp(float value, float min, float max) => Math.Min(Math.Max(value, min), max);

        /// <summary>
        /// One Time.deltaTime step of a critically damped spring that closes on target in about
        /// smoothTime; currentVelocity carries its speed from step to step.
        /// </summary>
        public static float SmoothDamp(float current, float target, ref float currentVelocity, float smoothTime)
        {
            // This stub uses exact exponential decay and takes no maxSpeed or deltaTime, unlike
            // Unity's SmoothDamp, which approximates the exponential with a polynomial, limits the
            // change by maxSpeed and snaps to the target instead of overshooting.
            float omega = 2f / Math.Max(0.0001f, smoothTime);
            float change = current - target;
            float push = (currentVelocity + omega * change) * Time.deltaTime;
            float decay = (float)Math.Exp(-omega * Time.deltaTime);
            currentVelocity = (currentVelocity - omega * push) * decay;
            return target + (change + push) * decay;
        }
    }

    public struct Color
    {
        public float r;
        public float g;
        public float b;
        public float a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }
    }

    public struct Color32
    {
        public byte r;
        public byte g;
        public byte b;
        public byte a;

        public Color32(byte r, byte g, byte b, byte a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static implicit operator Color(Color32 c) => new Color(c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f);
    }
}
