// Stand-in for the Unity engine: UnityEngine.Object, Component and Behaviour.
// Plain code that lets the game's code run on Mono; not a rebuilt engine.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        static int nextId;
        readonly int id = ++nextId;
        internal bool destroyed;
        string objName = "";

        public virtual string name { get { return objName; } set { objName = value; } }

        internal static bool Dead(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
        public static bool operator ==(Object a, Object b)
        {
            bool x = Dead(a), y = Dead(b);
            return x || y ? x && y : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return !Dead(o); }
        public override bool Equals(object other) { return other is Object o ? this == o : other == null && destroyed; }
        public override int GetHashCode() { return id; }
        public override string ToString() { return name + " (" + GetType().FullName + ")"; }

        public static T Instantiate<T>(T original) where T : Object { return (T)Cloner.Instantiate(original, null, false, null, null); }
        public static T Instantiate<T>(T original, Transform parent) where T : Object { return Instantiate(original, parent, false); }
        public static T Instantiate<T>(T original, Transform parent, bool instantiateInWorldSpace) where T : Object
        { return (T)Cloner.Instantiate(original, parent, instantiateInWorldSpace, null, null); }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        { return (T)Cloner.Instantiate(original, null, false, position, rotation); }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object
        { return (T)Cloner.Instantiate(original, parent, false, position, rotation); }

        public static void Destroy(Object obj) { Destroy(obj, 0f); }
        public static void Destroy(Object obj, float t) { if (!Dead(obj)) EngineLoop.destroyQueue.Add(new KeyValuePair<Object, float>(obj, Time.time + t)); }
        public static void DestroyImmediate(Object obj) { EngineLoop.DestroyNow(obj); }
        public static void DestroyImmediate(Object obj, bool allowDestroyingAssets) { EngineLoop.DestroyNow(obj); }
        public static void DontDestroyOnLoad(Object obj)
        {
            var go = obj as GameObject ?? (obj as Component)?.gameObject;
            if (!Dead(go)) go.transform.root.gameObject.keepOnLoad = true;
        }

        public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
        public static Object FindObjectOfType(Type type) { var all = FindObjectsOfType(type); return all.Length > 0 ? all[0] : null; }
        public static T[] FindObjectsOfType<T>() where T : Object { return Array.ConvertAll(FindObjectsOfType(typeof(T)), o => (T)o); }
        public static Object[] FindObjectsOfType(Type type)
        {
            var found = new List<Object>();
            foreach (var go in EngineLoop.objects.ToArray())
            {
                if (Dead(go) || !go.activeInHierarchy) continue;
                if (type.IsInstanceOfType(go)) found.Add(go);
                foreach (var c in go.components)
                    if (!Dead(c) && type.IsInstanceOfType(c)) found.Add(c);
            }
            return found.ToArray();
        }
    }

    public class Component : Object
    {
        internal GameObject go;
        public GameObject gameObject { get { return go; } }
        public Transform transform { get { return go.transform; } }
        public override string name { get { return go.name; } set { go.name = value; } }
        public string tag { get { return go.tag; } set { go.tag = value; } }
        public bool CompareTag(string t) { return go.CompareTag(t); }

        public T GetComponent<T>() { return go.GetComponent<T>(); }
        public Component GetComponent(Type type) { return go.GetComponent(type); }
        public Component GetComponent(string type) { return go.GetComponent(type); }
        public T[] GetComponents<T>() { return go.GetComponents<T>(); }
        public T GetComponentInChildren<T>(bool includeInactive = false) { return go.GetComponentInChildren<T>(includeInactive); }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return go.GetComponentsInChildren<T>(includeInactive); }
        public Component GetComponentInChildren(Type t, bool includeInactive = false) { return go.GetComponentInChildren(t, includeInactive); }
        public Component[] GetComponentsInChildren(Type t, bool includeInactive = false) { return go.GetComponentsInChildren(t, includeInactive); }
        public T GetComponentInParent<T>() { return go.GetComponentInParent<T>(); }
        public T[] GetComponentsInParent<T>(bool includeInactive = false) { return go.GetComponentsInParent<T>(includeInactive); }

        public void SendMessage(string method, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) { go.SendMessage(method, value, options); }
        public void SendMessage(string method, SendMessageOptions options) { go.SendMessage(method, null, options); }
        public void BroadcastMessage(string method, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) { go.BroadcastMessage(method, value, options); }
        public void BroadcastMessage(string method, SendMessageOptions options) { go.BroadcastMessage(method, null, options); }
        public void SendMessageUpwards(string method, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) { go.SendMessageUpwards(method, value, options); }

        // Called when the owning object's activation may have changed (life cycle of MonoBehaviours).
        internal virtual void Sync() { }
    }

    public class Behaviour : Component
    {
        internal bool isEnabled = true;
        public bool enabled
        {
            get { return isEnabled; }
            set { if (isEnabled == value) return; isEnabled = value; Sync(); }
        }
        public bool isActiveAndEnabled { get { return isEnabled && !Dead(go) && go.activeInHierarchy; } }
    }

    public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }
}
