// Stand-in for UnityEngine's core types: math, time, logging, application and screen settings,
// PlayerPrefs kept in a file, JSON, screenshots, rendering components and inspector attributes.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static Vector2 zero { get { return new Vector2(0, 0); } }
        public float magnitude { get { return (float)Math.Sqrt(x * x + y * y); } }
        public static Vector2 operator +(Vector2 a, Vector2 b) { return new Vector2(a.x + b.x, a.y + b.y); }
        public static Vector2 operator *(Vector2 a, float d) { return new Vector2(a.x * d, a.y * d); }
        public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
        public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
        public override string ToString() { return string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2})", x, y); }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z = 0) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
        public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }
        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
        public static Vector3 operator *(float d, Vector3 a) { return a * d; }
        public static Vector3 operator /(Vector3 a, float d) { return new Vector3(a.x / d, a.y / d, a.z / d); }
        public static Vector3 Lerp(Vector3 a, Vector3 b, float t) { return a + (b - a) * t; }
        public override string ToString() { return string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", x, y, z); }
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a = 1f) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color white { get { return new Color(1, 1, 1); } }
        public static Color red { get { return new Color(1, 0, 0); } }
        public static Color operator *(Color c, float d) { return new Color(c.r * d, c.g * d, c.b * d, c.a * d); }
        public static Color operator +(Color x, Color y) { return new Color(x.r + y.r, x.g + y.g, x.b + y.b, x.a + y.a); }
        public static bool operator ==(Color x, Color y) { return x.r == y.r && x.g == y.g && x.b == y.b && x.a == y.a; }
        public static bool operator !=(Color x, Color y) { return !(x == y); }
        public override bool Equals(object o) { return o is Color c && c == this; }
        public override int GetHashCode() { return r.GetHashCode() ^ a.GetHashCode(); }
        public override string ToString() { return string.Format(CultureInfo.InvariantCulture, "RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a); }
    }

    public static class Mathf
    {
        public const float PI = (float)Math.PI;
        public static float Abs(float f) { return Math.Abs(f); }
        public static int Abs(int i) { return Math.Abs(i); }
        public static float Sin(float f) { return (float)Math.Sin(f); }
        public static float Cos(float f) { return (float)Math.Cos(f); }
        public static float Clamp01(float f) { return Math.Max(0f, Math.Min(1f, f)); }
        public static int Max(int a, int b) { return Math.Max(a, b); }
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();
        public static int Range(int min, int max) { return max <= min ? min : random.Next(min, max); }
        /// <summary>
        /// The result is below max, as NextDouble is below 1; Unity's float Range can return max
        /// itself.
        /// </summary>
        public static float Range(float min, float max) { return min + (float)random.NextDouble() * (max - min); }
    }

    public static class Time
    {
        public static float timeScale = 1f;
        public static float deltaTime, unscaledDeltaTime, time, realtimeSinceStartup;
        public static float fixedDeltaTime = 0.02f;
        public static int frameCount;

        internal static void Advance(float dt)
        {
            unscaledDeltaTime = dt;
            deltaTime = dt * timeScale;
            time += deltaTime;
            // Real time advances only with simulated frames, not with the wall clock as in Unity.
            realtimeSinceStartup += dt;
            frameCount++;
        }

        internal static void Reset()
        {
            timeScale = 1f;
            deltaTime = unscaledDeltaTime = time = realtimeSinceStartup = 0;
            frameCount = 0;
        }
    }

    public enum LogType { Error, Assert, Warning, Log, Exception }

    public static class Debug
    {
        public static void Log(object message) { Application.Write(message, LogType.Log); }
        public static void LogWarning(object message) { Application.Write(message, LogType.Warning); }
        public static void LogError(object message) { Application.Write(message, LogType.Error); }
        public static void LogException(Exception exception) { Application.Write(exception, LogType.Exception); }
    }

    public enum RuntimePlatform { OSXPlayer, WindowsPlayer, IPhonePlayer, Android, LinuxPlayer }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);
        public static event LogCallback logMessageReceived;
        public static event Action quitting;

        /// <summary>
        /// Always Android here, whatever the host runs on; Unity reports the actual platform.
        /// </summary>
        public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
        public static int targetFrameRate = 60;
        /// <summary>Where saves and screenshots go; a setting of the host.</summary>
        public static string persistentDataPath = Environment.GetEnvironmentVariable("GAME_DATA") ?? Path.Combine(Environment.CurrentDirectory, "save");

        internal static void Write(object message, LogType type)
        {
            string text = message == null ? "Null" : message.ToString();
            // The stack trace is always empty, where Unity passes the call stack.
            if (logMessageReceived != null) logMessageReceived(text, string.Empty, type);
            else Console.WriteLine(text);
        }

        public static void OpenURL(string url) { Debug.Log("OpenURL: " + url); }

        public static void Quit()
        {
            // The process keeps running here: it only logs, saves prefs and raises quitting, where
            // Unity ends the player.
            Debug.Log("Application.Quit");
            PlayerPrefs.Save();
            if (quitting != null) quitting();
        }
    }

    public struct Resolution { public int width, height; }

    public static class Screen
    {
        public static int width = 1080, height = 1920;
        public static Resolution currentResolution { get { return new Resolution { width = width, height = height }; } }
        public static void SetResolution(int w, int h, bool fullscreen)
        {
            // Takes effect at once here; Unity applies a resolution change when the current frame
            // ends.
            width = w;
            height = h;
            Debug.Log("Screen.SetResolution " + w + "x" + h);
        }
    }

    public class Display
    {
        public static Display main = new Display();
        public int systemWidth = 1080, systemHeight = 1920;
    }

    public static class QualitySettings
    {
        static int level = 2;
        public static int GetQualityLevel() { return level; }
        public static void SetQualityLevel(int index) { level = index; }
    }

    public enum KeyCode { None, R }

    public static class Input
    {
        /// <summary>
        /// No key ever reads as held here.
        /// </summary>
        public static bool GetKey(KeyCode key) { return false; }
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, object> values;
        static bool dirty;
        /// <summary>
        /// Prefs live in one tab-separated text file under persistentDataPath, not in the platform
        /// store Unity uses.
        /// </summary>
        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "prefs.txt"); } }

        static Dictionary<string, object> Values
        {
            get
            {
                if (values != null) return values;
                values = new Dictionary<string, object>();
                if (File.Exists(FilePath))
                    foreach (string line in File.ReadAllLines(FilePath))
                    {
                        string[] p = line.Split('\t');
                        if (p.Length != 3) continue;
                        string v = Uri.UnescapeDataString(p[2]);
                        values[Uri.UnescapeDataString(p[1])] = p[0] == "i" ? (object)int.Parse(v) : v;
                    }
                return values;
            }
        }

        public static int GetInt(string key, int defaultValue = 0) { return Values.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
        public static string GetString(string key, string defaultValue = "") { return Values.TryGetValue(key, out object v) && v is string s ? s : defaultValue; }
        public static void SetInt(string key, int value) { Values[key] = value; dirty = true; }
        public static void SetString(string key, string value) { Values[key] = value ?? string.Empty; dirty = true; }
        public static void DeleteAll() { Values.Clear(); dirty = true; }

        public static void Save()
        {
            if (!dirty) return;
            dirty = false;
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllLines(FilePath, Values.Select(kv => (kv.Value is int ? "i\t" : "s\t") + Uri.EscapeDataString(kv.Key) + "\t" + Uri.EscapeDataString(kv.Value.ToString())));
        }

        internal static void Reload() { values = null; dirty = false; }
    }

    public static class JsonUtility
    {
        public static T FromJson<T>(string json)
        {
            // Public settable properties are filled too and private [SerializeField] fields are
            // not, unlike JsonUtility, which reads serialized fields only.
            return JsonSerializer.Deserialize<T>(json, new JsonSerializerOptions { IncludeFields = true });
        }
    }

    public static class ScreenCapture
    {
        // A blank 1x1 PNG stands in for the rendered frame.
        static readonly byte[] blank = Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mNkYPhfDwAChwGA60e6kgAAAABJRU5ErkJggg==");

        public static void CaptureScreenshot(string filename, int superSize = 1)
        {
            Directory.CreateDirectory(Application.persistentDataPath);
            // Written at once with a blank image; Unity writes the rendered frame once the frame
            // ends.
            File.WriteAllBytes(Path.Combine(Application.persistentDataPath, filename), blank);
            Debug.Log("Screenshot saved: " + filename);
        }
    }

    public struct Keyframe
    {
        public float time, value, inTangent, outTangent;
        public Keyframe(float time, float value) : this(time, value, 0, 0) { }
        public Keyframe(float time, float value, float inTangent, float outTangent)
        {
            this.time = time; this.value = value; this.inTangent = inTangent; this.outTangent = outTangent;
        }
    }

    public class AnimationCurve
    {
        public Keyframe[] keys;
        public AnimationCurve(params Keyframe[] keys) { this.keys = keys; }

        public float Evaluate(float t)
        {
            if (keys.Length == 0) return 0;
            if (t <= keys[0].time) return keys[0].value;
            for (int i = 1; i < keys.Length; i++)
            {
                Keyframe a = keys[i - 1], b = keys[i];
                if (t > b.time) continue;
                float d = b.time - a.time, s = (t - a.time) / d, s2 = s * s, s3 = s2 * s;
                return (2 * s3 - 3 * s2 + 1) * a.value + (s3 - 2 * s2 + s) * d * a.outTangent
                    + (-2 * s3 + 3 * s2) * b.value + (s3 - s2) * d * b.inTangent;
            }
            return keys[keys.Length - 1].value;
        }
    }

    public class Shader : Object
    {
        static readonly Dictionary<string, Shader> shaders = new Dictionary<string, Shader>();
        public static Shader Find(string name)
        {
            // Any name gives a shader, cached per name; Unity returns null for a shader it can't
            // find.
            if (!shaders.TryGetValue(name, out Shader s)) shaders[name] = s = new Shader { name = name };
            return s;
        }
    }

    public class Material : Object
    {
        public Shader shader;
        public Material(Shader shader) { this.shader = shader; }
    }

    public class Sprite : Object { }

    public class Renderer : Component { }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public enum CameraClearFlags { Skybox = 1, SolidColor = 2, Depth = 3, Nothing = 4 }

    public class Camera : Behaviour
    {
        public CameraClearFlags clearFlags = CameraClearFlags.Skybox;
        public float orthographicSize = 5f;
        public float nearClipPlane = 0.3f;
    }

    public class ParticleSystem : Component
    {
        public float time;
        /// <summary>
        /// Only the time moves: no particles are simulated and withChildren is ignored.
        /// </summary>
        public void Simulate(float t, bool withChildren, bool restart) { time = restart ? t : time + t; }
    }

    public sealed class CanvasGroup : Behaviour
    {
        public float alpha = 1f;
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public Type m_Type;
        public RequireComponent(Type requiredComponent) { m_Type = requiredComponent; }
    }

    public sealed class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName, int order = 0) { }
    }

    public sealed class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    public sealed class TooltipAttribute : Attribute { public TooltipAttribute(string tooltip) { } }
    public sealed class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
    public sealed class HideInInspector : Attribute { }
    public sealed class SerializeField : Attribute { }

    public class ScriptableObject : Object { }
}
