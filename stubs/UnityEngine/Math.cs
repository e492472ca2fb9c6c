// Plain stand-in for the Unity engine: the value types and maths (vectors, colours, rotations, Mathf, Random)
// that the scripts use, with Unity's rules (Random.Range over ints excludes its top).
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

        public static implicit operator Vector3(Vector2 v)
        {
            return new Vector3(v.x, v.y, 0);
        }

        public static implicit operator Vector2(Vector3 v)
        {
            return new Vector2(v.x, v.y);
        }

        public static float Distance(Vector2 a, Vector2 b)
        {
            return (float)Math.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y));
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

        public Vector3(float x, float y) : this(x, y, 0)
        {
        }

        public static Vector3 zero
        {
            get { return new Vector3(0, 0, 0); }
        }

        public static Vector3 one
        {
            get { return new Vector3(1, 1, 1); }
        }

        public static Vector3 forward
        {
            get { return new Vector3(0, 0, 1); }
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

        public static Vector3 LerpUnclamped(Vector3 a, Vector3 b, float t)
        {
            return a + (b - a) * t;
        }

        public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
        {
            return LerpUnclamped(a, b, Mathf.Clamp01(t));
        }

        public override string ToString()
        {
            return string.Format(System.Globalization.CultureInfo.InvariantCulture, "({0:0.##}, {1:0.##}, {2:0.##})", x, y, z);
        }
    }

    public struct Vector4
    {
        public float x;
        public float y;
        public float z;
        public float w;

        public static Vector4 one
        {
            get { return new Vector4 { x = 1, y = 1, z = 1, w = 1 }; }
        }

        public static implicit operator Color(Vector4 v)
        {
            return new Color(v.x, v.y, v.z, v.w);
        }
    }

    public struct Color
    {
        public float r;
        public float g;
        public float b;
        public float a;

        public Color(float r, float g, float b, float a = 1)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color white
        {
            get { return new Color(1, 1, 1); }
        }

        public static Color green
        {
            get { return new Color(0, 1, 0); }
        }

        public static Color yellow
        {
            get { return new Color(1, 0.92f, 0.016f); }
        }

        public static Color cyan
        {
            get { return new Color(0, 1, 1); }
        }

        public static Color operator +(Color x, Color y)
        {
            return new Color(x.r + y.r, x.g + y.g, x.b + y.b, x.a + y.a);
        }

        public static Color Lerp(Color x, Color y, float t)
        {
            // t is not clamped in this stub, so t = 2 gives a colour past y; Unity's Color.Lerp
            // clamps t to 0..1.
            return new Color(x.r + (y.r - x.r) * t, x.g + (y.g - x.g) * t, x.b + (y.b - x.b) * t, x.a + (y.a - x.a) * t);
        }
    }

    /// <summary>A rotation kept as its Euler angles: enough for the scripts, which only set and read angles.</summary>
    public struct Quaternion
    {
        public Vector3 eulerAngles;

        public static Quaternion AngleAxis(float angle, Vector3 axis)
        {
            // The Euler angles are just axis times angle, not normalised: AngleAxis(-30, forward)
            // reads back (0, 0, -30) in this stub, while Unity builds a real rotation whose
            // eulerAngles read (0, 0, 330).
            return new Quaternion { eulerAngles = axis * angle };
        }
    }

    public struct Ray
    {
        public Vector3 origin;
        public Vector3 direction;
    }

    public struct RaycastHit
    {
        public Transform transform;
    }

    public static class Mathf
    {
        public const float PI = (float)Math.PI;
        public const float Rad2Deg = 180f / PI;

        public static float Atan2(float y, float x)
        {
            return (float)Math.Atan2(y, x);
        }

        public static float Sin(float f)
        {
            return (float)Math.Sin(f);
        }

        public static float Clamp01(float f)
        {
            return f < 0 ? 0 : f > 1 ? 1 : f;
        }

        public static float Abs(float f)
        {
            return Math.Abs(f);
        }
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();

        public static int Range(int min, int max)
        {
            return max <= min ? min : random.Next(min, max);
        }

        public static float Range(float min, float max)
        {
            // The result stays below max here, since NextDouble never reaches 1; Unity's float
            // Range can return max itself.
            return min + (float)random.NextDouble() * (max - min);
        }
    }
}
