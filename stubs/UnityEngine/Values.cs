// Stand-in for Unity's value types and static helpers (vectors, Mathf, Time, Screen, Input, Application, Debug, Gizmos): only what the scripts call.
using System;
using System.Globalization;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static Vector2 up
        {
            get { return new Vector2(0, 1); }
        }

        public float magnitude
        {
            get { return MathF.Sqrt(x * x + y * y); }
        }

        public static Vector2 operator +(Vector2 a, Vector2 b)
        {
            return new Vector2(a.x + b.x, a.y + b.y);
        }

        public static Vector2 operator -(Vector2 a, Vector2 b)
        {
            return new Vector2(a.x - b.x, a.y - b.y);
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

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2})", x, y);
        }
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public float magnitude
        {
            get { return MathF.Sqrt(x * x + y * y + z * z); }
        }

        public void Normalize()
        {
            float length = magnitude;
            this = length > 0 ? this * (1 / length) : new Vector3(0, 0, 0);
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

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", x, y, z);
        }
    }

    // Only turns about z are used in 2D: the angles are kept as they are given, from 0 to 360
    public struct Quaternion
    {
        public Vector3 eulerAngles;

        public static Quaternion Euler(Vector3 euler)
        {
            // Unity builds a real rotation from all three angles; this stub keeps the vector and
            // only wraps z, so -90 becomes 270.
            euler.z = (euler.z % 360 + 360) % 360;
            return new Quaternion { eulerAngles = euler };
        }
    }

    public struct Rect
    {
        public float x, y, width, height;

        public Rect(float x, float y, float width, float height)
        {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
        }
    }

    public enum KeyCode
    {
        W
    }

    public static class Mathf
    {
        public static float Abs(float f)
        {
            return MathF.Abs(f);
        }

        public static float PingPong(float t, float length)
        {
            return length - MathF.Abs(t % (2 * length) - length);
        }
    }

    public static class Random
    {
        static readonly System.Random generator = new System.Random();

        public static int Range(int minInclusive, int maxExclusive)
        {
            return generator.Next(minInclusive, maxExclusive);
        }
    }

    public static class Time
    {
        /// <summary>
        /// Fixed at 0.02 seconds every frame in this stub, while Unity measures the real time
        /// between frames; time and timeSinceLevelLoad are frame counts multiplied by it.
        /// </summary>
        public static float deltaTime
        {
            get { return 0.02f; }
        }

        public static float time
        {
            get { return Engine.frameCount * deltaTime; }
        }

        public static float timeSinceLevelLoad
        {
            get { return (Engine.frameCount - Engine.levelLoadFrame) * deltaTime; }
        }
    }

    public static class Screen
    {
        /// <summary>
        /// Plain writable fields here, unlike Unity's read-only properties that report the actual
        /// display size.
        /// </summary>
        public static int width = 1920, height = 1080;
    }

    public static class Input
    {
        public static bool GetKey(KeyCode key)
        {
            return Engine.KeysHeld.Contains(key);
        }
    }

    public static class Application
    {
        public static void Quit()
        {
            Console.WriteLine("Application quits");
            Engine.Quit = true;
        }

        public static void LoadLevel(string name)
        {
            SceneManagement.SceneManager.LoadScene(name);
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.Error.WriteLine(message);
        }
    }

    public static class Gizmos
    {
        public static void DrawWireSphere(Vector3 center, float radius)
        {
            // Prints a line instead of drawing in the scene view.
            Console.WriteLine("Gizmo: wire sphere at " + center + ", radius " + radius.ToString(CultureInfo.InvariantCulture));
        }
    }

    public class WaitForSeconds
    {
        internal float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }
}
