// Stand-in for the Unity engine: Resources. Prefabs are built from the text "prefab views" in the Resources
// folder, once per path, as dormant assets; text assets are read from files; art is a blank placeholder named
// after its path. Plain code that lets the game's code run on Mono; not a rebuilt engine.
// A view's lines ('#' starts a comment): `component <Class>...` (on the root), `child <path> <Class>...`,
// `inactive <path>` (a child that starts hidden), `set [<path>:]<Class>.<member>[.<member>] = <value>`
// (a value, `null`, `[n]` or `[a, b]` for arrays and lists, `@<prefab path>`, `child:<path>`, `<Class>.<method>`).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Resources
    {
        internal static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();
        internal static bool building;
        static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();
        const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        static string Root
        {
            get
            {
                var p = Environment.GetEnvironmentVariable("UNITY_RESOURCES_PATH");
                return string.IsNullOrEmpty(p) ? Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Resources") : p;
            }
        }

        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }
        public static Object Load(string path) { return Load(path, typeof(Object)); }
        public static Object Load(string path, Type type)
        {
            if (string.IsNullOrEmpty(path)) return null;
            bool prefab = type == typeof(Object) || type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type);
            if (prefab)
            {
                var go = Cached(path + ".prefab", f => Build(path, f)) as GameObject;
                if (go != null) return typeof(Component).IsAssignableFrom(type) ? go.GetComponent(type) : go;
            }
            // Only these four extensions are tried, in this order. Unity also loads text assets
            // with other extensions, such as .csv, .html or .yaml.
            if (type == typeof(Object) || type == typeof(TextAsset))
                foreach (var ext in new[] { ".xml", ".txt", ".json", ".bytes" })
                {
                    var text = Cached(path + ext, f => new TextAsset(File.ReadAllBytes(f)) { name = Path.GetFileName(path) });
                    if (text != null) return text;
                }
            if (prefab || type == typeof(TextAsset) || type.IsAbstract) return null;
            // Every other asset type, such as textures, sprites or audio clips, never touches the
            // disk. A blank instance is made through its constructor, named after the last path
            // segment, cached per type and lower-cased path, and returned even where no such file
            // exists. Unity's Load gives null for a path with no asset.
            Object art;
            string key = type.FullName + ":" + path.ToLowerInvariant();
            if (!cache.TryGetValue(key, out art))
            {
                cache[key] = art = (Object)Activator.CreateInstance(type, true);
                art.name = Path.GetFileName(path);
            }
            return art;
        }

        /// <summary>
        /// Nothing is released from the cache here, so every prefab, text asset and placeholder
        /// already loaded stays held. Unity frees the assets that nothing references.
        /// </summary>
        public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation(); }

        static Object Cached(string file, Func<string, Object> make)
        {
            Object o;
            file = file.ToLowerInvariant();
            if (cache.TryGetValue(file, out o)) return o;
            string full = Locate(file);
            cache[file] = o = full == null ? null : make(full);
            return o;
        }

        // The file at that path under the Resources folder, matching names without regard to case as Unity does.
        static string Locate(string rel)
        {
            string dir = Root;
            var parts = rel.Replace('\\', '/').Split('/');
            for (int i = 0; i < parts.Length; i++)
            {
                string exact = Path.Combine(dir, parts[i]);
                bool last = i == parts.Length - 1;
                if (last ? File.Exists(exact) : Directory.Exists(exact)) { dir = exact; continue; }
                if (!Directory.Exists(dir)) return null;
                var found = (last ? Directory.GetFiles(dir) : Directory.GetDirectories(dir))
                    .FirstOrDefault(e => string.Equals(Path.GetFileName(e), parts[i], StringComparison.OrdinalIgnoreCase));
                if (found == null) return null;
                dir = found;
            }
            return dir;
        }

        internal static Type FindType(string name)
        {
            Type t;
            if (types.TryGetValue(name, out t)) return t;
            foreach (var asm in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type[] all;
                try { all = asm.GetTypes(); } catch (ReflectionTypeLoadException e) { all = e.Types.Where(x => x != null).ToArray(); }
                t = all.FirstOrDefault(x => (x.Name == name || x.FullName == name) && typeof(Component).IsAssignableFrom(x));
                if (t != null) break;
            }
            return types[name] = t;
        }

        // Builds the dormant prefab described by a view file.
        static GameObject Build(string path, string file)
        {
            building = true;
            try
            {
                var root = new GameObject(Path.GetFileName(path), true);
                var lines = File.ReadAllLines(file);
                for (int n = 0; n < lines.Length; n++)
                {
                    string line = lines[n].Trim();
                    if (line.Length == 0 || line.StartsWith("#")) continue;
                    try { Statement(root, line); }
                    catch (Exception e) { EngineLoop.Fail(new FormatException(file + ":" + (n + 1) + ": " + e.Message, e)); }
                }
                AutoFill(root);
                return root;
            }
            finally { building = false; keptEmpty.Clear(); }
        }

        static void Statement(GameObject root, string line)
        {
            var words = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
            switch (words[0])
            {
                case "component":
                    foreach (var w in words.Skip(1)) Add(root, w);
                    break;
                case "child":
                    var child = Child(root, words[1]);
                    foreach (var w in words.Skip(2)) Add(child, w);
                    break;
                case "inactive":
                    Child(root, words[1]).SetActive(false);
                    break;
                case "set":
                    int eq = line.IndexOf('=');
                    string target = line.Substring(3, eq - 3).Trim(), value = line.Substring(eq + 1).Trim();
                    var obj = root;
                    int colon = target.IndexOf(':');
                    if (colon >= 0) { obj = Child(root, target.Substring(0, colon)); target = target.Substring(colon + 1); }
                    var names = target.Split('.');
                    object holder = Add(obj, names[0]);
                    for (int i = 1; i < names.Length - 1; i++) holder = Member(holder.GetType(), names[i]).Get(holder);
                    var m = Member(holder.GetType(), names[names.Length - 1]);
                    // "null": a reference the prefab leaves empty (set at run time), so auto-fill passes it by
                    if (value == "null") { keptEmpty.Add(new KeyValuePair<object, string>(holder, names[names.Length - 1])); m.Set(holder, null); break; }
                    m.Set(holder, Convert(value, m.Type, (Component)Add(obj, names[0]), root, names[names.Length - 1]));
                    break;
                default: throw new FormatException("unknown statement " + words[0]);
            }
        }

        static Component Add(GameObject go, string typeName)
        {
            var t = FindType(typeName) ?? throw new FormatException("no component class " + typeName);
            return go.GetComponent(t) ?? go.AddComponent(t);
        }

        // The object at that path below the root (created along the way).
        static GameObject Child(GameObject root, string path)
        {
            var t = root.transform;
            foreach (var part in path.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries))
            {
                var next = t.Find(part);
                if (next == null) { next = new GameObject(part, true).transform; next.SetParent(t, false); }
                t = next;
            }
            return t.gameObject;
        }

        class Accessor { public Type Type; public Func<object, object> Get; public Action<object, object> Set; }
        static Accessor Member(Type type, string name)
        {
            for (var t = type; t != null; t = t.BaseType)
            {
                var f = t.GetField(name, Members | BindingFlags.DeclaredOnly);
                if (f != null) return new Accessor { Type = f.FieldType, Get = f.GetValue, Set = f.SetValue };
                var p = t.GetProperty(name, Members | BindingFlags.DeclaredOnly);
                if (p != null) return new Accessor { Type = p.PropertyType, Get = o => p.GetValue(o, null), Set = (o, v) => p.SetValue(o, v, null) };
            }
            throw new FormatException("no member " + name + " on " + type.Name);
        }

        static object Convert(string v, Type t, Component owner, GameObject root, string field)
        {
            if (v.StartsWith("@"))
                return Reference(Load<GameObject>(v.Substring(1)) ?? throw new FormatException("no prefab view " + v.Substring(1)), t);
            if (v.StartsWith("child:")) return Reference(Child(root, v.Substring(6)), t);
            Type e = t.IsArray ? t.GetElementType() : t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) ? t.GetGenericArguments()[0] : null;
            if (e != null && v.StartsWith("[") && v.EndsWith("]"))
            {
                string inner = v.Substring(1, v.Length - 2).Trim();
                int count;
                var items = new List<object>();
                if (int.TryParse(inner, out count))
                    for (int i = 0; i < count; i++) items.Add(NewElement(e, owner.gameObject, field + "_" + i));
                else
                    foreach (var part in inner.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries)) items.Add(Convert(part.Trim(), e, owner, root, field + "_" + items.Count));
                if (t.IsArray) { var a = Array.CreateInstance(e, items.Count); for (int i = 0; i < items.Count; i++) a.SetValue(items[i], i); return a; }
                var list = (IList)Activator.CreateInstance(t);
                foreach (var x in items) list.Add(x);
                return list;
            }
            if (t == typeof(string) || t == typeof(object)) return v;
            // <Class>.<method>: a method of the root's component, for a type built from one (an NGUI EventDelegate)
            var call = t.GetConstructor(new[] { typeof(MonoBehaviour), typeof(string) });
            if (call != null && v.Contains("."))
                return call.Invoke(new object[] { Add(root, v.Substring(0, v.LastIndexOf('.'))), v.Substring(v.LastIndexOf('.') + 1) });
            if (t.IsEnum) return Enum.Parse(t, v, true);
            if (t == typeof(Vector2) || t == typeof(Vector3) || t == typeof(Vector4) || t == typeof(Color) || t == typeof(Rect) || t == typeof(Quaternion))
            {
                var f = v.Trim('(', ')').Split(',').Select(s => float.Parse(s, CultureInfo.InvariantCulture)).Concat(new float[4]).ToArray();
                if (t == typeof(Vector2)) return new Vector2(f[0], f[1]);
                if (t == typeof(Vector3)) return new Vector3(f[0], f[1], f[2]);
                if (t == typeof(Vector4)) return new Vector4(f[0], f[1], f[2], f[3]);
                if (t == typeof(Quaternion)) return Quaternion.Euler(f[0], f[1], f[2]);
                if (t == typeof(Rect)) return new Rect(f[0], f[1], f[2], f[3]);
                return new Color(f[0], f[1], f[2], v.Count(c => c == ',') >= 3 ? f[3] : 1f);
            }
            if (typeof(Object).IsAssignableFrom(t) && !typeof(Component).IsAssignableFrom(t) && t != typeof(GameObject))
                return Load(v, t);
            return System.Convert.ChangeType(v, Nullable.GetUnderlyingType(t) ?? t, CultureInfo.InvariantCulture);
        }

        static object Reference(GameObject go, Type t)
        {
            if (t == typeof(GameObject)) return go;
            if (typeof(Component).IsAssignableFrom(t)) return go.GetComponent(t) ?? (t.IsAbstract ? null : go.AddComponent(t));
            throw new FormatException("a " + t.Name + " cannot hold an object");
        }

        static object NewElement(Type e, GameObject under, string name)
        {
            if (e == typeof(GameObject) || typeof(Component).IsAssignableFrom(e)) return Reference(Child(under, name), e);
            return e.IsValueType ? Activator.CreateInstance(e) : e == typeof(string) ? "" : Activator.CreateInstance(e, true);
        }

        static bool Fillable(Type t)
        {
            return t == typeof(GameObject) || t == typeof(Transform)
                || (typeof(Component).IsAssignableFrom(t) && !t.IsAbstract && !t.ContainsGenericParameters
                    && t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour));
        }

        // What a prefab's own data would hold: serialized arrays, lists and strings are never null, and every
        // still-empty serialized reference gets a child object named after the field (reused when the view made
        // one), with that component; repeated for the components so added, to depth 3.
        static readonly HashSet<KeyValuePair<object, string>> keptEmpty = new HashSet<KeyValuePair<object, string>>();

        static void AutoFill(GameObject root)
        {
            var queue = root.transform.SelfAndDescendants().SelectMany(t => t.gameObject.components)
                .Where(c => !(c is Transform)).Select(c => new KeyValuePair<Component, int>(c, 0)).ToList();
            for (int i = 0; i < queue.Count; i++)
            {
                var c = queue[i].Key;
                int depth = queue[i].Value;
                for (var t = c.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
                    foreach (var f in t.GetFields(Members | BindingFlags.DeclaredOnly))
                    {
                        if (!Cloner.Serialized(f, false) || f.IsDefined(typeof(HideInInspector), false)
                            || keptEmpty.Contains(new KeyValuePair<object, string>(c, f.Name))) continue;
                        var ft = f.FieldType;
                        var v = f.GetValue(c);
                        if (v != null && !(v is Object)) continue;
                        if (ft == typeof(string)) f.SetValue(c, "");
                        else if (ft.IsArray) f.SetValue(c, Array.CreateInstance(ft.GetElementType(), 0));
                        else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(c, Activator.CreateInstance(ft));
                        else if (Cloner.PlainSerializable(ft)) f.SetValue(c, Activator.CreateInstance(ft, true));
                        else if (depth < 3 && Fillable(ft) && Object.Dead((Object)v))
                        {
                            // This goes beyond Unity, whose prefabs leave an unassigned serialized
                            // reference null. Here the field gets a child object carrying its
                            // component instead, so game code that reads it finds an object rather
                            // than null.
                            var child = c.transform.Find(f.Name)?.gameObject;
                            bool made = child == null;
                            if (made) { child = new GameObject(f.Name, true); child.transform.SetParent(c.transform, false); }
                            int before = child.components.Count;
                            f.SetValue(c, ft == typeof(Transform) ? child.transform : Reference(child, ft));
                            foreach (var added in child.components.Skip(made ? 1 : before)) queue.Add(new KeyValuePair<Component, int>(added, depth + 1));
                        }
                    }
            }
        }
    }
}
