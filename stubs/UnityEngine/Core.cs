// Stand-in for the Unity engine's services: Time, Application, Screen, Debug, PlayerPrefs, Resources,
// JsonUtility, Input and the attributes the scripts use.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json.Nodes;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float time { get; private set; }
        public static float unscaledTime { get; private set; }
        public static float realtimeSinceStartup => unscaledTime;
        /// <summary>
        /// Equals time here and never resets; Unity's counts from the last scene load.
        /// </summary>
        public static float timeSinceLevelLoad => time;
        public static int frameCount { get; private set; }
        public static float timeScale { get; set; } = 1;
        public static float fixedDeltaTime { get; set; } = 0.02f;
        internal static void Reset() { deltaTime = unscaledDeltaTime = time = unscaledTime = 0; frameCount = 0; timeScale = 1; fixedDeltaTime = 0.02f; }
        internal static void Advance(float dt)
        {
            frameCount++;
            unscaledDeltaTime = dt; unscaledTime += dt;
            deltaTime = dt * timeScale; time += deltaTime;
        }
    }

    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }
    public enum RuntimePlatform { Android, IPhonePlayer, LinuxPlayer }

    public static class Application
    {
        static string s_Path;
        /// <summary>The folder of saved data: UNITY_PERSISTENT_DATA_PATH, else a folder under the user's local data.</summary>
        public static string persistentDataPath
        {
            get
            {
                if (s_Path == null)
                {
                    s_Path = Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH");
                    if (string.IsNullOrEmpty(s_Path))
                        s_Path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "unity3d", "Game");
                    Directory.CreateDirectory(s_Path);
                }
                return s_Path;
            }
        }
        public static NetworkReachability internetReachability => Host.Reachability;
        /// <summary>
        /// Fixed to Android in this stub; Unity reports the platform the player runs on.
        /// </summary>
        public static RuntimePlatform platform => RuntimePlatform.Android;
        public static bool isPlaying => true;
        public static bool isEditor => false;
        public static string version => "1.0";
        public static int targetFrameRate { get; set; } = -1;
        public static void OpenURL(string url) { Host.OpenedUrls.Add(url); Debug.Log("Open URL: " + url); }
        public static void Quit() => Host.Quit();
    }

    public static class Screen
    {
        public static int width => Host.ScreenWidth;
        public static int height => Host.ScreenHeight;
    }

    public static class Debug
    {
        /// <summary>
        /// Prints only when Host.LogToConsole is set; Unity always writes to its log.
        /// </summary>
        public static void Log(object message) { if (Host.LogToConsole) Console.WriteLine(message); }
        public static void LogWarning(object message) { if (Host.LogToConsole) Console.WriteLine("Warning: " + message); }
        public static void LogError(object message) { if (Host.LogToConsole) Console.Error.WriteLine("Error: " + message); }
        public static void LogException(Exception e) => Host.Report(e);
    }

    /// <summary>Saved in PlayerPrefs.json under Application.persistentDataPath.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, object> s_Values;
        static bool s_Dirty;
        static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");

        static Dictionary<string, object> Values
        {
            get
            {
                if (s_Values != null) return s_Values;
                s_Values = new Dictionary<string, object>();
                if (File.Exists(FilePath))
                    foreach (var pair in JsonNode.Parse(File.ReadAllText(FilePath)).AsObject())
                    {
                        var v = pair.Value.AsObject();
                        s_Values[pair.Key] = v.ContainsKey("i") ? v["i"].GetValue<int>() : v.ContainsKey("f") ? v["f"].GetValue<float>() : (object)v["s"].GetValue<string>();
                    }
                return s_Values;
            }
        }

        public static int GetInt(string key, int defaultValue = 0) => Values.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0) => Values.TryGetValue(key, out var v) && v is float f ? f : defaultValue;
        public static string GetString(string key, string defaultValue = "") => Values.TryGetValue(key, out var v) && v is string s ? s : defaultValue;
        public static void SetInt(string key, int value) { Values[key] = value; s_Dirty = true; }
        public static void SetFloat(string key, float value) { Values[key] = value; s_Dirty = true; }
        public static void SetString(string key, string value) { Values[key] = value ?? ""; s_Dirty = true; }
        public static bool HasKey(string key) => Values.ContainsKey(key);
        public static void DeleteKey(string key) { s_Dirty |= Values.Remove(key); }
        public static void DeleteAll() { Values.Clear(); s_Dirty = true; }

        public static void Save()
        {
            var o = new JsonObject();
            foreach (var pair in Values)
                o[pair.Key] = new JsonObject { [pair.Value is int ? "i" : pair.Value is float ? "f" : "s"] = JsonValue.Create(pair.Value) };
            File.WriteAllText(FilePath, o.ToJsonString());
            s_Dirty = false;
        }
        internal static void Flush() { if (s_Dirty) Save(); }
        internal static void Reload() { s_Values = null; s_Dirty = false; }
    }

    public class TextAsset : Object
    {
        readonly string m_Text;
        public TextAsset(string text) { m_Text = text; }
        public string text => m_Text;
        /// <summary>
        /// Re-encodes the text as UTF-8, so a binary .bytes file does not come back byte for byte
        /// as Unity's bytes does.
        /// </summary>
        public byte[] bytes => System.Text.Encoding.UTF8.GetBytes(m_Text);
        public override string ToString() => m_Text;
    }

    public static class Resources
    {
        static readonly string[] TextExtensions = { ".txt", ".json", ".csv", ".xml", ".bytes" };

        /// <summary>A prefab the host registered under the path, else a text asset from the Resources folder beside the game.</summary>
        public static Object Load(string path)
        {
            var prefab = Host.LoadPrefab(path);
            if (prefab != null) return prefab;
            // Only text files with these extensions are found on disk; Unity's Resources loads any
            // asset built from a Resources folder.
            foreach (var ext in TextExtensions)
            {
                var file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ext);
                if (File.Exists(file)) return new TextAsset(File.ReadAllText(file)) { name = Path.GetFileName(path) };
            }
            return null;
        }
        public static T Load<T>(string path) where T : Object => Load(path) as T;
    }

    public static class JsonUtility
    {
        const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        public static string ToJson(object obj) => ToJson(obj, false);
        public static string ToJson(object obj, bool prettyPrint) =>
            obj == null ? "" : Write(obj).ToJsonString(new System.Text.Json.JsonSerializerOptions { WriteIndented = prettyPrint });
        public static T FromJson<T>(string json) => (T)FromJson(json, typeof(T));
        public static object FromJson(string json, Type type)
        {
            var obj = Activator.CreateInstance(type, true);
            FromJsonOverwrite(json, obj);
            return obj;
        }
        public static void FromJsonOverwrite(string json, object obj)
        {
            if (string.IsNullOrEmpty(json)) return;
            Read(JsonNode.Parse(json).AsObject(), obj);
        }

        static IEnumerable<FieldInfo> SerializedFields(Type t)
        {
            var chain = new List<Type>();
            for (; t != null && t != typeof(object) && t != typeof(Object); t = t.BaseType) chain.Insert(0, t);
            return chain.SelectMany(c => c.GetFields(Fields | BindingFlags.DeclaredOnly))
                .Where(f => !f.IsNotSerialized && !f.IsInitOnly && (f.IsPublic || f.IsDefined(typeof(SerializeField))));
        }

        static JsonNode Write(object v)
        {
            switch (v)
            {
                case null: return null;
                case string s: return JsonValue.Create(s);
                case bool b: return JsonValue.Create(b);
                case Enum e: return JsonValue.Create(System.Convert.ToInt32(e));
                case float f: return JsonValue.Create(f);
                case double d: return JsonValue.Create(d);
                case int or long or short or byte or uint or ulong: return JsonValue.Create(System.Convert.ToInt64(v));
                case IList list:
                    var a = new JsonArray();
                    foreach (var e in list) a.Add(Write(e));
                    return a;
            }
            var o = new JsonObject();
            foreach (var f in SerializedFields(v.GetType())) o[f.Name] = Write(f.GetValue(v));
            return o;
        }

        static void Read(JsonObject node, object obj)
        {
            foreach (var f in SerializedFields(obj.GetType()))
                if (node.TryGetPropertyValue(f.Name, out var value) && value != null)
                    f.SetValue(obj, Convert(value, f.FieldType, f.GetValue(obj)));
        }

        static object Convert(JsonNode n, Type t, object existing)
        {
            if (t == typeof(string)) return n.GetValue<string>();
            if (t == typeof(bool)) return n.GetValue<bool>();
            if (t.IsEnum) return Enum.ToObject(t, n.GetValue<long>());
            if (t == typeof(float) || t == typeof(double)) return System.Convert.ChangeType(n.GetValue<double>(), t);
            if (t.IsPrimitive) return System.Convert.ChangeType(n.GetValue<decimal>(), t);
            if (t.IsArray)
            {
                var items = n.AsArray();
                var arr = Array.CreateInstance(t.GetElementType(), items.Count);
                for (int i = 0; i < items.Count; i++) arr.SetValue(Convert(items[i], t.GetElementType(), null), i);
                return arr;
            }
            if (typeof(IList).IsAssignableFrom(t))
            {
                var list = (IList)Activator.CreateInstance(t);
                var et = t.GetGenericArguments()[0];
                foreach (var item in n.AsArray()) list.Add(Convert(item, et, null));
                return list;
            }
            var obj = existing ?? Activator.CreateInstance(t, true);
            Read(n.AsObject(), obj);
            return obj;
        }
    }

    public static class Input
    {
        static readonly bool[] s_Held = new bool[3], s_Was = new bool[3];
        static readonly Dictionary<string, float> s_Axes = new Dictionary<string, float>();
        public static Vector3 mousePosition { get; internal set; }
        public static bool GetMouseButton(int button) => s_Held[button];
        public static bool GetMouseButtonDown(int button) => s_Held[button] && !s_Was[button];
        public static bool GetMouseButtonUp(int button) => !s_Held[button] && s_Was[button];
        /// <summary>
        /// Returns the last value the host set, held across frames; Unity's mouse axes follow each
        /// frame's movement, and its other axes are smoothed.
        /// </summary>
        public static float GetAxis(string axisName) => s_Axes.TryGetValue(axisName, out var v) ? v : 0;
        public static float GetAxisRaw(string axisName) => GetAxis(axisName);
        /// <summary>
        /// Always zero here, unlike Unity on a touch screen.
        /// </summary>
        public static int touchCount => 0;

        /// <summary>Host side: the mouse as the player holds it for the next frames.</summary>
        public static void SetMouse(int button, bool held, Vector3 position) { s_Held[button] = held; mousePosition = position; }
        public static void SetAxis(string axisName, float value) => s_Axes[axisName] = value;
        internal static void EndFrame() { Array.Copy(s_Held, s_Was, 3); }
        internal static void Reset() { Array.Clear(s_Held); Array.Clear(s_Was); s_Axes.Clear(); mousePosition = Vector3.zero; }
    }

    [AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public sealed class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    [AttributeUsage(AttributeTargets.Field)] public sealed class TooltipAttribute : Attribute { public TooltipAttribute(string tooltip) { } }
    [AttributeUsage(AttributeTargets.Field)] public sealed class SpaceAttribute : Attribute { public SpaceAttribute() { } public SpaceAttribute(float height) { } }
    [AttributeUsage(AttributeTargets.Field)] public sealed class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)] public sealed class RequireComponent : Attribute { public RequireComponent(Type type) { } }
    [AttributeUsage(AttributeTargets.Class)] public sealed class ExecuteInEditMode : Attribute { }
    public enum RuntimeInitializeLoadType { AfterSceneLoad, BeforeSceneLoad }
    [AttributeUsage(AttributeTargets.Method)]
    public sealed class RuntimeInitializeOnLoadMethodAttribute : Attribute
    {
        public RuntimeInitializeOnLoadMethodAttribute() { }
        public RuntimeInitializeOnLoadMethodAttribute(RuntimeInitializeLoadType loadType) { }
    }
    [AttributeUsage(AttributeTargets.Class)] public sealed class DisallowMultipleComponent : Attribute { }
}
