// Stand-in for UnityEngine's value types and helpers: Vector2, Vector3, Quaternion (kept as plain
// euler angles), Color, Mathf, Random and Time.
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

        public static Vector2 operator *(Vector2 a, float d)
        {
            return new Vector2(a.x * d, a.y * d);
        }

        public static implicit operator Vector3(Vector2 v)
        {
            return new Vector3(v.x, v.y, 0);
        }

        public static implicit operator Vector2(Vector3 v)
        {
            return new Vector2(v.x, v.y);
        }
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

        public static Vector3 operator +(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        }

        public static Vector3 operator -(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        }

        public static Vector3 operator *(Vector3 a, float d)
        {
            return new Vector3(a.x * d, a.y * d, a.z * d);
        }

        public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
        {
            Vector3 toTarget = target - current;
            float distance = (float)Math.Sqrt(toTarget.x * toTarget.x + toTarget.y * toTarget.y + toTarget.z * toTarget.z);
            if (distance <= maxDistanceDelta || distance == 0)
            {
                return target;
            }
            return current + toTarget * (maxDistanceDelta / distance);
        }
    }

    public struct Quaternion
    {
        Vector3 euler;

        public static Quaternion identity
        {
            get { return new Quaternion(); }
        }

        public Vector3 eulerAngles
        {
            get { return euler; }
        }

        public static Quaternion Euler(Vector3 euler)
        {
            return new Quaternion { euler = new Vector3(Angle(euler.x), Angle(euler.y), Angle(euler.z)) };
        }

        static float Angle(float degrees)
        {
            float a = degrees % 360f;
            if (a < 0)
            {
                a += 360f;
            }
            return a >= 360f ? 0 : a;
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

        public static Color red
        {
            get { return new Color(1, 0, 0, 1); }
        }

        public static Color green
        {
            get { return new Color(0, 1, 0, 1); }
        }

        public static Color white
        {
            get { return new Color(1, 1, 1, 1); }
        }
    }

    public static class Mathf
    {
        public static float Pow(float f, float p)
        {
            return (float)Math.Pow(f, p);
        }

        public static float Min(float a, float b)
        {
            return a < b ? a : b;
        }

        public static int Min(int a, int b)
        {
            return a < b ? a : b;
        }
    }

    public static class Random
    {
        static System.Random random = new System.Random();

        public static void InitState(int seed)
        {
            random = new System.Random(seed);
        }

        // The maximum is left out.
        public static int Range(int minInclusive, int maxExclusive)
        {
            return random.Next(minInclusive, maxExclusive);
        }

        // Both ends are in.
        public static float Range(float minInclusive, float maxInclusive)
        {
            double t = random.Next(0, int.MaxValue) / (double)(int.MaxValue - 1);
            return (float)(minInclusive + t * (maxInclusive - minInclusive));
        }
    }

    public static class Time
    {
        internal static double now;
        internal static double realNow;

        public static float time
        {
            get { return (float)now; }
        }

        public static float timeScale { get; set; } = 1f;

        public static float deltaTime
        {
            // Each frame lasts a fixed 0.02 seconds times timeScale in this stub, unlike Unity,
            // where deltaTime is the measured length of the last frame, so a timeScale of 0.5
            // always gives 0.01 here.
            get { return 0.02f * timeScale; }
        }

        public static float fixedDeltaTime
        {
            // This stub always returns 0.02 and has no setter, unlike Unity, where fixedDeltaTime
            // defaults to 0.02 but can be assigned.
            get { return 0.02f; }
        }
    }
}
