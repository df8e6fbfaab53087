// Stand-in for the Unity engine: Object.Instantiate. Clones a hierarchy; the serialized fields of its components
// are copied (arrays, lists and serializable classes deeply), references into the cloned hierarchy remapped.
// Plain code that lets the game's code run on Mono; not a rebuilt engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Cloner
    {
        static readonly object Skip = new object();
        static readonly MethodInfo memberwise = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);

        internal static Object Instantiate(Object original, Transform parent, bool worldSpace, Vector3? position, Quaternion? rotation)
        {
            if (Object.Dead(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            var source = original as GameObject ?? (original as Component)?.gameObject;
            if (source == null)
            {
                // Objects that are neither a GameObject nor a component get a shallow copy, field
                // by field, so any list they hold is shared with the original. Unity builds such a
                // copy through its serializer, which gives the copy collections of its own.
                var copy = (Object)memberwise.Invoke(original, null);
                copy.name = original.name + "(Clone)";
                return copy;
            }
            var map = new Dictionary<Object, Object>();
            var root = CopyTree(source, map);
            foreach (var pair in map)
                if (pair.Key is Component && !(pair.Key is Transform)) CopyFields(pair.Key, pair.Value, map, 0);
            root.name = source.name + "(Clone)";
            var t = root.transform;
            if (!Object.Dead(parent))
            {
                t.parentT = parent;
                parent.children.Add(t);
                if (worldSpace) { t.position = source.transform.position; t.rotation = source.transform.rotation; }
            }
            if (position.HasValue) { t.position = position.Value; t.rotation = rotation.Value; }
            if (Object.Dead(parent) || !parent.gameObject.isAsset)
            {
                foreach (var d in t.SelfAndDescendants())
                {
                    var go = d.gameObject;
                    go.isAsset = false;
                    EngineLoop.objects.Add(go);
                    foreach (var c in go.components) if (c is MonoBehaviour mb) EngineLoop.behaviours.Add(mb);
                }
                root.SyncTree();
            }
            return map[original];
        }

        static GameObject CopyTree(GameObject src, Dictionary<Object, Object> map)
        {
            var g = new GameObject(src.name, true) { tag = src.tag, layer = src.layer };
            g.SetActive(src.activeSelf);
            map[src] = g;
            map[src.transform] = g.transform;
            g.transform.lp = src.transform.lp;
            g.transform.lr = src.transform.lr;
            g.transform.ls = src.transform.ls;
            foreach (var c in src.components)
            {
                if (c is Transform || Object.Dead(c)) continue;
                var copy = (Component)Activator.CreateInstance(c.GetType(), true);
                g.Attach(copy);
                map[c] = copy;
                if (c is Behaviour b) ((Behaviour)copy).isEnabled = b.isEnabled;
            }
            foreach (var child in src.transform.children)
            {
                var cg = CopyTree(child.gameObject, map);
                cg.transform.parentT = g.transform;
                g.transform.children.Add(cg.transform);
            }
            return g;
        }

        // Unity serializes public and [SerializeField] fields; the stand-ins' own components keep all their state.
        internal static bool Serialized(FieldInfo f, bool allFields)
        {
            if (f.IsStatic || f.IsInitOnly || f.IsLiteral || f.IsDefined(typeof(NonSerializedAttribute), false)) return false;
            return allFields || f.IsPublic || f.IsDefined(typeof(SerializeField), false);
        }

        static bool IsStandIn(Type t) { return t.Assembly == typeof(Object).Assembly; }

        static void CopyFields(object src, object dst, Dictionary<Object, Object> map, int depth)
        {
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (var t = src.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(object); t = t.BaseType)
                foreach (var f in t.GetFields(flags))
                {
                    if (!Serialized(f, IsStandIn(t))) continue;
                    var v = CopyValue(f.GetValue(src), map, depth);
                    if (v != Skip) f.SetValue(dst, v);
                }
        }

        internal static bool PlainSerializable(Type t)
        {
            return t.IsClass && t.IsSerializable && !typeof(Delegate).IsAssignableFrom(t) && !typeof(Object).IsAssignableFrom(t)
                && !(t.Namespace ?? "").StartsWith("System") && t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null;
        }

        static object CopyValue(object v, Dictionary<Object, Object> map, int depth)
        {
            // A null stays null here. Unity's serializer cannot store a null instance of a plain
            // serializable class, so in Unity a field holding one comes out in the clone as a new
            // default instance.
            if (v == null) return null;
            var t = v.GetType();
            if (v is Object o) { Object m; return map.TryGetValue(o, out m) ? m : o; }
            if (t.IsValueType || v is string) return v;
            if (v is Array a)
            {
                var copy = Array.CreateInstance(t.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) { var e = CopyValue(a.GetValue(i), map, depth); if (e != Skip) copy.SetValue(e, i); }
                return copy;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                var copy = (IList)Activator.CreateInstance(t);
                foreach (var e in (IList)v) { var c = CopyValue(e, map, depth); copy.Add(c == Skip ? null : c); }
                return copy;
            }
            // Nested plain serializable classes are copied to seven levels here. A deeper value
            // gives Skip, so it stays at the copy's constructed value, or null in a list. Unity's
            // serializer allows ten levels.
            if (depth < 7 && PlainSerializable(t))
            {
                // The copy takes the value's runtime type. Without SerializeReference, Unity's
                // serializer rebuilds the value as the field's declared type, so a derived class
                // is lost.
                var copy = Activator.CreateInstance(t, true);
                CopyFields(v, copy, map, depth + 1);
                return copy;
            }
            return Skip;
        }
    }
}
