// Stand-in for Unity's modules the game calls: time, input, camera, physics queries, animator, audio,
// renderers, PlayerPrefs, WWW, JsonUtility, Resources and the inspector attributes. Plain behaviour, no rendering.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text.Json;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.All)] public sealed class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.All)] public sealed class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public sealed class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
    [AttributeUsage(AttributeTargets.Field)] public sealed class MultilineAttribute : Attribute { public MultilineAttribute() { } public MultilineAttribute(int lines) { } }
    [AttributeUsage(AttributeTargets.Method)] public sealed class ContextMenu : Attribute { public ContextMenu(string item) { } }
    [AttributeUsage(AttributeTargets.Class)] public sealed class RequireComponent : Attribute { public RequireComponent(Type t) { } }

    /// <summary>
    /// Only these four keys exist, and their numbers follow this enum's order (Escape is 1); in
    /// Unity's KeyCode, Escape is 27 and J is 106.
    /// </summary>
    public enum KeyCode { None, Escape, J, U }

    public static class Time
    {
        public const float FrameStep = 1f / 60f;
        public static float timeScale = 1f;
        public static float time { get; private set; }
        public static float deltaTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float realtimeSinceStartup { get; private set; }
        /// <summary>
        /// Each frame advances the clocks by a fixed 1/60 s, however long it really took; Unity
        /// measures deltaTime and realtimeSinceStartup from the real clock.
        /// </summary>
        internal static void Advance()
        {
            unscaledDeltaTime = FrameStep;
            deltaTime = FrameStep * timeScale;
            time += deltaTime;
            realtimeSinceStartup += FrameStep;
        }
        internal static void Reset() { timeScale = 1f; time = deltaTime = unscaledDeltaTime = realtimeSinceStartup = 0f; }
    }

    public static class Input
    {
        internal static bool[] held = new bool[3], down = new bool[3], up = new bool[3];
        internal static HashSet<KeyCode> keys = new HashSet<KeyCode>();
        public static Vector3 mousePosition { get; internal set; }
        public static bool GetMouseButton(int b) { return held[b]; }
        public static bool GetMouseButtonDown(int b) { return down[b]; }
        public static bool GetMouseButtonUp(int b) { return up[b]; }
        public static bool GetKeyDown(KeyCode k) { return keys.Contains(k); }
        internal static void EndFrame() { Array.Clear(down, 0, 3); Array.Clear(up, 0, 3); keys.Clear(); }
    }

    public static class Screen
    {
        /// <summary>
        /// These are fixed, writable fields here; Unity's Screen.width and Screen.height are
        /// read-only and report the real window.
        /// </summary>
        public static int width = 1280, height = 720;
    }

    public static class Application
    {
        /// <summary>
        /// This is always false here; in Unity's editor it gives true.
        /// </summary>
        public static bool isEditor { get { return false; } }
        static string dataPath;
        /// <summary>Where PlayerPrefs and saved files live: UNITY_PERSISTENT_DATA_PATH, else a folder in the user's data.</summary>
        public static string persistentDataPath
        {
            get
            {
                if (dataPath == null)
                    dataPath = Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH")
                        ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "cricket-game");
                Directory.CreateDirectory(dataPath);
                return dataPath;
            }
            // Unity has no setter for this path; here setting it also drops PlayerPrefs' cached
            // values, so they are read again from the new folder.
            set { dataPath = value; PlayerPrefs.Reload(); }
        }
        /// <summary>
        /// Unity ends the player here (outside the editor); this only sets a flag, and Host.Frame
        /// then sends OnApplicationQuit to the scene's components after the current frame.
        /// </summary>
        public static void Quit() { Host.QuitRequested = true; }
    }

    public static class Debug
    {
        public static void Log(object message) { Host.Print(Convert.ToString(message)); }
        public static void LogError(object message) { Host.Print("Error: " + message); }
        public static void LogException(Exception e) { Host.Errors.Add(e); Host.Print("Exception: " + e); }
        /// <summary>
        /// Unity pauses the editor here; this only prints a line.
        /// </summary>
        public static void Break() { Host.Print("Debug.Break"); }
    }

    public static class Handheld
    {
        public static int vibrations;
        public static void Vibrate() { vibrations++; Host.Print("Handheld.Vibrate"); }
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, string> values;
        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "playerprefs.json"); } }
        static Dictionary<string, string> Values
        {
            get
            {
                if (values == null)
                    values = File.Exists(FilePath) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(FilePath)) : new Dictionary<string, string>();
                return values;
            }
        }
        internal static void Reload() { values = null; }
        /// <summary>
        /// Every Set rewrites the whole file at once; Unity keeps changes in memory until
        /// PlayerPrefs.Save or quitting.
        /// </summary>
        static void Set(string key, string value) { Values[key] = value; File.WriteAllText(FilePath, JsonSerializer.Serialize(values)); }
        public static bool HasKey(string key) { return Values.ContainsKey(key); }
        public static void DeleteAll() { Values.Clear(); File.WriteAllText(FilePath, "{}"); }
        public static string GetString(string key, string defaultValue = "") { return Values.TryGetValue(key, out string v) && v.StartsWith("s:") ? v.Substring(2) : defaultValue; }
        public static void SetString(string key, string value) { Set(key, "s:" + value); }
        public static int GetInt(string key, int defaultValue = 0) { return Values.TryGetValue(key, out string v) && v.StartsWith("i:") ? int.Parse(v.Substring(2)) : defaultValue; }
        public static void SetInt(string key, int value) { Set(key, "i:" + value); }
    }

    public static class JsonUtility
    {
        /// <summary>
        /// System.Text.Json fills public fields and public settable properties and skips private
        /// [SerializeField] fields; Unity's JsonUtility fills serialised fields, private
        /// SerializeField ones included, and not properties.
        /// </summary>
        public static T FromJson<T>(string json) { return JsonSerializer.Deserialize<T>(json, new JsonSerializerOptions { IncludeFields = true }); }
    }

    /// <summary>A GET at once: real HTTP through System.Net.Http (honouring http_proxy), or a file:// read.</summary>
    public class WWW
    {
        static readonly Dictionary<string, HttpClient> clients = new Dictionary<string, HttpClient>();
        public string url { get; private set; }
        public string text { get; private set; }
        public byte[] bytes { get; private set; }
        public string error { get; private set; }
        public bool isDone { get; private set; }
        /// <summary>
        /// This texture only holds the raw bytes and reports a size of 0 by 0; Unity's decodes the
        /// image and takes its size from it.
        /// </summary>
        public Texture2D texture { get { return error == null ? new Texture2D(0, 0) { name = url, data = bytes } : null; } }

        /// <summary>
        /// The constructor blocks until the whole response or file has arrived, so isDone is
        /// already true when it returns; Unity's WWW downloads in the background and is polled or
        /// yielded on.
        /// </summary>
        public WWW(string url)
        {
            this.url = url;
            try
            {
                Uri uri = new Uri(url);
                if (uri.IsFile) bytes = File.ReadAllBytes(uri.LocalPath);
                else
                {
                    HttpResponseMessage resp = Client().GetAsync(uri).GetAwaiter().GetResult();
                    bytes = resp.Content.ReadAsByteArrayAsync().GetAwaiter().GetResult();
                    if (!resp.IsSuccessStatusCode) error = (int)resp.StatusCode + " " + resp.ReasonPhrase;
                }
                text = bytes == null ? string.Empty : System.Text.Encoding.UTF8.GetString(bytes);
            }
            catch (Exception e) { error = e.GetBaseException().Message; text = string.Empty; }
            isDone = true;
        }

        static HttpClient Client()
        {
            string proxy = Environment.GetEnvironmentVariable("http_proxy") ?? string.Empty;
            if (!clients.TryGetValue(proxy, out HttpClient c))
            {
                HttpClientHandler h = new HttpClientHandler { UseProxy = proxy != string.Empty };
                if (proxy != string.Empty) h.Proxy = new WebProxy(proxy);
                c = clients[proxy] = new HttpClient(h) { Timeout = TimeSpan.FromSeconds(10) };
            }
            return c;
        }
    }

    public static class Resources
    {
        internal static Dictionary<string, Object> registry = new Dictionary<string, Object>();
        public static Object Load(string path) { return registry.TryGetValue(path, out Object o) ? o : null; }
        public static T Load<T>(string path) where T : Object { return Load(path) as T; }
    }

    public class Texture : Object { public int width, height; internal byte[] data; }
    public class Texture2D : Texture { public Texture2D(int width, int height) { this.width = width; this.height = height; } }
    public class Sprite : Object { }
    public class Material : Object
    {
        public Texture mainTexture;
        readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        public void SetFloat(string prop, float value) { floats[prop] = value; }
    }
    public static class RenderSettings { public static Material skybox = new Material(); }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Rendering.ShadowCastingMode shadowCastingMode = Rendering.ShadowCastingMode.On;
    }
    public class MeshRenderer : Renderer { }
    public class TrailRenderer : Renderer { public int clears; public void Clear() { clears++; } }

    public class ParticleSystem : Component
    {
        public float duration = 1f;
        float startTime;
        internal override void EngineEnable() { startTime = Time.time; }
        /// <summary>
        /// A system counts as alive for duration seconds after it was enabled, or while an active
        /// child system is alive; Unity's IsAlive looks at emission and at particles still living.
        /// </summary>
        public bool IsAlive(bool withChildren = true)
        {
            if (Time.time - startTime < duration) return true;
            return withChildren && transform.children.Any(c => c.gameObject.activeInHierarchy && c.gameObject.GetComponent<ParticleSystem>() is ParticleSystem p && p.IsAlive(true));
        }
    }

    public class Collider : Component { public bool enabled = true, isTrigger; }
    public class BoxCollider : Collider { public Vector3 center, size = Vector3.one; }
    public class MeshCollider : Collider { }
    public class Collision
    {
        public Collider collider;
        public GameObject gameObject { get { return collider.gameObject; } }
        public Transform transform { get { return collider.transform; } }
    }

    public class Rigidbody : Component
    {
        public bool isKinematic, useGravity = true, sleeping;
        public float mass = 1f;
        public Vector3 velocity;
        public Vector3 position { get { return transform.position; } set { transform.position = value; } }
        public Quaternion rotation { get { return transform.rotation; } set { transform.rotation = value; } }
        /// <summary>
        /// Velocity changes at once by force / mass × 0.02; Unity's default force mode applies the
        /// force during the next physics step.
        /// </summary>
        public void AddForce(Vector3 force) { velocity += force / mass * 0.02f; sleeping = false; }
        public void Sleep() { sleeping = true; }
        public void WakeUp() { sleeping = false; }
    }

    public struct LayerMask
    {
        public int value;
        public static implicit operator int(LayerMask m) { return m.value; }
        public static implicit operator LayerMask(int v) { return new LayerMask { value = v }; }
    }

    public struct Ray
    {
        public Vector3 origin, direction;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
        public Vector3 GetPoint(float d) { return origin + direction * d; }
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public float distance;
        public Collider collider;
        public Transform transform { get { return collider.transform; } }
    }

    public static class Physics
    {
        /// <summary>
        /// Only enabled BoxColliders are tested, as boxes lined up with the world axes (scale
        /// applied, rotation ignored); Unity tests every collider type with its rotation. A ray
        /// that starts inside a box hits it here at distance 0, where Unity reports no hit for that
        /// box.
        /// </summary>
        public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance, int layerMask)
        {
            hit = new RaycastHit { distance = float.PositiveInfinity };
            foreach (BoxCollider box in Engine.SceneComponents().OfType<BoxCollider>())
            {
                if (!box.enabled || (layerMask & (1 << box.gameObject.layer)) == 0) continue;
                Vector3 c = box.transform.position + box.center, s = Vector3.Scale(box.size, box.transform.lossyScale);
                float tMin = 0f, tMax = maxDistance;
                bool miss = false;
                for (int i = 0; i < 3 && !miss; i++)
                {
                    float o = i == 0 ? ray.origin.x : i == 1 ? ray.origin.y : ray.origin.z;
                    float d = i == 0 ? ray.direction.x : i == 1 ? ray.direction.y : ray.direction.z;
                    float mid = i == 0 ? c.x : i == 1 ? c.y : c.z, half = Math.Abs(i == 0 ? s.x : i == 1 ? s.y : s.z) / 2f;
                    if (Math.Abs(d) < 1e-8f) { if (o < mid - half || o > mid + half) miss = true; continue; }
                    float t1 = (mid - half - o) / d, t2 = (mid + half - o) / d;
                    tMin = Math.Max(tMin, Math.Min(t1, t2)); tMax = Math.Min(tMax, Math.Max(t1, t2));
                    if (tMin > tMax) miss = true;
                }
                if (!miss && tMin < hit.distance) hit = new RaycastHit { distance = tMin, point = ray.GetPoint(tMin), collider = box };
            }
            return hit.collider != null;
        }
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60f, nearClipPlane = 0.3f;
        public static Camera main { get { return Engine.SceneComponents().OfType<Camera>().FirstOrDefault(c => c.enabled && c.CompareTag("MainCamera")); } }
        float TanHalf { get { return Mathf.Tan(fieldOfView * Mathf.Deg2Rad / 2f); } }
        float Aspect { get { return (float)Screen.width / Screen.height; } }

        public Vector3 WorldToViewportPoint(Vector3 p)
        {
            Vector3 l = Quaternion.Inverse(transform.rotation) * (p - transform.position);
            return new Vector3((l.x / (l.z * TanHalf * Aspect) + 1f) / 2f, (l.y / (l.z * TanHalf) + 1f) / 2f, l.z);
        }
        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 v = WorldToViewportPoint(p);
            return new Vector3(v.x * Screen.width, v.y * Screen.height, v.z);
        }
        Vector3 ScreenToLocalDirection(Vector3 s)
        {
            return new Vector3((2f * s.x / Screen.width - 1f) * TanHalf * Aspect, (2f * s.y / Screen.height - 1f) * TanHalf, 1f);
        }
        public Ray ScreenPointToRay(Vector3 s) { return new Ray(transform.position, transform.rotation * ScreenToLocalDirection(s)); }
        public Vector3 ScreenToWorldPoint(Vector3 s) { return transform.position + transform.rotation * (ScreenToLocalDirection(s) * s.z); }
    }

    public struct AnimatorStateInfo
    {
        internal string state;
        public float normalizedTime;
        public bool IsName(string name) { return state == name; }
    }

    /// <summary>Timed states: normalizedTime grows by deltaTime / length; events the host attaches fire at 1.</summary>
    public class Animator : Behaviour
    {
        public string defaultState;
        public readonly Dictionary<string, float> stateLengths = new Dictionary<string, float>();
        public readonly List<KeyValuePair<string, KeyValuePair<string, object>>> events = new List<KeyValuePair<string, KeyValuePair<string, object>>>();
        public readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        /// <summary>Objects a clip shows only while a bool parameter is true (the clip's curve on their active flag).</summary>
        public readonly Dictionary<string, GameObject> activeWhile = new Dictionary<string, GameObject>();
        string current;
        float normalizedTime;
        bool eventsFired;

        public void AddEvent(string state, string method, object arg = null) { events.Add(new KeyValuePair<string, KeyValuePair<string, object>>(state, new KeyValuePair<string, object>(method, arg))); }
        public void Play(string state) { current = state; normalizedTime = 0f; eventsFired = false; }
        public void SetBool(string name, bool v) { parameters[name] = v; }
        /// <summary>
        /// The trigger stays true until Rebind; Unity's triggers are consumed by the transition
        /// that uses them.
        /// </summary>
        public void SetTrigger(string name) { parameters[name] = true; }
        public void SetInteger(string name, int v) { parameters[name] = v; }
        public void Rebind() { parameters.Clear(); current = null; if (defaultState != null) Play(defaultState); }
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer) { return new AnimatorStateInfo { state = current, normalizedTime = normalizedTime }; }
        internal override void EngineEnable() { if (defaultState != null) Play(defaultState); }
        internal override void EngineTick()
        {
            foreach (var shown in activeWhile) shown.Value.SetActive(parameters.TryGetValue(shown.Key, out object on) && true.Equals(on));
            if (current == null || !gameObject.activeInHierarchy) return;
            normalizedTime += Time.deltaTime / (stateLengths.TryGetValue(current, out float len) ? len : 1f);
            if (normalizedTime >= 1f && !eventsFired)
            {
                eventsFired = true;
                foreach (var e in events.Where(e => e.Key == current).ToList()) gameObject.SendMessage(e.Value.Key, e.Value.Value);
            }
        }
    }

    public class AudioClip : Object
    {
        public float length;
        public AudioClip(string name, float length) { this.name = name; this.length = length; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop, isPlaying;
        public float time;
        /// <summary>
        /// No sound is played; isPlaying and time only follow the clip's length.
        /// </summary>
        public void Play() { isPlaying = clip != null; time = 0f; }
        public void Stop() { isPlaying = false; time = 0f; }
        internal override void EngineTick()
        {
            if (!isPlaying) return;
            time += Time.deltaTime;
            if (time >= clip.length) { if (loop) time = 0f; else Stop(); }
        }
    }

    public static class GUILayout
    {
        public static bool Button(string label) { return Host.PressedLabels.Contains(label); }
    }

    /// <summary>
    /// The one hook through which the host (the example program, or a test) plays the Unity player's part:
    /// registers scene builders and resources, sets input, runs frames.
    /// </summary>
    public static class Host
    {
        public static readonly List<string> SceneOrder = new List<string>();
        public static readonly Dictionary<string, Action> SceneBuilders = new Dictionary<string, Action>();
        public static readonly List<Exception> Errors = new List<Exception>();
        public static readonly List<string> Log = new List<string>();
        public static readonly HashSet<string> PressedLabels = new HashSet<string>();
        public static bool QuitRequested;
        public static bool Echo = true;

        internal static void Print(string line) { Log.Add(line); if (Echo) Console.WriteLine(line); }

        /// <summary>Clears every object, timer and setting, so a new game (or test) starts from nothing.</summary>
        public static void Reset()
        {
            Engine.Reset(); Time.Reset(); Input.EndFrame();
            Array.Clear(Input.held, 0, 3); Input.mousePosition = Vector3.zero;
            SceneOrder.Clear(); SceneBuilders.Clear(); Errors.Clear(); Log.Clear(); PressedLabels.Clear();
            Resources.registry.Clear(); SceneManagement.SceneManager.Reset();
            QuitRequested = false;
        }

        public static void RegisterScene(string name, Action builder) { SceneOrder.Add(name); SceneBuilders[name] = builder; }
        public static void RegisterResource(string path, GameObject prefab) { MakePrefab(prefab); Resources.registry[path] = prefab; }
        /// <summary>Takes an object out of the scene: it is only a template for Instantiate.</summary>
        public static void MakePrefab(GameObject prefab) { prefab.isPrefab = true; Engine.builtObjects.Remove(prefab); }

        /// <summary>Builds the first scene and wakes what it built.</summary>
        public static void Start(string scene) { SceneManagement.SceneManager.Build(scene); }

        public static void Frame()
        {
            Engine.Frame();
            PressedLabels.Clear();
            if (QuitRequested)
                foreach (Component c in Engine.SceneComponents().ToList()) Engine.Call(c, "OnApplicationQuit");
        }

        /// <summary>Runs frames for that much game time (unscaled seconds; at least one frame).</summary>
        public static void Wait(float seconds)
        {
            int frames = Math.Max(1, (int)Math.Round(seconds / Time.FrameStep));
            for (int i = 0; i < frames && !QuitRequested; i++) Frame();
        }

        public static void MouseDown(float x, float y, int button = 0) { Input.mousePosition = new Vector3(x, y, 0); Input.held[button] = true; Input.down[button] = true; }
        public static void MouseMove(float x, float y) { Input.mousePosition = new Vector3(x, y, 0); }
        public static void MouseUp(int button = 0) { Input.held[button] = false; Input.up[button] = true; }
        public static void Key(KeyCode key) { Input.keys.Add(key); }
        public static void PressGui(string label) { PressedLabels.Add(label); }

        /// <summary>
        /// The host's physics: both objects' scripts hear of the meeting, as triggers and as a collision;
        /// false, and nothing is sent, when either is inactive or has no enabled collider.
        /// </summary>
        public static bool Meet(GameObject a, GameObject b)
        {
            Collider ca = a.GetComponent<Collider>(), cb = b.GetComponent<Collider>();
            if (ca == null || cb == null || !ca.enabled || !cb.enabled || !a.activeInHierarchy || !b.activeInHierarchy) return false;
            b.SendMessage("OnTriggerEnter", ca); a.SendMessage("OnTriggerEnter", cb);
            b.SendMessage("OnCollisionEnter", new Collision { collider = ca }); a.SendMessage("OnCollisionEnter", new Collision { collider = cb });
            return true;
        }

        public static IEnumerable<GameObject> ActiveObjects { get { return Engine.objects.Where(g => g.activeInHierarchy).ToList(); } }
    }
}

namespace UnityEngine.Rendering
{
    public enum ShadowCastingMode { Off, On, TwoSided, ShadowsOnly }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : MonoBehaviour { }
}

namespace UnityEngine.Analytics
{
    public static class Analytics
    {
        public static readonly List<string> events = new List<string>();
        /// <summary>
        /// Unity's CustomEvent returns an AnalyticsResult; this one returns nothing and only
        /// records and prints the event.
        /// </summary>
        public static void CustomEvent(string name, IDictionary<string, object> data)
        {
            events.Add(name);
            Host.Print("Analytics " + name + ": " + string.Join(", ", data.Select(kv => kv.Key + "=" + kv.Value)));
        }
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();
        public void AddListener(UnityAction a) { listeners.Add(a); }
        public void Invoke() { foreach (UnityAction a in listeners.ToList()) a(); }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : Behaviour { public Color color = Color.white; }
    public class MaskableGraphic : Graphic { }
    public class Text : MaskableGraphic { public string text = string.Empty; }
    public class Image : MaskableGraphic
    {
        public enum Type { Simple, Sliced, Tiled, Filled }
        public Type type;
        public Sprite sprite;
        public float fillAmount = 1f;
    }
    public class RawImage : MaskableGraphic { public Texture texture; }
    public class Button : Behaviour
    {
        public class ButtonClickedEvent : Events.UnityEvent { }
        public bool interactable = true;
        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene { public string name { get; internal set; } public int buildIndex { get; internal set; } }

    public static class SceneManager
    {
        static string active = string.Empty, pending;
        public static Scene GetActiveScene() { return new Scene { name = active, buildIndex = Host.SceneOrder.IndexOf(active) }; }
        public static void LoadScene(string name) { pending = name; }
        internal static void Reset() { active = string.Empty; pending = null; }

        internal static void Build(string name)
        {
            if (!Host.SceneBuilders.TryGetValue(name, out Action builder)) { Debug.LogError("Scene '" + name + "' couldn't be loaded"); return; }
            active = name;
            Host.Print("[scene] " + name);
            Engine.building = true;
            try { builder(); }
            finally { Engine.EndBuild(); }
        }

        internal static void LoadPending()
        {
            if (pending == null) return;
            string name = pending;
            pending = null;
            List<GameObject> kept = Engine.objects.Where(g => g.transform.parent == null && g.keptOnLoad).ToList();
            foreach (GameObject g in Engine.objects.Where(g => g.transform.parent == null && !g.keptOnLoad && !g.isPrefab).ToList())
                Engine.DestroyNow(g);
            Engine.pendingDestroys.RemoveAll(d => d.Key == null);
            Build(name);
            int index = Host.SceneOrder.IndexOf(name);
            foreach (Component c in kept.SelectMany(g => g.transform.Subtree()).Where(g => g.activeInHierarchy).SelectMany(g => g.components).ToList())
                Engine.Call(c, "OnLevelWasLoaded", index);
            // As in Unity, the loaded scene has started before any input reaches it.
            Engine.StartNew(Engine.SceneComponents().ToList());
        }
    }
}
