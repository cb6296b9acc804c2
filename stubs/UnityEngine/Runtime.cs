// Stand-in for Unity's runtime services: Input (state the host sets), Time, Screen, Cursor,
// Application (scenes the host registered, the page's ExternalCall printed), PlayerPrefs and
// QualitySettings kept for the run, Debug printing, Caching, Resources read from the Resources folder
// beside the binaries, and the Android Java bridge printing the app's call.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Unity also has Ended and Canceled; here a lifted touch just drops out of the array.
    /// </summary>
    public enum TouchPhase { Began, Moved, Stationary }

    public struct Touch
    {
        public Vector2 position { get; internal set; }
        public Vector2 deltaPosition { get; internal set; }
        public TouchPhase phase { get; internal set; }
    }

    public static class Input
    {
        internal static readonly HashSet<string> held = new HashSet<string>(), down = new HashSet<string>(), up = new HashSet<string>();
        internal static readonly List<(string control, bool pressed)> pending = new List<(string, bool)>();
        internal static Touch[] touches = new Touch[0];
        internal static Vector2[] pendingTouches;

        public static Vector3 mousePosition { get; internal set; }
        public static bool GetMouseButton(int button) => held.Contains("mouse" + button);
        public static bool GetMouseButtonDown(int button) => down.Contains("mouse" + button);
        public static bool GetMouseButtonUp(int button) => up.Contains("mouse" + button);
        /// <summary>
        /// An unknown key name gives false here, where Unity throws.
        /// </summary>
        public static bool GetKey(string key) => held.Contains(key);
        public static bool GetKeyUp(string key) => up.Contains(key);
        /// <summary>
        /// Only the Jump button and the Vertical axis are known here; any other name gives false or
        /// 0, where Unity throws an ArgumentException.
        /// </summary>
        public static bool GetButton(string button) => button == "Jump" && held.Contains("space");
        // The vertical axis follows w/s and the up/down arrows, without smoothing.
        public static float GetAxis(string axis) => axis != "Vertical" ? 0 :
            (held.Contains("w") || held.Contains("up") ? 1 : 0) - (held.Contains("s") || held.Contains("down") ? 1 : 0);
        public static int touchCount => touches.Length;
        public static Touch GetTouch(int index) => touches[index];

        // One change per control a frame, so a press and a release typed together span two frames.
        internal static void NextFrame()
        {
            down.Clear();
            up.Clear();
            var changed = new HashSet<string>();
            while (pending.Count > 0 && changed.Add(pending[0].control))
            {
                var (control, pressed) = pending[0];
                pending.RemoveAt(0);
                if (pressed && held.Add(control)) down.Add(control);
                if (!pressed && held.Remove(control)) up.Add(control);
            }
            if (pendingTouches != null)
            {
                Touch[] old = touches;
                touches = pendingTouches.Select((p, i) => i < old.Length
                    ? new Touch { position = p, deltaPosition = p - old[i].position, phase = TouchPhase.Moved }
                    : new Touch { position = p, phase = TouchPhase.Began }).ToArray();
                pendingTouches = null;
            }
            else
            {
                touches = touches.Select(t => new Touch { position = t.position, phase = TouchPhase.Stationary }).ToArray();
            }
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static int frameCount { get; internal set; }
    }

    public static class Screen
    {
        public static int width { get; internal set; } = 1280;
        public static int height { get; internal set; } = 720;
    }

    public enum CursorLockMode { None, Locked }

    public static class Cursor
    {
        public static CursorLockMode lockState { get; set; }
        public static bool visible { get; set; } = true;
    }

    public static class Application
    {
        public static int targetFrameRate { get; set; } = -1;
        public static string loadedLevelName { get; internal set; } = "";

        // Loads at the end of the frame; a scene the host did not register is logged and ignored.
        public static void LoadLevel(string name)
        {
            if (Engine.scenes.ContainsKey(name)) Engine.pendingLevel = name;
            else Debug.Log("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings.");
        }

        public static void ExternalCall(string functionName, params object[] args) =>
            Engine.Print("[page] " + functionName + "(" + string.Join(", ", args.Select(Engine.Quote)) + ")");
    }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        public static int GetInt(string key) => values.TryGetValue(key, out object v) && v is int i ? i : 0;
        public static void SetInt(string key, int value) => values[key] = value;
        public static string GetString(string key) => values.TryGetValue(key, out object v) && v is string s ? s : "";
        public static void SetString(string key, string value) => values[key] = value;
        public static void DeleteAll() => values.Clear();
    }

    public static class QualitySettings
    {
        public static int antiAliasing { get; set; } = 2;
    }

    public static class Debug
    {
        public static void Log(object message) => Engine.Print(message == null ? "Null" : message.ToString());
        public static void DrawLine(Vector3 start, Vector3 end) { }
    }

    // The stand-in keeps no download cache.
    public static class Caching
    {
        public static long spaceOccupied => 0;
        public static bool CleanCache() => true;
    }

    public static class Resources
    {
        static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();
        static string Folder => Path.Combine(AppContext.BaseDirectory, "Resources");

        public static Object Load(string path) => Load(path, typeof(Object));

        public static Object Load(string path, Type systemTypeInstance)
        {
            if (!loaded.TryGetValue(path, out Object asset))
            {
                string tree = Path.Combine(Folder, path + ".json"), shader = Path.Combine(Folder, path + ".shader");
                if (File.Exists(tree)) asset = ObjectTree.Asset(File.ReadAllText(tree));
                else if (File.Exists(shader)) asset = new Shader { name = path };
                if (asset is null) return null;
                loaded[path] = asset;
            }
            return systemTypeInstance.IsInstanceOfType(asset) ? asset : null;
        }

        // As in Unity, only a single asset unloads this way: a GameObject, a component or an asset bundle is refused.
        public static void UnloadAsset(Object assetToUnload)
        {
            if (assetToUnload is GameObject || assetToUnload is Component || assetToUnload is AssetBundle)
                throw new ArgumentException("UnloadAsset takes a single asset, not a GameObject, a component or an AssetBundle");
        }
        public static void UnloadUnusedAssets() { }
    }

    public class AndroidJavaObject : IDisposable
    {
        public AndroidJavaObject(string className, params object[] args) { }
        public void Call(string methodName, params object[] args) =>
            Engine.Print("[android] " + methodName + "(" + string.Join(", ", args.Select(Engine.Quote)) + ")");
        /// <summary>
        /// No field is read: this returns a new object named after the field, where Unity fetches
        /// the Java static field.
        /// </summary>
        public T GetStatic<T>(string fieldName) where T : AndroidJavaObject =>
            (T)new AndroidJavaObject(fieldName);
        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
