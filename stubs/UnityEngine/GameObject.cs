// Stand-in for the Unity engine: GameObject (components, activation, Find, messages).
// Plain code that lets the game's code run on Mono; not a rebuilt engine.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool isAsset;      // part of a loaded prefab (dormant: no life cycle, not in the scene)
        internal bool keepOnLoad;   // DontDestroyOnLoad
        bool active = true;
        Transform tr;

        /// <summary>
        /// Any string is kept as the tag and CompareTag only compares strings, so a tag that is not
        /// defined passes silently here, while Unity reports it as an error.
        /// </summary>
        public string tag = "Untagged";
        public int layer;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, Resources.building) { }
        public GameObject(string name, params Type[] types) : this(name)
        {
            foreach (var t in types) AddComponent(t);
        }
        internal GameObject(string name, bool asset)
        {
            this.name = name;
            isAsset = asset;
            tr = new Transform();
            tr.go = this;
            components.Add(tr);
            if (!asset) EngineLoop.objects.Add(this);
        }

        public Transform transform { get { return tr; } }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy
        {
            get { return !isAsset && !destroyed && active && (tr.parentT == null || tr.parentT.gameObject.activeInHierarchy); }
        }
        public bool CompareTag(string t) { return tag == t; }

        public void SetActive(bool value)
        {
            if (active == value) return;
            active = value;
            SyncTree();
        }

        // Delivers Awake/OnEnable/OnDisable to every behaviour of this object and its children as activation changed.
        internal void SyncTree()
        {
            if (isAsset || destroyed) return;
            foreach (var c in components.ToArray()) c.Sync();
            foreach (var child in tr.children.ToArray()) child.gameObject.SyncTree();
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type type)
        {
            if (type == typeof(Transform)) return tr;
            var c = (Component)Activator.CreateInstance(type, true);
            Attach(c);
            c.Sync();
            return c;
        }
        internal void Attach(Component c)
        {
            c.go = this;
            components.Add(c);
            if (!isAsset && c is MonoBehaviour mb) EngineLoop.behaviours.Add(mb);
        }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
        public Component GetComponent(Type type)
        {
            foreach (var c in components) if (!Dead(c) && type.IsInstanceOfType(c)) return c;
            return null;
        }
        public T[] GetComponents<T>() { return Collect(typeof(T), false, false).Cast<T>().ToArray(); }
        public T GetComponentInChildren<T>(bool includeInactive = false) { return (T)(object)GetComponentInChildren(typeof(T), includeInactive); }
        public Component GetComponentInChildren(Type type, bool includeInactive = false) { return Collect(type, true, includeInactive).FirstOrDefault(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return Collect(typeof(T), true, includeInactive).Cast<T>().ToArray(); }
        public T GetComponentInParent<T>() { return (T)(object)GetComponentInParent(typeof(T)); }
        public Component GetComponentInParent(Type type)
        {
            for (var t = tr; t != null; t = t.parentT)
                if (t.gameObject.activeInHierarchy || isAsset) { var c = t.gameObject.GetComponent(type); if (c != null) return c; }
            return null;
        }

        List<Component> Collect(Type type, bool children, bool includeInactive, List<Component> into = null)
        {
            into = into ?? new List<Component>();
            if (children && !includeInactive && !isAsset && !activeInHierarchy) return into;
            if (children && !includeInactive && isAsset && !active) return into;
            foreach (var c in components) if (!Dead(c) && type.IsInstanceOfType(c)) into.Add(c);
            if (children) foreach (var ch in tr.children) ch.gameObject.Collect(type, true, includeInactive, into);
            return into;
        }

        public static GameObject Find(string name)
        {
            if (name == null) return null;
            bool fromRoot = name.StartsWith("/");
            string[] parts = name.TrimStart('/').Split(new[] { '/' }, 2);
            foreach (var go in EngineLoop.objects.ToArray())
            {
                if (Dead(go) || go.name != parts[0] || (fromRoot && go.tr.parentT != null)) continue;
                var t = parts.Length > 1 ? go.tr.Find(parts[1]) : go.tr;
                if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
            }
            return null;
        }

        public void SendMessage(string method, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            if (!Deliver(method, value) && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + method + " has no receiver on " + name);
        }
        public void SendMessage(string method, SendMessageOptions options) { SendMessage(method, null, options); }
        public void BroadcastMessage(string method, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            bool got = false;
            foreach (var t in tr.SelfAndDescendants()) got |= t.gameObject.Deliver(method, value);
            if (!got && options == SendMessageOptions.RequireReceiver) Debug.LogError("BroadcastMessage " + method + " has no receiver on " + name);
        }
        public void BroadcastMessage(string method, SendMessageOptions options) { BroadcastMessage(method, null, options); }
        public void SendMessageUpwards(string method, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            bool got = false;
            for (var t = tr; t != null; t = t.parentT) got |= t.gameObject.Deliver(method, value);
            if (!got && options == SendMessageOptions.RequireReceiver) Debug.LogError("SendMessageUpwards " + method + " has no receiver on " + name);
        }

        // Calls the method of that name (0 or 1 argument, any visibility) on every MonoBehaviour of this active object.
        bool Deliver(string method, object value)
        {
            if (!activeInHierarchy) return false;
            bool got = false;
            foreach (var c in components.ToArray())
            {
                var mb = c as MonoBehaviour;
                if (Dead(mb)) continue;
                var m = MonoBehaviour.FindMethod(mb.GetType(), method, value);
                if (m == null) continue;
                got = true;
                var ps = m.GetParameters();
                object arg = value;
                if (ps.Length == 1 && arg == null && ps[0].ParameterType.IsValueType) arg = Activator.CreateInstance(ps[0].ParameterType);
                mb.Call(m, ps.Length == 0 ? null : new[] { arg });
            }
            return got;
        }
    }
}
