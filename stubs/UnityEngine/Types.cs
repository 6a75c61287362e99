// Stand-in for the Unity engine: maths, physics boxes, input, time, stored settings, animation and
// sound, with only what this game's scripts, its start and its tests use. No device is touched.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }

        /// <summary>The factor is clamped to 0..1.</summary>
        public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
        {
            return a + (b - a) * Math.Clamp(t, 0f, 1f);
        }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1})", x, y, z);
        }
    }

    public struct Vector2
    {
        public float x, y;
    }

    public struct Quaternion
    {
        public static Quaternion identity { get { return new Quaternion(); } }
    }

    public static class Time
    {
        public static float deltaTime;
        public static float timeScale = 1;
    }

    public enum KeyCode { Escape }

    public static class Input
    {
        /// <summary>The key the start presses for one frame.</summary>
        public static KeyCode? keyDown;

        public static bool GetKeyDown(KeyCode key)
        {
            return keyDown == key;
        }
    }

    public static class Random
    {
        static System.Random random = new System.Random();

        public static void InitState(int seed)
        {
            random = new System.Random(seed);
        }

        /// <summary>The upper bound is excluded.</summary>
        public static int Range(int min, int max)
        {
            return random.Next(min, max);
        }
    }

    /// <summary>The developer's log goes to standard error, apart from what the player sees.</summary>
    public static class Debug
    {
        public static void Log(object message)
        {
            Console.Error.WriteLine(message);
        }

        public static void Log(object message, Object context)
        {
            Console.Error.WriteLine(message + " (" + context.name + ")");
        }
    }

    /// <summary>Kept in a file beside the program, so the values are there at the next start.</summary>
    public static class PlayerPrefs
    {
        static readonly string file = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt");
        static readonly Dictionary<string, int> values = File.Exists(file)
            ? File.ReadAllLines(file).Select(line => line.Split('=')).ToDictionary(pair => pair[0], pair => int.Parse(pair[1]))
            : new Dictionary<string, int>();

        public static bool HasKey(string key) { return values.ContainsKey(key); }
        public static int GetInt(string key, int defaultValue = 0) { return values.TryGetValue(key, out int value) ? value : defaultValue; }

        public static void SetInt(string key, int value)
        {
            values[key] = value;
            Save();
        }

        public static void DeleteAll()
        {
            values.Clear();
            Save();
        }

        static void Save()
        {
            File.WriteAllLines(file, values.Select(pair => pair.Key + "=" + pair.Value));
        }
    }

    public static class Application
    {
        /// <summary>The scene is dropped and built anew at the end of the frame.</summary>
        public static void LoadLevel(int index)
        {
            Engine.loadRequested = true;
        }

        public static void Quit()
        {
            Engine.quit = true;
        }

        /// <summary>There is no browser here: the address is printed.</summary>
        public static void OpenURL(string url)
        {
            Console.WriteLine("open " + url);
        }
    }

    /// <summary>An axis-aligned box around the object's position plus center.</summary>
    public class Collider : Component
    {
        public Vector3 center;
        public Vector3 size;
        public bool isTrigger;

        internal virtual Vector3 Extent() { return size; }
    }

    /// <summary>A box radius wide and height tall; the ground is the plane y = 0.</summary>
    public class CharacterController : Collider
    {
        public float radius;
        public float height;
        public bool isGrounded;

        internal override Vector3 Extent() { return new Vector3(radius * 2, height, radius * 2); }

        /// <summary>A move that would end below the ground stops on it, grounded.</summary>
        public void Move(Vector3 motion)
        {
            Vector3 target = transform.position + motion;
            isGrounded = target.y <= 0;
            if (isGrounded) target.y = 0;
            transform.position = target;
        }
    }

    /// <summary>Nothing is animated here: the state the scripts set is not shown.</summary>
    public class Animator : Behaviour
    {
        public void SetInteger(string name, int value) { }
    }

    /// <summary>
    /// No device and no sound files: a source prints its name when it plays, and only a looping
    /// one goes on playing.
    /// </summary>
    public class AudioSource : Behaviour
    {
        public bool mute;
        public bool loop;
        bool paused;

        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = loop;
            Console.WriteLine("sound " + gameObject.name + (mute ? " (muted)" : ""));
        }

        public void Pause()
        {
            if (!isPlaying) return;
            paused = true;
            isPlaying = false;
        }

        /// <summary>Plays again only what Pause stopped.</summary>
        public void UnPause()
        {
            if (paused) Play();
            paused = false;
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }
}
