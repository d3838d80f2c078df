// Stand-in for the Unity engine's rendering, physics, audio (with UnityEngine.Audio's mixer), scene loading
// (UnityEngine.SceneManagement) and immediate-mode GUI, kept as plain data.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Texture : Object { }
    public class Texture2D : Texture
    {
        public int width, height;
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
    }
    public class Sprite : Object { }
    public class Shader : Object { }

    public class Material : Object
    {
        readonly Dictionary<string, Color> m_Colors = new Dictionary<string, Color>();
        readonly HashSet<string> m_Keywords = new HashSet<string>();
        public Texture mainTexture;
        public Material() { }
        /// <summary>
        /// Ignores the shader in this stub; Unity builds the material's properties from it.
        /// </summary>
        public Material(Shader shader) { }
        public Material(Material source)
        {
            name = source.name; mainTexture = source.mainTexture;
            foreach (var p in source.m_Colors) m_Colors[p.Key] = p.Value;
            m_Keywords.UnionWith(source.m_Keywords);
        }
        public Color color { get => GetColor("_Color"); set => SetColor("_Color", value); }
        public void SetColor(string property, Color value) => m_Colors[property] = value;
        public Color GetColor(string property) => m_Colors.TryGetValue(property, out var c) ? c : Color.white;
        public void EnableKeyword(string keyword) => m_Keywords.Add(keyword);
        public void DisableKeyword(string keyword) => m_Keywords.Remove(keyword);
        public bool IsKeywordEnabled(string keyword) => m_Keywords.Contains(keyword);
    }

    public class Renderer : Component
    {
        [SerializeField] bool m_Enabled = true;
        [SerializeField] Material[] m_Materials = new Material[0];
        [NonSerialized] HashSet<Material> m_Owned = new HashSet<Material>();
        public bool enabled { get => m_Enabled; set => m_Enabled = value; }
        /// <summary>
        /// Depends only on the enabled and active state here; Unity's isVisible tells whether any
        /// camera renders the object.
        /// </summary>
        public bool isVisible => m_Enabled && gameObject.activeInHierarchy;

        /// <summary>As in Unity: the renderer's own copies of its materials (made on first use), in a new array.</summary>
        public Material[] materials
        {
            get
            {
                for (int i = 0; i < m_Materials.Length; i++)
                    if (m_Materials[i] != null && !m_Owned.Contains(m_Materials[i]))
                    {
                        var copy = new Material(m_Materials[i]) { name = m_Materials[i].name + " (Instance)" };
                        m_Owned.Add(copy);
                        m_Materials[i] = copy;
                    }
                return (Material[])m_Materials.Clone();
            }
            set => m_Materials = (Material[])value.Clone();
        }
        public Material material { get => materials.FirstOrDefault(); set { if (m_Materials.Length == 0) m_Materials = new Material[1]; m_Materials[0] = value; } }
        public Material[] sharedMaterials { get => (Material[])m_Materials.Clone(); set => m_Materials = (Material[])value.Clone(); }
        public Material sharedMaterial { get => m_Materials.FirstOrDefault(); set { if (m_Materials.Length == 0) m_Materials = new Material[1]; m_Materials[0] = value; } }
    }
    public class MeshRenderer : Renderer { }
    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class Mesh : Object
    {
        public Vector3[] vertices = new Vector3[0];
        public int[] triangles = new int[0];
        public int normalsRecalculated;
        /// <summary>
        /// Only counts calls in this stub; Unity works out the normals from the triangles.
        /// </summary>
        public void RecalculateNormals() => normalsRecalculated++;
    }
    public class MeshFilter : Component
    {
        public Mesh sharedMesh;
        /// <summary>
        /// Gives the shared mesh itself; Unity's getter makes and returns the filter's own copy on
        /// first use.
        /// </summary>
        public Mesh mesh { get => sharedMesh; set => sharedMesh = value; }
    }

    public class TextMesh : Component
    {
        public string text = "";
        public Color color = Color.white;
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60;
    }

    public class Rigidbody : Component
    {
        public bool isKinematic, useGravity = true;
        public Vector3 velocity;
    }
    public class Collider : Component
    {
        public bool enabled = true, isTrigger;
    }
    public class BoxCollider : Collider { }

    /// <summary>A collision that the host reports through SendMessage("OnCollisionEnter", collision).</summary>
    public class Collision
    {
        public Collision(Collider collider) { this.collider = collider; }
        public Collider collider { get; }
        public GameObject gameObject => collider.gameObject;
        public Transform transform => collider.transform;
        public Rigidbody rigidbody => collider.GetComponent<Rigidbody>();
    }

    public class AudioClip : Object
    {
        public float length;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1, pitch = 1;
        public bool loop, mute, playOnAwake = true;
        public Audio.AudioMixerGroup outputAudioMixerGroup;
        [NonSerialized] bool m_Playing, m_Paused;
        /// <summary>Clips started on this source, in order (Play and PlayOneShot).</summary>
        [NonSerialized] public List<AudioClip> played = new List<AudioClip>();
        /// <summary>
        /// No clip ever ends here, so this stays true until Stop or Pause; in Unity a clip that
        /// does not loop stops at its end.
        /// </summary>
        public bool isPlaying => m_Playing && !m_Paused;
        public void Play() { m_Playing = true; m_Paused = false; played.Add(clip); }
        public void PlayOneShot(AudioClip c) => played.Add(c);
        /// <summary>
        /// Drops volumeScale; Unity plays the one-shot at that scale.
        /// </summary>
        public void PlayOneShot(AudioClip c, float volumeScale) => played.Add(c);
        public void Stop() { m_Playing = false; m_Paused = false; }
        public void Pause() { if (m_Playing) m_Paused = true; }
        public void UnPause() => m_Paused = false;
        void Awake() { if (playOnAwake && clip != null) Play(); }
    }

    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
    public class GUIStyleState { public Color textColor; }
    public class GUIStyle
    {
        public TextAnchor alignment;
        public int fontSize;
        public GUIStyleState normal = new GUIStyleState();
    }
    public static class GUI
    {
        /// <summary>
        /// Records just the text for the host and draws nothing; Unity draws the label at position.
        /// </summary>
        public static void Label(Rect position, string text) => Host.GuiLabels.Add(text);
        public static void Label(Rect position, string text, GUIStyle style) => Host.GuiLabels.Add(text);
    }
    public static class Gizmos
    {
        public static Color color { get; set; } = Color.white;
        public static void DrawLine(Vector3 from, Vector3 to) => Host.GizmoLines.Add((from, to, color));
    }
}

namespace UnityEngine.Audio
{
    public class AudioMixer : Object
    {
        readonly Dictionary<string, float> m_Params = new Dictionary<string, float>();
        /// <summary>
        /// Takes any name and always answers true here; Unity's returns false for a parameter the
        /// mixer does not expose.
        /// </summary>
        public bool SetFloat(string name, float value) { m_Params[name] = value; return true; }
        public bool GetFloat(string name, out float value) => m_Params.TryGetValue(name, out value);
    }
    public class AudioMixerGroup : Object
    {
        public AudioMixerGroup(AudioMixer mixer) { audioMixer = mixer; }
        public AudioMixer audioMixer { get; }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public Scene(string name) { this.name = name; }
        public string name { get; }
        /// <summary>
        /// Always true in this stub; Unity's is false for a scene that is not loaded.
        /// </summary>
        public bool isLoaded => true;
    }
    public enum LoadSceneMode { Single, Additive }

    public static class SceneManager
    {
        public static event Action<Scene, LoadSceneMode> sceneLoaded;
        public static Scene GetActiveScene() => new Scene(Host.activeScene);
        /// <summary>As in Unity, the scene changes at the start of the next frame.</summary>
        public static void LoadScene(string sceneName) => Host.pendingScene = sceneName;
        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            var op = new AsyncOperation(sceneName);
            Host.asyncLoads.Add(op);
            return op;
        }
        internal static void RaiseSceneLoaded(Scene s) => sceneLoaded?.Invoke(s, LoadSceneMode.Single);
        internal static void Reset() => sceneLoaded = null;
    }
}

namespace UnityEngine
{
    /// <summary>A scene loading over frames: progress climbs to 0.9, then the scene comes in once activation is allowed.</summary>
    public class AsyncOperation : YieldInstruction
    {
        readonly string m_Scene;
        internal AsyncOperation(string scene) { m_Scene = scene; }
        public float progress { get; private set; }
        public bool isDone { get; private set; }
        public bool allowSceneActivation { get; set; } = true;
        internal void Step()
        {
            // Rises by a fixed 0.3 a step here, so going 0, 0.3, 0.6, 0.9 takes three steps;
            // Unity's progress follows the real load.
            if (progress < 0.9f) { progress = Math.Min(0.9f, progress + 0.3f); return; }
            if (!allowSceneActivation) return;
            Host.asyncLoads.Remove(this);
            Host.PerformLoad(m_Scene);
            progress = 1; isDone = true;
        }
    }
}
