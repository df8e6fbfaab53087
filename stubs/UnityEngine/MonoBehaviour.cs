// Stand-in for the Unity engine: MonoBehaviour (life cycle by reflection, coroutines, Invoke).
// Plain code that lets the game's code run on Mono; not a rebuilt engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started, enableSent;

        static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

        // The method of that name declared on the type or its bases (any visibility) taking 0 or 1 argument.
        internal static MethodInfo FindMethod(Type type, string name, object arg = null)
        {
            string key = type.FullName + ":" + name;
            MethodInfo found;
            lock (methods)
                if (methods.TryGetValue(key, out found)) return found;
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (var t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                found = t.GetMethods(flags).Where(m => m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethodDefinition)
                    .OrderBy(m => m.GetParameters().Length).FirstOrDefault();
            lock (methods) methods[key] = found;
            return found;
        }

        // Runs a message method; exceptions are logged as Unity does, and an IEnumerator result runs as a coroutine.
        internal void Call(MethodInfo m, object[] args)
        {
            try
            {
                var r = m.Invoke(this, args);
                if (r is IEnumerator e) StartCoroutine(e);
            }
            catch (TargetInvocationException ex) { EngineLoop.Fail(ex.InnerException ?? ex); }
            catch (ArgumentException ex) { EngineLoop.Fail(ex); } // a message argument of the wrong type
        }
        internal void Call(string message)
        {
            var m = FindMethod(GetType(), message);
            if (m != null && m.GetParameters().Length == 0) Call(m, null);
        }

        internal override void Sync()
        {
            if (destroyed || go == null || go.isAsset) return;
            if (!go.activeInHierarchy)
            {
                if (enableSent) { enableSent = false; Call("OnDisable"); }
                EngineLoop.coroutines.RemoveAll(c => c.owner == this && (c.done = true));
                return;
            }
            if (!awoken)
            {
                awoken = true;
                Call("Awake");
                if (destroyed || !go.activeInHierarchy) return;
            }
            if (isEnabled != enableSent)
            {
                enableSent = isEnabled;
                Call(isEnabled ? "OnEnable" : "OnDisable");
            }
        }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (routine == null) throw new NullReferenceException("routine is null");
            if (Dead(this) || !go.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + (go == null ? "" : go.name) + "' is inactive!");
                return null;
            }
            var c = new Coroutine { owner = this, routine = routine };
            EngineLoop.coroutines.Add(c);
            EngineLoop.Step(c);
            return c;
        }
        public Coroutine StartCoroutine(string methodName, object value = null)
        {
            var m = FindMethod(GetType(), methodName, value);
            if (m == null) { Debug.LogError("Coroutine '" + methodName + "' couldn't be started!"); return null; }
            var r = m.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { value }) as IEnumerator;
            if (r == null) return null;
            var c = StartCoroutine(r);
            if (c != null) c.methodName = methodName;
            return c;
        }
        public void StopCoroutine(string methodName) { Stop(c => c.methodName == methodName); }
        public void StopAllCoroutines() { Stop(c => true); }
        void Stop(Func<Coroutine, bool> which)
        {
            foreach (var c in EngineLoop.coroutines.ToArray())
                if (c.owner == this && which(c)) { c.done = true; EngineLoop.coroutines.Remove(c); }
        }

        public void Invoke(string methodName, float time) { InvokeRepeating(methodName, time, 0f); }
        /// <summary>
        /// A repeatRate of 0 gives a single call here, which Invoke relies on; Unity's
        /// InvokeRepeating rejects a repeat rate that is not above zero with an exception.
        /// </summary>
        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            EngineLoop.invokes.Add(new EngineLoop.Invocation { owner = this, method = methodName, at = Time.time + time, rate = repeatRate });
        }
    }
}
