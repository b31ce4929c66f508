// Stand-in for the Unity engine (UnityEngine): time, input, saved values, logging, math and the
// plain records of audio, animation, rendering and physics. Not Unity's code.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1;
        public static float fixedDeltaTime = 0.02f;
        public static float time => (float)EngineHost.time;
        public static int frameCount => EngineHost.frameCount;
    }

    public static class Random
    {
        static readonly System.Random rng = new System.Random();
        public static int Range(int min, int max) => min < max ? rng.Next(min, max) : min;
        /// <summary>
        /// This float overload never returns max, since NextDouble is below 1, while Unity's float
        /// Range includes max.
        /// </summary>
        public static float Range(float min, float max) => min + (float)rng.NextDouble() * (max - min);
    }

    public enum KeyCode { Escape }
    public enum TouchPhase { Began, Moved }
    public enum RuntimePlatform { Android }
    public enum LogType { Error, Assert, Warning, Log, Exception }

    public struct Touch
    {
        public TouchPhase phase;
        public Vector2 deltaPosition;
    }

    public static class Input
    {
        public static bool GetKey(KeyCode key) => EngineHost.keys.Contains(key);
        /// <summary>
        /// Here GetKeyDown is true on every step the key is held, unlike Unity, where it is true
        /// only in the frame the key goes down.
        /// </summary>
        public static bool GetKeyDown(KeyCode key) => EngineHost.keys.Contains(key);
        public static int touchCount => EngineHost.touches.Count;
        public static Touch GetTouch(int index) => EngineHost.touches[index];
    }

    public static class PlayerPrefs
    {
        public static int GetInt(string key, int defaultValue = 0) => EngineHost.prefs.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0) => EngineHost.prefs.TryGetValue(key, out var v) && v is float f ? f : defaultValue;
        public static string GetString(string key, string defaultValue = "") => EngineHost.prefs.TryGetValue(key, out var v) && v is string s ? s : defaultValue;
        public static void SetInt(string key, int value) => EngineHost.prefs[key] = value;
        public static void SetFloat(string key, float value) => EngineHost.prefs[key] = value;
        public static void SetString(string key, string value) => EngineHost.prefs[key] = value;
        public static void DeleteKey(string key) => EngineHost.prefs.Remove(key);
    }

    public static class Debug
    {
        public static void Log(object message) => Application.Log(message?.ToString());
    }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);
        public static event LogCallback logMessageReceived;
        /// <summary>
        /// Always Android in this stub, whereas Unity reports the platform it is actually running
        /// on.
        /// </summary>
        public static RuntimePlatform platform => RuntimePlatform.Android;
        public static void OpenURL(string url) => Debug.Log("OpenURL " + url);
        internal static void Log(string message) => logMessageReceived?.Invoke(message, "", LogType.Log);
        internal static void ClearListeners() => logMessageReceived = null;
    }

    public static class QualitySettings
    {
        static int level;
        public static int vSyncCount, antiAliasing;
        /// <summary>
        /// Only the index is stored here; applyExpensiveChanges is ignored and no setting changes,
        /// unlike Unity, which applies the level.
        /// </summary>
        public static void SetQualityLevel(int index, bool applyExpensiveChanges) => level = index;
        public static int GetQualityLevel() => level;
    }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
    }

    public struct Quaternion
    {
        public float x, y, z, w;
        public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
        public static Quaternion identity => new Quaternion(0, 0, 0, 1);

        /// <summary>Rotates z degrees about z, then x about x, then y about y, as Unity does.</summary>
        public static Quaternion Euler(float x, float y, float z)
        {
            double h = Math.PI / 360;
            double cx = Math.Cos(x * h), sx = Math.Sin(x * h), cy = Math.Cos(y * h), sy = Math.Sin(y * h), cz = Math.Cos(z * h), sz = Math.Sin(z * h);
            return new Quaternion((float)(cy * sx * cz + sy * cx * sz), (float)(sy * cx * cz - cy * sx * sz),
                (float)(cy * cx * sz - sy * sx * cz), (float)(cy * cx * cz + sy * sx * sz));
        }

        public Vector3 eulerAngles
        {
            get
            {
                double d = 180 / Math.PI;
                double ex = Math.Asin(Math.Clamp(2 * (w * x - y * z), -1, 1)) * d;
                double ey = Math.Atan2(2 * (w * y + x * z), 1 - 2 * (x * x + y * y)) * d;
                double ez = Math.Atan2(2 * (w * z + x * y), 1 - 2 * (x * x + z * z)) * d;
                return new Vector3((float)((ex + 360) % 360), (float)((ey + 360) % 360), (float)((ez + 360) % 360));
            }
        }
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color red => new Color(1, 0, 0);
    }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class HeaderAttribute : Attribute
    {
        public int order;
        public HeaderAttribute(string header) { }
    }
    public class SerializeField : Attribute { }
    public class TooltipAttribute : Attribute { public TooltipAttribute(string tooltip) { } }
    public class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
    public class MultilineAttribute : Attribute { }

    public class AudioClip : Object { public float length; }
    public class AnimationClip : Object { public float length; }
    public class Sprite : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;
        public bool isPlaying { get; private set; }
        /// <summary>
        /// isPlaying stays true until Stop, as no clip ever ends here, unlike Unity, where it turns
        /// false once a non-looping clip finishes.
        /// </summary>
        public void Play() => isPlaying = enabled;
        public void PlayOneShot(AudioClip oneShot) => isPlaying = enabled;
        public void Stop() => isPlaying = false;
    }

    public static class AudioListener
    {
        public static float volume = 1;
        public static bool pause;
    }

    /// <summary>
    /// Play does nothing in this stub, whereas Unity plays the named clip.
    /// </summary>
    public class Animation : Behaviour { public void Play(string animation) { } }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        public void SetBool(string name, bool value) => bools[name] = value;
        public bool GetBool(string name) => bools.TryGetValue(name, out var v) && v;
    }

    public class Material : Object
    {
        readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();
        public Color color;
        public void SetFloat(string name, float value) => floats[name] = value;
        public float GetFloat(string name) => floats.TryGetValue(name, out var v) ? v : 0;
        public void SetTextureOffset(string name, Vector2 value) => offsets[name] = value;
        public Vector2 GetTextureOffset(string name) => offsets.TryGetValue(name, out var v) ? v : default;
    }

    public static class RenderSettings { public static Material skybox; }

    public class Renderer : Behaviour { public Material material; }
    public class MeshRenderer : Renderer { }
    public class Camera : Behaviour { }
    public class Collider : Behaviour { }
    public class BoxCollider : Collider { }

    public class Rigidbody : Component
    {
        public bool isKinematic;
        public float mass = 1, drag;
    }
}
