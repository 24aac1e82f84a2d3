// Stand-in for Unity's object model: Object, GameObject, Component, Transform, Behaviour and MonoBehaviour,
// with the lifecycle messages Unity sends (found by reflection), Invoke timers and coroutines.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Keeps every GameObject in one static list and drives them through Engine.Frame. Each frame
    /// it runs Start on woken components, then Update, coroutine steps, Invoke timers, OnGUI,
    /// per-component ticks and the destroys that have come due. Lifecycle messages are found by
    /// name through reflection on MonoBehaviour subclasses and cached per type. Instantiate builds
    /// the copy with waking deferred, then wakes the whole new tree at once.
    /// </summary>
    public enum Space { World, Self }

    public class Object
    {
        internal bool destroyed;
        string objName = string.Empty;
        public virtual string name { get { return objName; } set { objName = value; } }

        public static bool operator ==(Object a, Object b)
        {
            bool an = (object)a == null || a.destroyed, bn = (object)b == null || b.destroyed;
            if (an || bn) return an && bn;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return o != null; }
        public override bool Equals(object o) { return o is Object u ? this == u : (o == null && destroyed); }
        public override int GetHashCode() { return base.GetHashCode(); }
        public override string ToString() { return name + " (" + GetType().Name + ")"; }

        public static void Destroy(Object obj) { Destroy(obj, 0f); }
        public static void Destroy(Object obj, float t) { if (obj != null) Engine.pendingDestroys.Add(new KeyValuePair<Object, float>(obj, Time.time + t)); }
        /// <summary>
        /// A non-root object marks its root as kept here, while Unity keeps only root objects and
        /// warns for any other.
        /// </summary>
        public static void DontDestroyOnLoad(Object obj)
        {
            GameObject go = obj as GameObject ?? (obj as Component)?.gameObject;
            if (go != null) go.transform.root.gameObject.keptOnLoad = true;
        }
        public static T Instantiate<T>(T original) where T : Object { return (T)Engine.Instantiate(original, null, null); }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object { return (T)Engine.Instantiate(original, position, rotation); }
        /// <summary>
        /// Only components are searched, so asking for GameObject finds nothing here, while Unity
        /// also returns game objects.
        /// </summary>
        public static T[] FindObjectsOfType<T>() where T : Object { return Engine.SceneComponents().OfType<T>().ToArray(); }
        public static T FindObjectOfType<T>() where T : Object { return Engine.SceneComponents().OfType<T>().FirstOrDefault(); }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelfFlag = true, keptOnLoad, isPrefab;
        Transform trans;
        public string tag = "Untagged";
        public int layer;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name)
        {
            this.name = name;
            trans = new Transform();
            trans.go = this;
            components.Add(trans);
            Engine.objects.Add(this);
            if (Engine.building) Engine.builtObjects.Add(this);
        }

        public Transform transform { get { return trans; } }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return activeSelfFlag; } }
        public bool active { get { return activeInHierarchy; } set { SetActive(value); } }
        public bool activeInHierarchy
        {
            get { return !destroyed && !isPrefab && activeSelfFlag && (trans.parent == null || trans.parent.gameObject.activeInHierarchy); }
        }
        /// <summary>
        /// Any string compares here, even a tag never defined, whereas Unity reports an error for
        /// an undefined tag.
        /// </summary>
        public bool CompareTag(string t) { return tag == t; }

        public void SetActive(bool value)
        {
            if (activeSelfFlag == value) return;
            bool was = activeInHierarchy;
            activeSelfFlag = value;
            bool now = activeInHierarchy;
            if (was == now) return;
            List<Component> comps = trans.Subtree().SelectMany(g => g.components).ToList();
            if (now) { if (!Engine.building) Engine.Wake(comps); }
            else foreach (Component c in comps) Engine.Deactivate(c);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type type)
        {
            Component c;
            if (type == typeof(RectTransform))
            {
                RectTransform rt = new RectTransform();
                rt.go = this;
                trans.CopyTo(rt);
                components[components.IndexOf(trans)] = rt;
                foreach (Transform child in trans.children) child.parentT = rt;
                trans = rt;
                return rt;
            }
            c = (Component)Activator.CreateInstance(type, true);
            c.go = this;
            components.Add(c);
            if (!Engine.building && activeInHierarchy) Engine.Wake(new List<Component> { c });
            return c;
        }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
        public Component GetComponent(Type type) { return components.FirstOrDefault(c => !c.destroyed && type.IsInstanceOfType(c)); }

        public void SendMessage(string method) { SendMessage(method, null); }
        /// <summary>
        /// A message no component handles is silently ignored here; Unity's default SendMessage
        /// logs an error when it finds no receiver.
        /// </summary>
        public void SendMessage(string method, object value)
        {
            foreach (Component c in components.ToList())
                if (c is MonoBehaviour && !c.destroyed) Engine.Call(c, method, value);
        }

        /// <summary>
        /// Matches the whole name only; Unity also accepts a slash-separated path.
        /// </summary>
        public static GameObject Find(string name) { return Engine.objects.FirstOrDefault(g => g.activeInHierarchy && g.name == name); }
        public static GameObject FindGameObjectWithTag(string tag) { return Engine.objects.FirstOrDefault(g => g.activeInHierarchy && g.tag == tag); }
    }

    public class Component : Object
    {
        internal GameObject go;
        public GameObject gameObject { get { return go; } }
        public Transform transform { get { return go.transform; } }
        public override string name { get { return go.name; } set { go.name = value; } }
        public string tag { get { return go.tag; } set { go.tag = value; } }
        public bool CompareTag(string t) { return go.tag == t; }
        public T GetComponent<T>() { return go.GetComponent<T>(); }
        public Component GetComponent(Type type) { return go.GetComponent(type); }
        public void SendMessage(string method, object value = null) { go.SendMessage(method, value); }
        internal bool awoken, started;
        internal virtual bool IsEnabled { get { return true; } }
        internal virtual void EngineEnable() { }
        internal virtual void EngineTick() { }
    }

    public class Transform : Component, IEnumerable
    {
        internal Transform parentT;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        internal void CopyTo(Transform t)
        {
            t.parentT = parentT; t.localPosition = localPosition; t.localRotation = localRotation; t.localScale = localScale;
            t.children.AddRange(children);
            if (parentT != null) parentT.children[parentT.children.IndexOf(this)] = t;
        }
        internal IEnumerable<GameObject> Subtree()
        {
            yield return gameObject;
            foreach (Transform c in children.ToList()) foreach (GameObject g in c.Subtree()) yield return g;
        }

        public Transform parent { get { return parentT; } set { SetParent(value); } }
        public Transform root { get { return parentT == null ? this : parentT.root; } }
        public void SetParent(Transform p) { SetParent(p, true); }
        /// <summary>
        /// With worldPositionStays only position and rotation are kept; Unity also adjusts
        /// localScale so the world scale stays the same.
        /// </summary>
        public void SetParent(Transform p, bool worldPositionStays)
        {
            Vector3 pos = position; Quaternion rot = rotation;
            if (parentT != null) parentT.children.Remove(this);
            parentT = p;
            if (p != null) p.children.Add(this);
            if (worldPositionStays) { position = pos; rotation = rot; }
        }
        public int childCount { get { return children.Count; } }
        public Transform GetChild(int i) { return children[i]; }
        /// <summary>
        /// Only direct children are compared by name; Unity's Transform.Find also follows
        /// slash-separated paths to deeper children.
        /// </summary>
        public Transform Find(string n) { return children.FirstOrDefault(c => c.name == n); }
        public Transform FindChild(string n) { return Find(n); }
        public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }

        public Vector3 lossyScale { get { return parentT == null ? localScale : Vector3.Scale(parentT.lossyScale, localScale); } }
        public Vector3 position
        {
            get { return parentT == null ? localPosition : parentT.position + parentT.rotation * Vector3.Scale(parentT.lossyScale, localPosition); }
            set
            {
                if (parentT == null) { localPosition = value; return; }
                Vector3 local = Quaternion.Inverse(parentT.rotation) * (value - parentT.position), s = parentT.lossyScale;
                localPosition = new Vector3(s.x == 0 ? 0 : local.x / s.x, s.y == 0 ? 0 : local.y / s.y, s.z == 0 ? 0 : local.z / s.z);
            }
        }
        public Quaternion rotation
        {
            get { return parentT == null ? localRotation : parentT.rotation * localRotation; }
            set { localRotation = parentT == null ? value : Quaternion.Inverse(parentT.rotation) * value; }
        }
        public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }

        public void Translate(Vector3 t) { Translate(t, Space.Self); }
        public void Translate(Vector3 t, Space space) { position += space == Space.Self ? rotation * t : t; }
        public void Translate(float x, float y, float z) { Translate(new Vector3(x, y, z)); }
        public void Rotate(Vector3 euler) { Rotate(euler, Space.Self); }
        public void Rotate(Vector3 euler, Space space)
        {
            if (space == Space.Self) localRotation = localRotation * Quaternion.Euler(euler);
            else rotation = Quaternion.Euler(euler) * rotation;
        }
        public void Rotate(float x, float y, float z) { Rotate(new Vector3(x, y, z)); }
    }

    public class RectTransform : Transform
    {
        public Vector2 anchorMin, anchorMax;
        /// <summary>
        /// Here anchoredPosition is just the x and y of localPosition, without the anchor and pivot
        /// offsets Unity applies.
        /// </summary>
        public Vector2 anchoredPosition { get { return localPosition; } set { localPosition = new Vector3(value.x, value.y, localPosition.z); } }
    }

    public class Behaviour : Component
    {
        bool enabledFlag = true;
        internal override bool IsEnabled { get { return enabledFlag; } }
        public bool enabled
        {
            get { return enabledFlag; }
            set
            {
                if (enabledFlag == value) return;
                enabledFlag = value;
                if (destroyed || !awoken || !gameObject.activeInHierarchy) return;
                if (value) { EngineEnable(); Engine.Call(this, "OnEnable"); }
                else Engine.Call(this, "OnDisable");
            }
        }
    }

    public class YieldInstruction { }
    public sealed class WaitForEndOfFrame : YieldInstruction { }
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator root;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal Func<bool> waitUntil;
        internal bool done;

        internal void Step()
        {
            while (!done)
            {
                if (waitUntil != null) { if (!waitUntil()) return; waitUntil = null; }
                IEnumerator top = stack.Peek();
                bool moved;
                try { moved = top.MoveNext(); }
                catch (Exception e) { Debug.LogException(e); done = true; return; }
                if (!moved) { stack.Pop(); if (stack.Count == 0) done = true; continue; }
                object y = top.Current;
                if (y is IEnumerator nested) { stack.Push(nested); continue; }
                int frame = Engine.frameCount;
                // WaitForEndOfFrame falls to the last case and resumes on the next frame, whereas
                // Unity resumes it at the end of the current frame.
                if (y is WaitForSeconds ws) { float until = Time.time + ws.seconds; waitUntil = () => Time.time >= until && Engine.frameCount > frame; }
                else if (y is Coroutine c) waitUntil = () => c.done;
                else if (y is WWW w) waitUntil = () => w.isDone && Engine.frameCount > frame;
                else waitUntil = () => Engine.frameCount > frame;
                return;
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (routine == null) return null;
            if (!gameObject.activeInHierarchy) { Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!"); return null; }
            Coroutine c = new Coroutine { owner = this, root = routine };
            c.stack.Push(routine);
            Engine.coroutines.Add(c);
            c.Step();
            return c;
        }
        public Coroutine StartCoroutine(string methodName)
        {
            MethodInfo m = Engine.FindMethod(GetType(), methodName);
            // A name with no matching method leaves m null and this call throws, where Unity logs
            // an error instead.
            return StartCoroutine((IEnumerator)m.Invoke(this, m.GetParameters().Length == 0 ? null : new object[] { null }));
        }
        public void StopCoroutine(IEnumerator routine) { foreach (Coroutine c in Engine.coroutines) if (c.owner == this && c.root == routine) c.done = true; }
        public void StopCoroutine(Coroutine routine) { if (routine != null) routine.done = true; }
        public void StopAllCoroutines() { foreach (Coroutine c in Engine.coroutines) if (c.owner == this) c.done = true; }

        public void Invoke(string methodName, float time) { Engine.invokes.Add(new Engine.Timer { owner = this, method = methodName, due = Time.time + time }); }
        public void InvokeRepeating(string methodName, float time, float repeatRate) { Engine.invokes.Add(new Engine.Timer { owner = this, method = methodName, due = Time.time + time, rate = repeatRate }); }
        public void CancelInvoke() { Engine.invokes.RemoveAll(t => t.owner == this); }
    }

    /// <summary>The engine's own bookkeeping: objects, timers, coroutines, the frame loop.</summary>
    internal static class Engine
    {
        internal class Timer { public MonoBehaviour owner; public string method; public float due, rate; }

        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<GameObject> builtObjects = new List<GameObject>();
        internal static List<Coroutine> coroutines = new List<Coroutine>();
        internal static List<Timer> invokes = new List<Timer>();
        internal static List<KeyValuePair<Object, float>> pendingDestroys = new List<KeyValuePair<Object, float>>();
        internal static bool building;
        internal static int frameCount;
        static readonly Dictionary<string, MethodInfo> methodCache = new Dictionary<string, MethodInfo>();

        internal static IEnumerable<Component> SceneComponents()
        {
            return objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).Where(c => !c.destroyed).ToList();
        }

        internal static MethodInfo FindMethod(Type t, string name)
        {
            string key = t.FullName + "::" + name;
            if (methodCache.TryGetValue(key, out MethodInfo found)) return found;
            for (Type k = t; k != null && k != typeof(MonoBehaviour); k = k.BaseType)
            {
                found = k.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(m => m.Name == name && m.GetParameters().Length <= 1).OrderBy(m => m.GetParameters().Length).FirstOrDefault();
                if (found != null) break;
            }
            methodCache[key] = found;
            return found;
        }

        internal static bool Call(Component c, string name, object arg = null)
        {
            if (!(c is MonoBehaviour)) return false;
            MethodInfo m = FindMethod(c.GetType(), name);
            if (m == null) return false;
            ParameterInfo[] ps = m.GetParameters();
            object[] args = ps.Length == 0 ? null : new object[] { arg ?? (ps[0].ParameterType.IsValueType ? Activator.CreateInstance(ps[0].ParameterType) : null) };
            try { m.Invoke(c, args); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
            return true;
        }

        internal static void Wake(List<Component> comps)
        {
            foreach (Component c in comps)
            {
                if (c.destroyed || !c.gameObject.activeInHierarchy) continue;
                if (!c.awoken) { c.awoken = true; Call(c, "Awake"); }
                if (c.IsEnabled && !c.destroyed && c.gameObject.activeInHierarchy) { c.EngineEnable(); Call(c, "OnEnable"); }
            }
        }

        internal static void Deactivate(Component c)
        {
            if (c.destroyed || !c.awoken) return;
            if (c.IsEnabled) Call(c, "OnDisable");
            foreach (Coroutine co in coroutines) if (co.owner == c) co.done = true;
        }

        internal static void EndBuild()
        {
            building = false;
            List<GameObject> built = builtObjects.ToList();
            builtObjects.Clear();
            Wake(built.SelectMany(g => g.components).ToList());
        }

        internal static void DestroyNow(Object o)
        {
            if (o == null) return;
            if (o is GameObject g)
            {
                List<GameObject> subtree = g.transform.Subtree().ToList();
                List<Component> comps = subtree.SelectMany(s => s.components).ToList();
                foreach (Component c in comps.Where(c => c.gameObject.activeInHierarchy).ToList()) Deactivate(c);
                foreach (Component c in comps) if (c.awoken) Call(c, "OnDestroy");
                foreach (Component c in comps) c.destroyed = true;
                foreach (GameObject sub in subtree) { sub.destroyed = true; objects.Remove(sub); }
                if (g.transform.parentT != null) g.transform.parentT.children.Remove(g.transform);
            }
            else if (o is Component c)
            {
                if (c.gameObject.activeInHierarchy) Deactivate(c);
                if (c.awoken) Call(c, "OnDestroy");
                c.destroyed = true;
                c.gameObject.components.Remove(c);
            }
            else o.destroyed = true;
            coroutines.RemoveAll(co => co.owner == null);
            invokes.RemoveAll(t => t.owner == null);
        }

        internal static Object Instantiate(Object original, Vector3? pos, Quaternion? rot)
        {
            GameObject src = original as GameObject ?? ((Component)original).gameObject;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            bool wasBuilding = building;
            building = true;
            GameObject copy = CopyTree(src, null, map);
            building = wasBuilding;
            builtObjects.RemoveAll(g => map.ContainsValue(g));
            foreach (Component c in map.Values.OfType<Component>()) Remap(c, map);
            if (pos.HasValue) copy.transform.position = pos.Value;
            if (rot.HasValue) copy.transform.rotation = rot.Value;
            List<Component> all = copy.transform.Subtree().SelectMany(g => g.components).ToList();
            if (building) builtObjects.AddRange(copy.transform.Subtree());
            else Wake(all);
            return original is GameObject ? copy : map[original];
        }

        static GameObject CopyTree(GameObject src, Transform parent, Dictionary<Object, Object> map)
        {
            // Every copied object keeps its source name, while Unity appends (Clone) to the top
            // object's name.
            GameObject g = new GameObject(src.name) { tag = src.tag, layer = src.layer };
            g.activeSelfFlag = src.activeSelfFlag;
            map[src] = g;
            foreach (Component c in src.components)
            {
                Component n;
                if (c is Transform t)
                {
                    if (t is RectTransform) g.AddComponent<RectTransform>();
                    n = g.transform;
                    n.transform.localPosition = t.localPosition; n.transform.localRotation = t.localRotation; n.transform.localScale = t.localScale;
                    if (t is RectTransform rs) { ((RectTransform)n).anchorMin = rs.anchorMin; ((RectTransform)n).anchorMax = rs.anchorMax; }
                }
                else
                {
                    // MemberwiseClone copies every field, private and non-serialized ones
                    // included, and shares any list or array with the original, whereas Unity
                    // copies serialized data.
                    n = (Component)CloneMethod.Invoke(c, null);
                    n.go = g; n.awoken = n.started = false; n.destroyed = false;
                    g.components.Add(n);
                }
                map[c] = n;
            }
            if (parent != null) { g.transform.parentT = parent; parent.children.Add(g.transform); }
            foreach (Transform child in src.transform.children) CopyTree(child.gameObject, g.transform, map);
            return g;
        }

        static readonly MethodInfo CloneMethod = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);

        static void Remap(Component c, Dictionary<Object, Object> map)
        {
            if (c is Transform) return;
            for (Type t = c.GetType(); t != null && t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.Name == "go") continue;
                    // Only fields holding an Object directly are pointed at the copy; references
                    // inside arrays or lists keep the original's objects, which Unity would remap.
                    if (f.GetValue(c) is Object o && map.TryGetValue(o, out Object n)) f.SetValue(c, n);
                }
        }

        /// <summary>
        /// Frame sends no FixedUpdate or LateUpdate, both of which Unity calls.
        /// </summary>
        internal static void Frame()
        {
            frameCount++;
            Time.Advance();
            List<Component> comps = SceneComponents().ToList();
            StartNew(comps);
            foreach (Component c in comps)
                if (c.started && c.IsEnabled && !c.destroyed && c.gameObject.activeInHierarchy) Call(c, "Update");
            foreach (Coroutine co in coroutines.ToList())
                if (!co.done && co.owner != null) co.Step();
            coroutines.RemoveAll(co => co.done || co.owner == null);
            foreach (Timer t in invokes.ToList())
            {
                if (!invokes.Contains(t) || Time.time < t.due) continue;
                if (t.rate > 0) t.due += t.rate; else invokes.Remove(t);
                if (t.owner != null) Call(t.owner, t.method);
            }
            // OnGUI is called once per frame here; Unity calls it several times per frame, once
            // for each GUI event such as layout and repaint.
            foreach (Component c in SceneComponents())
                if (c.started && c.IsEnabled && c.gameObject.activeInHierarchy) Call(c, "OnGUI");
            foreach (Component c in SceneComponents()) if (c.IsEnabled) c.EngineTick();
            foreach (KeyValuePair<Object, float> d in pendingDestroys.ToList())
                if (Time.time >= d.Value) { pendingDestroys.Remove(d); DestroyNow(d.Key); }
            Input.EndFrame();
            SceneManagement.SceneManager.LoadPending();
        }

        internal static void StartNew(List<Component> comps)
        {
            foreach (Component c in comps)
                if (!c.started && c.awoken && c.IsEnabled && !c.destroyed && c.gameObject.activeInHierarchy) { c.started = true; Call(c, "Start"); }
        }

        internal static void Reset()
        {
            foreach (GameObject g in objects.ToList()) { g.destroyed = true; foreach (Component c in g.components) c.destroyed = true; }
            objects.Clear(); builtObjects.Clear(); coroutines.Clear(); invokes.Clear(); pendingDestroys.Clear();
            building = false; frameCount = 0;
        }
    }
}
