// Stand-in for the Unity engine's runtime services: time, input, screen, application, prefs, JSON, logging and render-side types.
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static int frameCount { get; internal set; }
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 1920 by 1080 here, where Unity reports the real window size.
        /// </summary>
        public static int width = 1920, height = 1080;
    }

    public enum KeyCode { None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32, A = 97, H = 104, KeypadEnter = 271, UpArrow = 273, DownArrow = 274 }

    public struct Touch
    {
        public Vector2 position, deltaPosition;
    }

    /// <summary>Input that the host or a test sets before a frame; keys pressed last one frame.</summary>
    public static class Input
    {
        public static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        public static readonly HashSet<int> mouseButtons = new HashSet<int>();
        public static readonly HashSet<int> mouseButtonsDown = new HashSet<int>();
        public static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        public static readonly List<Touch> touches = new List<Touch>();
        public static Vector3 mousePosition;

        public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
        public static bool GetMouseButton(int button) { return mouseButtons.Contains(button); }
        public static bool GetMouseButtonDown(int button) { return mouseButtonsDown.Contains(button); }
        public static float GetAxis(string axisName) { float v; return axes.TryGetValue(axisName, out v) ? v : 0f; }
        public static int touchCount { get { return touches.Count; } }
        public static Touch GetTouch(int index) { return touches[index]; }
        internal static void Clear() { keysDown.Clear(); mouseButtonsDown.Clear(); }
    }

    public static class Application
    {
        public static string version = "1.0";
        /// <summary>
        /// The URL is only recorded for the host to check, and Quit only sets a flag, where Unity
        /// opens the URL and ends the player.
        /// </summary>
        public static void OpenURL(string url) { Host.OpenedUrls.Add(url); }
        public static void Quit() { Host.QuitCalled = true; }
    }

    public static class Debug
    {
        public static readonly List<string> messages = new List<string>();
        public static void Log(object message) { messages.Add("" + message); }
        public static void LogError(object message) { messages.Add("" + message); Console.Error.WriteLine("[error] " + message); }
        public static void LogException(Exception exception) { messages.Add(exception.ToString()); Console.Error.WriteLine("[exception] " + exception); }
    }

    public static class PlayerPrefs
    {
        internal static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        public static int GetInt(string key, int defaultValue = 0) { object v; return values.TryGetValue(key, out v) && v is int i ? i : defaultValue; }
        public static void SetInt(string key, int value) { values[key] = value; }
        public static string GetString(string key, string defaultValue = "") { object v; return values.TryGetValue(key, out v) && v is string s ? s : defaultValue; }
        public static void SetString(string key, string value) { values[key] = value; }
        /// <summary>
        /// Does nothing here: values live only in this process's memory, where Unity writes them to
        /// disk.
        /// </summary>
        public static void Save() { }
    }

    public static class JsonUtility
    {
        /// <summary>
        /// Conversion errors are swallowed, leaving fields unset, where Unity's FromJson throws on
        /// malformed JSON; only public fields are read, not private ones marked SerializeField.
        /// </summary>
        static readonly JsonSerializerSettings settings = new JsonSerializerSettings
        {
            MissingMemberHandling = MissingMemberHandling.Ignore,
            ObjectCreationHandling = ObjectCreationHandling.Replace,
            Error = (s, e) => e.ErrorContext.Handled = true,
            ContractResolver = new FieldsOnly(),
        };

        class FieldsOnly : Newtonsoft.Json.Serialization.DefaultContractResolver
        {
            protected override List<System.Reflection.MemberInfo> GetSerializableMembers(Type objectType)
            {
                return objectType.GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public).Cast<System.Reflection.MemberInfo>().ToList();
            }
        }

        public static T FromJson<T>(string json) { return JsonConvert.DeserializeObject<T>(json, settings); }
    }

    public class Texture : Object
    {
        public int width = 1, height = 1;
    }

    public class Texture2D : Texture
    {
        readonly Dictionary<(int, int), Color> pixels = new Dictionary<(int, int), Color>();
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
        public void SetPixel(int x, int y, Color c) { pixels[(x, y)] = c; }
        public void Apply() { }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit = 100f) { return new Sprite { texture = texture, rect = rect }; }
    }

    public class Material : Object
    {
        public Texture mainTexture;
        public Color color = Color.white;
    }

    public class Renderer : Component
    {
        public Material material = new Material();
        public Material sharedMaterial { get { return material; } set { material = value; } }
        public bool enabled = true;
    }
    public class MeshRenderer : Renderer { }

    public class Collider : Component
    {
        /// <summary>
        /// Always misses in this stub, where Unity tests the ray against the collider's shape.
        /// </summary>
        public bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance) { hitInfo = new RaycastHit(); return false; }
    }

    public struct Ray
    {
        public Vector3 origin, direction;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public Vector2 textureCoord;
    }

    public class Camera : Behaviour
    {
        /// <summary>
        /// Returns any Camera found, where Unity picks an enabled camera tagged MainCamera.
        /// </summary>
        public static Camera main { get { return Object.FindObjectOfType<Camera>(); } }
        public Ray ScreenPointToRay(Vector3 pos) { return new Ray(pos, Vector3.forward); }
    }

    public struct AnimatorStateInfo
    {
        internal string state;
        public bool IsName(string name) { return state == name; }
    }

    public class Animator : Behaviour
    {
        public string state = "Open";
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo { state = state }; }
        public void Play(string stateName) { state = stateName; }
    }

    public static class AudioListener
    {
        public static float volume = 1f;
    }

    public class CanvasGroup : Behaviour
    {
        public float alpha = 1f;
        public bool interactable = true, blocksRaycasts = true;
    }

    public class Canvas : Behaviour
    {
    }

    public class CanvasRenderer : Component
    {
        float alpha = 1f;
        public void SetAlpha(float a) { alpha = a; }
    }
}
