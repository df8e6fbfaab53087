// Stand-in for the Unity engine: UnityEngine.Object, Component and Behaviour.
// Plain code that lets the game's code run on Mono; not a rebuilt engine.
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
        public override bool Equals(object other) { return other is Object o ? this == o : other == null && destroyed; }
        public override int GetHashCode() { return id; }
        public override string ToString() { return name + " (" + GetType().FullName + ")"; }

        public static T Instantiate<T>(T original) where T : Object { return (T)Cloner.Instantiate(original, null, false, null, null); }
        public static T Instantiate<T>(T original, Transform parent) where T : Object { return Instantiate(original, parent, false); }
        public static T Instantiate<T>(T original, Transform parent, bool instantiateInWorldSpace) where T : Object
        { return (T)Cloner.Instantiate(original, parent, instantiateInWorldSpace, null, null); }

        public static void Destroy(Object obj) { Destroy(obj, 0f); }
        public static void Destroy(Object obj, float t) { if (!Dead(obj)) EngineLoop.destroyQueue.Add(new KeyValuePair<Object, float>(obj, Time.time + t)); }
        public static void DestroyImmediate(Object obj) { EngineLoop.DestroyNow(obj); }
        /// <summary>
        /// The flag goes on the root of the object's hierarchy, so a call on a child keeps that
        /// child's whole tree. Unity instead acts only on root objects or components on them, and
        /// warns for any other.
        /// </summary>
        public static void DontDestroyOnLoad(Object obj)
        {
            var go = obj as GameObject ?? (obj as Component)?.gameObject;
            if (!Dead(go)) go.transform.root.gameObject.keepOnLoad = true;
        }
    }

    public class Component : Object
    {
        internal GameObject go;
        public GameObject gameObject { get { return go; } }
        public Transform transform { get { return go.transform; } }
        public override string name { get { return go.name; } set { go.name = value; } }
        public bool CompareTag(string t) { return go.CompareTag(t); }

        public T GetComponent<T>() { return go.GetComponent<T>(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return go.GetComponentsInChildren<T>(includeInactive); }
        public T GetComponentInParent<T>() { return go.GetComponentInParent<T>(); }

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
