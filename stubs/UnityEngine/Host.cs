// Stand-in for the Unity engine's player loop: the host (a test or the start) builds scenes and prefabs,
// drives the frames and reads back what the engine recorded. Not part of Unity's API.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Host
    {
        static readonly List<GameObject> roots = new List<GameObject>();
        static readonly List<Behaviour> behaviours = new List<Behaviour>();
        static readonly Dictionary<string, Action> sceneBuilders = new Dictionary<string, Action>();
        static readonly Dictionary<string, Func<GameObject>> prefabBuilders = new Dictionary<string, Func<GameObject>>();
        static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
        static readonly List<Invocation> invokes = new List<Invocation>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<(Object obj, float time)> destroyQueue = new List<(Object, float)>();
        internal static readonly List<AsyncOperation> asyncLoads = new List<AsyncOperation>();
        static int suspended;
        static bool inFrame;
        internal static bool BuildingAsset;
        internal static string pendingScene;
        internal static string activeScene = "";

        /// <summary>Exceptions thrown by the game's message methods; Unity logs them and goes on.</summary>
        public static readonly List<Exception> Errors = new List<Exception>();
        public static readonly List<string> OpenedUrls = new List<string>();
        public static readonly List<string> GuiLabels = new List<string>();
        public static readonly List<(Vector3 from, Vector3 to, Color color)> GizmoLines = new List<(Vector3, Vector3, Color)>();
        public static NetworkReachability Reachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        public static bool LogToConsole = true;
        public static int ScreenWidth = 1920, ScreenHeight = 1080;

        class Invocation { public MonoBehaviour owner; public string method; public float due, repeat; }

        /// <summary>A fresh engine: every object, scene, prefab, timer and recording is dropped; saved data too unless keepSaves.</summary>
        public static void Reset(bool keepSaves = false)
        {
            foreach (var go in AllLive().ToList()) { go.m_Destroyed = true; foreach (var c in go.m_Components) c.m_Destroyed = true; }
            foreach (var p in prefabs.Values) p.m_Destroyed = true;
            roots.Clear(); behaviours.Clear(); sceneBuilders.Clear(); prefabBuilders.Clear(); prefabs.Clear();
            invokes.Clear(); coroutines.Clear(); destroyQueue.Clear(); asyncLoads.Clear();
            Errors.Clear(); OpenedUrls.Clear(); GuiLabels.Clear(); GizmoLines.Clear();
            suspended = 0; inFrame = false; BuildingAsset = false; pendingScene = null; activeScene = "";
            Reachability = NetworkReachability.ReachableViaLocalAreaNetwork;
            Time.Reset(); Input.Reset(); SceneManager.Reset();
            if (keepSaves) PlayerPrefs.Save(); else { PlayerPrefs.DeleteAll(); PlayerPrefs.Save(); }
            PlayerPrefs.Reload();
        }

        public static void RegisterScene(string name, Action build) => sceneBuilders[name] = build;
        public static void RegisterPrefab(string path, Func<GameObject> build) { prefabBuilders[path] = build; prefabs.Remove(path); }

        /// <summary>Creates objects as a scene holds them: their Awake and OnEnable run once the builder has set them up.</summary>
        public static T Build<T>(Func<T> build)
        {
            suspended++;
            try { return build(); }
            finally { Resume(); }
        }
        public static void Build(Action build) => Build<object>(() => { build(); return null; });

        /// <summary>The game starts: its [RuntimeInitializeOnLoadMethod] methods run, then the first scene loads.</summary>
        public static void StartGame(string firstScene)
        {
            Boot();
            LoadSceneNow(firstScene);
        }

        /// <summary>Runs the game's [RuntimeInitializeOnLoadMethod] methods, as Unity does when the player starts.</summary>
        public static void Boot()
        {
            foreach (var asm in AppDomain.CurrentDomain.GetAssemblies())
            {
                if (asm.IsDynamic || asm.FullName.StartsWith("System") || asm.FullName.StartsWith("Microsoft") || asm.FullName.StartsWith("xunit")) continue;
                Type[] types;
                try { types = asm.GetTypes(); } catch (ReflectionTypeLoadException e) { types = e.Types.Where(t => t != null).ToArray(); }
                // Every static method carrying the attribute is invoked here, before the first
                // scene loads, whatever load type the attribute names. In Unity, the default load
                // type runs such a method only after the first scene's objects have loaded and
                // their Awake has run.
                foreach (var t in types)
                    foreach (var m in t.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (m.IsDefined(typeof(RuntimeInitializeOnLoadMethodAttribute), false)) m.Invoke(null, null);
            }
        }

        /// <summary>Loads a scene at once, as the first scene of a run is loaded.</summary>
        public static void LoadSceneNow(string name) { pendingScene = null; PerformLoad(name); }

        internal static GameObject LoadPrefab(string path)
        {
            if (prefabs.TryGetValue(path, out var p) && p) return p;
            if (!prefabBuilders.TryGetValue(path, out var build)) return null;
            bool was = BuildingAsset;
            BuildingAsset = true;
            try { p = build(); }
            finally { BuildingAsset = was; }
            prefabs[path] = p;
            return p;
        }

        // ---------------------------------------------------------------- frames
        public static void Frame(float deltaTime = 1f / 60f)
        {
            inFrame = true;
            try
            {
                Time.Advance(deltaTime);
                if (pendingScene != null) { var s = pendingScene; pendingScene = null; PerformLoad(s); }
                foreach (var op in asyncLoads.ToArray()) op.Step();
                foreach (var b in behaviours.ToArray())
                    if (b.m_On && !b.m_Started && !b.m_Destroyed) { b.m_Started = true; Call(b, "Start", null, false); }
                foreach (var b in behaviours.ToArray())
                    if (b.m_On && b.m_Started && !b.m_Destroyed) Call(b, "Update", null, false);
                RunCoroutines();
                RunInvokes();
                foreach (var b in behaviours.ToArray())
                    if (b.m_On && b.m_Started && !b.m_Destroyed) Call(b, "LateUpdate", null, false);
                foreach (var d in destroyQueue.Where(d => d.time <= Time.time).ToList()) { destroyQueue.Remove(d); DestroyNow(d.obj); }
                behaviours.RemoveAll(b => b.m_Destroyed);
                Input.EndFrame();
                PlayerPrefs.Flush();
            }
            finally { inFrame = false; }
        }
        public static void Frames(int count, float deltaTime = 1f / 60f) { for (int i = 0; i < count; i++) Frame(deltaTime); }
        /// <summary>Runs frames until the given game time has passed.</summary>
        public static void Run(float seconds, float deltaTime = 1f / 60f)
        {
            float end = Time.time + seconds;
            while (Time.time < end - 1e-4f) Frame(deltaTime);
        }

        /// <summary>
        /// Each enabled behaviour's OnGUI is called once per DrawGUI call. Unity calls OnGUI
        /// several times a frame, once for each GUI event, such as layout and repaint.
        /// </summary>
        public static void DrawGUI() { foreach (var b in behaviours.ToArray()) if (b.m_On) Call(b, "OnGUI", null, false); }
        public static void DrawGizmos() { foreach (var go in AllLive().ToList()) foreach (var b in go.m_Components.OfType<MonoBehaviour>().ToList()) Call(b, "OnDrawGizmos", null, false); }

        /// <summary>The player leaves the game: OnApplicationQuit runs and the saved data is written.</summary>
        public static void Quit()
        {
            foreach (var b in behaviours.ToArray()) if (!b.m_Destroyed && b.m_Awoken) Call(b, "OnApplicationQuit", null, false);
            PlayerPrefs.Save();
        }

        // ---------------------------------------------------------------- objects
        internal static void AddRoot(GameObject go) { if (!roots.Contains(go)) roots.Add(go); }
        internal static void RemoveRoot(GameObject go) => roots.Remove(go);

        internal static IEnumerable<GameObject> AllLive()
        {
            var stack = new Stack<GameObject>();
            foreach (var r in Enumerable.Reverse(roots.ToArray())) stack.Push(r);
            while (stack.Count > 0)
            {
                var g = stack.Pop();
                if (g.m_Destroyed) continue;
                yield return g;
                var ch = g.transform.m_Children;
                for (int i = ch.Count - 1; i >= 0; i--) stack.Push(ch[i].gameObject);
            }
        }

        internal static void MakeLive(GameObject go)
        {
            go.m_Live = true;
            foreach (var b in go.m_Components.OfType<Behaviour>()) if (!behaviours.Contains(b)) behaviours.Add(b);
            foreach (var c in go.transform.m_Children) MakeLive(c.gameObject);
        }

        internal static void ComponentAdded(Component c)
        {
            if (!c.gameObject.m_Live || !(c is Behaviour b)) return;
            behaviours.Add(b);
            Refresh(b);
        }

        static void Resume()
        {
            if (--suspended > 0) return;
            foreach (var r in roots.ToArray()) RefreshTree(r);
        }

        internal static void RefreshTree(GameObject go)
        {
            if (suspended > 0 || !go.m_Live) return;
            foreach (var c in go.m_Components.ToArray()) Refresh(c);
            foreach (var child in go.transform.m_Children.ToArray()) RefreshTree(child.gameObject);
        }

        internal static void Refresh(Component c)
        {
            if (suspended > 0 || !(c is Behaviour b) || b.m_Destroyed || !b.gameObject.m_Live) return;
            var go = b.gameObject;
            if (go.activeInHierarchy && !b.m_Awoken) { b.m_Awoken = true; Call(b, "Awake", null, false); }
            bool on = go.activeInHierarchy && b.enabled && !b.m_Destroyed;
            if (on && !b.m_On) { b.m_On = true; Call(b, "OnEnable", null, false); }
            else if (!on && b.m_On) { b.m_On = false; Call(b, "OnDisable", null, false); }
            if (!go.activeInHierarchy && b is MonoBehaviour m) StopCoroutines(m, co => true);
        }

        internal static Object Instantiate(Object original, Transform parent)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            var sourceGo = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<object, object>();
            bool was = BuildingAsset;
            BuildingAsset = false;
            suspended++;
            GameObject copy;
            try
            {
                copy = CloneTree(sourceGo, map);
                copy.name = sourceGo.name + "(Clone)";
                foreach (var pair in map.ToList())
                    if (pair.Key is Component src && !(src is Transform)) CopyFields(src, pair.Value, map);
                if (parent != null) copy.transform.SetParent(parent, false);
            }
            finally { BuildingAsset = was; Resume(); }
            return original is GameObject ? copy : (Object)map[original];
        }

        static GameObject CloneTree(GameObject src, Dictionary<object, object> map)
        {
            var go = new GameObject(src.name);
            go.m_ActiveSelf = src.m_ActiveSelf;
            go.tag = src.tag; go.layer = src.layer;
            map[src] = go;
            if (src.transform is RectTransform) go.AddComponent<RectTransform>();
            go.transform.CopyFrom(src.transform);
            map[src.transform] = go.transform;
            foreach (var c in src.m_Components.Skip(1))
                if (!c.m_Destroyed) map[c] = go.AddComponent(c.GetType());
            foreach (var child in src.transform.m_Children)
            {
                var cc = CloneTree(child.gameObject, map);
                cc.transform.m_Parent = go.transform;
                go.transform.m_Children.Add(cc.transform);
                RemoveRoot(cc);
            }
            return go;
        }

        static void CopyFields(object src, object dst, Dictionary<object, object> map)
        {
            for (var t = src.GetType(); t != null && t != typeof(Object); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (IsSerialized(f)) f.SetValue(dst, CloneValue(f.GetValue(src), map));
        }

        /// <summary>As Unity's serializer does, a serialized string, array, list or [Serializable] object is never null.</summary>
        internal static void FillSerialized(object obj, int depth)
        {
            for (var t = obj.GetType(); t != null && t != typeof(Object) && depth < 7; t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!IsSerialized(f) || f.GetValue(obj) != null || f.FieldType.IsValueType || typeof(Object).IsAssignableFrom(f.FieldType)) continue;
                    var ft = f.FieldType;
                    object v = ft == typeof(string) ? "" : ft.IsArray ? Array.CreateInstance(ft.GetElementType(), 0) : Activator.CreateInstance(ft, true);
                    f.SetValue(obj, v);
                    if (!ft.IsArray && ft != typeof(string) && !(v is IList)) FillSerialized(v, depth + 1);
                }
        }

        static bool IsSerialized(FieldInfo f) =>
            !f.IsInitOnly && !f.IsNotSerialized && (f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && IsSerializableType(f.FieldType);

        static bool IsSerializableType(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
            if (t.IsArray) return t.GetArrayRank() == 1 && IsSerializableType(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return IsSerializableType(t.GetGenericArguments()[0]);
            return !t.IsGenericType && !t.IsAbstract && !t.IsInterface && t.IsDefined(typeof(SerializableAttribute), false) && !typeof(Delegate).IsAssignableFrom(t);
        }

        static object CloneValue(object v, Dictionary<object, object> map)
        {
            if (v == null || v is string || v.GetType().IsPrimitive || v.GetType().IsEnum) return v;
            if (v is Object o) return map.TryGetValue(o, out var m) ? m : o;
            // A plain object, array or list reached twice while cloning is copied once, and both
            // clone fields then share that copy. Unity's serializer copies such values separately
            // for each field, so two fields that shared one object get two separate copies in the
            // clone.
            if (map.TryGetValue(v, out var done)) return done;
            if (v is Array a)
            {
                var copy = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                map[v] = copy;
                for (int i = 0; i < a.Length; i++) copy.SetValue(CloneValue(a.GetValue(i), map), i);
                return copy;
            }
            if (v is IList list && v.GetType().IsGenericType)
            {
                var copy = (IList)Activator.CreateInstance(v.GetType());
                map[v] = copy;
                foreach (var e in list) copy.Add(CloneValue(e, map));
                return copy;
            }
            if (v.GetType().IsValueType && v.GetType().Namespace == "UnityEngine") return v;
            var obj = v.GetType().GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
                ? Activator.CreateInstance(v.GetType(), true)
                : System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(v.GetType());
            if (!v.GetType().IsValueType) map[v] = obj;
            CopyFields(v, obj, map);
            return obj;
        }

        internal static void Destroy(Object obj) { if (!ReferenceEquals(obj, null)) destroyQueue.Add((obj, 0)); }
        internal static void DestroyLater(Object obj, float t) { if (!ReferenceEquals(obj, null)) destroyQueue.Add((obj, Time.time + t)); }

        internal static void DestroyNow(Object obj)
        {
            if (ReferenceEquals(obj, null) || obj.m_Destroyed) return;
            if (obj is GameObject go)
            {
                DestroyTree(go);
                if (go.transform.m_Parent != null) go.transform.m_Parent.m_Children.Remove(go.transform);
                RemoveRoot(go);
            }
            else if (obj is Transform t) DestroyNow(t.gameObject);
            else if (obj is Component c)
            {
                DestroyComponent(c);
                c.gameObject.m_Components.Remove(c);
            }
            else obj.m_Destroyed = true;
        }

        static void DestroyTree(GameObject go)
        {
            foreach (var child in go.transform.m_Children.ToArray()) DestroyTree(child.gameObject);
            foreach (var c in go.m_Components.ToArray()) DestroyComponent(c);
            go.m_Destroyed = true;
        }

        static void DestroyComponent(Component c)
        {
            if (c.m_Destroyed) return;
            if (c is Behaviour b)
            {
                if (b.m_On) { b.m_On = false; Call(b, "OnDisable", null, false); }
                if (b.m_Awoken) Call(b, "OnDestroy", null, false);
                if (b is MonoBehaviour m) { StopCoroutines(m, co => true); invokes.RemoveAll(i => i.owner == m); }
            }
            c.m_Destroyed = true;
        }

        // ---------------------------------------------------------------- scenes
        internal static void PerformLoad(string name)
        {
            foreach (var r in roots.ToArray())
                if (!r.m_Persistent) DestroyNow(r);
            destroyQueue.RemoveAll(d => d.obj.m_Destroyed);
            activeScene = name;
            // A name with no registered builder still destroys the old non-persistent objects and
            // raises sceneLoaded, giving an empty scene. Unity logs an error for a scene it cannot
            // find and leaves the current scene in place.
            if (sceneBuilders.TryGetValue(name, out var build)) Build(build);
            else Debug.Log("Scene '" + name + "' has no objects here: it loads empty.");
            SceneManager.RaiseSceneLoaded(new Scene(name));
        }

        // ---------------------------------------------------------------- messages
        static readonly Dictionary<(Type, string, int), MethodInfo> methodCache = new Dictionary<(Type, string, int), MethodInfo>();

        internal static MethodInfo FindMethod(Type type, string name, int args)
        {
            var key = (type, name, args);
            if (methodCache.TryGetValue(key, out var m)) return m;
            for (var t = type; t != null && t != typeof(Behaviour) && m == null; t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == name && (x.GetParameters().Length == args || args == 1 && x.GetParameters().Length == 0));
            return methodCache[key] = m;
        }

        /// <summary>Calls a message method by name, whatever its access; false when the object has none.</summary>
        internal static bool Call(Behaviour b, string name, object arg, bool withArg)
        {
            var m = FindMethod(b.GetType(), name, withArg ? 1 : 0);
            if (m == null) return false;
            object[] args = null;
            var ps = m.GetParameters();
            if (ps.Length == 1)
            {
                var p = ps[0].ParameterType;
                args = new[] { arg == null || p.IsInstanceOfType(arg) ? arg : Convert.ChangeType(arg, p) };
            }
            try
            {
                var result = m.Invoke(b, args);
                if (result is IEnumerator e && b is MonoBehaviour mb) StartCoroutine(mb, e);
            }
            catch (TargetInvocationException ex) { Report(ex.InnerException); }
            return true;
        }

        internal static void Report(Exception ex)
        {
            Errors.Add(ex);
            Debug.LogError(ex.GetType().Name + ": " + ex.Message + "\n" + ex.StackTrace);
        }

        // ---------------------------------------------------------------- invokes and coroutines
        internal static void AddInvoke(MonoBehaviour owner, string method, float delay, float repeat) =>
            invokes.Add(new Invocation { owner = owner, method = method, due = Time.time + delay, repeat = repeat });
        internal static void CancelInvoke(MonoBehaviour owner, string method) => invokes.RemoveAll(i => i.owner == owner && (method == null || i.method == method));
        internal static bool IsInvoking(MonoBehaviour owner, string method) => invokes.Any(i => i.owner == owner && i.method == method);

        static void RunInvokes()
        {
            foreach (var inv in invokes.OrderBy(i => i.due).ToList())
            {
                if (inv.owner.m_Destroyed) { invokes.Remove(inv); continue; }
                if (inv.due > Time.time + 1e-5f || !invokes.Contains(inv)) continue;
                if (inv.repeat > 0) inv.due += inv.repeat; else invokes.Remove(inv);
                if (!Call(inv.owner, inv.method, null, false))
                    Debug.LogError("Trying to Invoke method: " + inv.owner.GetType().Name + "." + inv.method + " couldn't be called.");
            }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var co = new Coroutine { m_Owner = owner, m_Root = routine };
            co.m_Stack.Push(routine);
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                co.m_Done = true;
                return co;
            }
            coroutines.Add(co);
            Step(co);
            return co;
        }

        internal static void StopCoroutines(MonoBehaviour owner, Func<Coroutine, bool> which)
        {
            foreach (var co in coroutines.Where(c => c.m_Owner == owner && which(c)).ToList()) { co.m_Done = true; coroutines.Remove(co); }
        }

        static void RunCoroutines()
        {
            foreach (var co in coroutines.ToArray())
            {
                if (co.m_Done || !coroutines.Contains(co)) continue;
                if (co.m_Owner.m_Destroyed) { coroutines.Remove(co); continue; }
                // Any yielded value other than these three resumes on a later frame, after Update.
                // In this stub that includes a WaitForEndOfFrame, which Unity resumes at the end
                // of the same frame.
                bool ready = co.m_Wait switch
                {
                    WaitForSeconds w => Time.time >= co.m_WaitStart + w.m_Seconds - 1e-5f,

                    Coroutine c => c.m_Done,
                    AsyncOperation a => a.isDone,
                    _ => Time.frameCount > co.m_WaitFrame,
                };
                if (ready) Step(co);
            }
        }

        static void Step(Coroutine co)
        {
            while (co.m_Stack.Count > 0 && !co.m_Done)
            {
                var top = co.m_Stack.Peek();
                bool moved;
                try { moved = top.MoveNext(); }
                catch (Exception ex) { Report(ex); moved = false; co.m_Stack.Clear(); break; }
                if (!moved) { co.m_Stack.Pop(); continue; }
                var y = top.Current;
                if (y is IEnumerator nested) { co.m_Stack.Push(nested); continue; }
                co.m_Wait = y; co.m_WaitFrame = Time.frameCount; co.m_WaitStart = Time.time;
                return;
            }
            co.m_Done = true;
            coroutines.Remove(co);
        }
    }

    public class YieldInstruction { }
    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour m_Owner;
        internal IEnumerator m_Root;
        internal readonly Stack<IEnumerator> m_Stack = new Stack<IEnumerator>();
        internal object m_Wait;
        internal int m_WaitFrame;
        internal float m_WaitStart;
        internal bool m_Done;
    }
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float m_Seconds;
        public WaitForSeconds(float seconds) { m_Seconds = seconds; }
    }
}
