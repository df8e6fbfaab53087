// Stand-in for the Unity engine: the frame loop (not a Unity member) that drives the life cycle,
// coroutines, Invoke, input and end-of-frame destruction for the example and the tests.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class EngineLoop
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        internal static readonly List<KeyValuePair<Object, float>> destroyQueue = new List<KeyValuePair<Object, float>>();
        internal class Invocation { public MonoBehaviour owner; public string method; public float at, rate; }

        /// <summary>
        /// Each frame is given this fixed step of game time (1/30 s by default), whereas Unity's
        /// frame time follows the real frame rate.
        /// </summary>
        public static float FrameTime = 1f / 30f;
        public static bool QuitRequested;
        // Exceptions thrown by the game's messages and coroutines (logged as Unity does, kept for tests).
        public static readonly List<Exception> Exceptions = new List<Exception>();

        static RuntimePlatform? platform;
        static SystemLanguage? language;
        public static RuntimePlatform Platform
        {
            // The platform is Android unless a test sets one or the UNITY_PLATFORM environment
            // variable names one (parsed ignoring case); Unity reports the platform the player
            // really runs on.
            get { return platform ?? Setting("UNITY_PLATFORM", RuntimePlatform.Android); }
            set { platform = value; }
        }
        public static SystemLanguage SystemLanguage
        {
            // Likewise English unless set here or by UNITY_SYSTEM_LANGUAGE, where Unity reports
            // the device's language.
            get { return language ?? Setting("UNITY_SYSTEM_LANGUAGE", SystemLanguage.English); }
            set { language = value; }
        }
        static T Setting<T>(string name, T fallback) where T : struct
        {
            T v;
            return Enum.TryParse(Environment.GetEnvironmentVariable(name), true, out v) ? v : fallback;
        }

        // Destroys every object and clears time, input, coroutines, invokes, the prefab cache and PlayerPrefs state.
        public static void Reset()
        {
            foreach (var go in objects.ToArray()) if (go.transform.parentT == null) DestroyNow(go);
            objects.Clear(); behaviours.Clear(); coroutines.Clear(); invokes.Clear(); destroyQueue.Clear(); Exceptions.Clear();
            QuitRequested = false;
            platform = null; language = null;
            Time.Reset();
            Input.Reset();
            GUI.EndFrame();
            Resources.cache.Clear();
            PlayerPrefs.loadedFrom = null;
            Application.pendingLevel = null;
        }

        // Runs frames until that much game time passed (real frame time while the game is paused by timeScale 0).
        public static void Run(float seconds)
        {
            for (float passed = 0; passed < seconds - 1e-5f && !QuitRequested; )
            {
                Frame();
                passed += Time.timeScale > 0 ? Time.deltaTime : Time.unscaledDeltaTime;
            }
        }

        public static void Touch(Vector2 p) { Press(p, 1); Press(p, 2); }

        // A press at from, held while the point moves to `to` over the frames, then a release at to.
        public static void Drag(Vector2 from, Vector2 to, int frames)
        {
            Press(from, 1);
            for (int i = 1; i <= frames; i++) Press(Vector2.Lerp(from, to, (float)i / frames), 3);
            Press(to, 2);
        }
        static void Press(Vector2 p, int step) { Input.queue.Enqueue(new KeyValuePair<Vector2, int>(p, step)); }

        static IEnumerable<MonoBehaviour> Live(bool started)
        {
            foreach (var b in behaviours.ToArray())
                if (!Object.Dead(b) && b.isActiveAndEnabled && (!started || b.started)) yield return b;
        }
        static void Message(string name)
        {
            foreach (var b in Live(true)) if (b.isActiveAndEnabled) b.Call(name);
        }

        public static void Frame()
        {
            Time.Advance(FrameTime);
            Input.NextFrame();
            foreach (var b in Live(false))
                if (!b.started && b.awoken) { b.started = true; b.Call("Start"); }
            while (Time.fixedTime + Time.fixedDeltaTime <= Time.time)
            {
                Time.fixedTime += Time.fixedDeltaTime;
                Message("FixedUpdate");
                Resume(typeof(WaitForFixedUpdate));
            }
            Message("Update");
            foreach (var i in invokes.ToArray())
            {
                if (Time.time < i.at || !invokes.Contains(i)) continue;
                if (i.rate > 0) i.at += i.rate; else invokes.Remove(i);
                if (Object.Dead(i.owner)) { invokes.Remove(i); continue; }
                var m = MonoBehaviour.FindMethod(i.owner.GetType(), i.method);
                if (m == null) Debug.LogError("Trying to Invoke method: " + i.owner.GetType().Name + "." + i.method + " couldn't be called.");
                else i.owner.Call(m, m.GetParameters().Length == 0 ? null : new object[] { null });
            }
            Resume(null);
            Message("LateUpdate");
            GUI.Frame(() => Message("OnGUI"));
            Resume(typeof(WaitForEndOfFrame));
            Application.FinishLoadLevel();
            // Objects whose Destroy delay is over are destroyed only here, at the very end of the
            // frame after the end-of-frame coroutines; Unity destroys them after the Update loop
            // and before rendering.
            foreach (var d in destroyQueue.ToArray())
                if (d.Value <= Time.time) { destroyQueue.Remove(d); DestroyNow(d.Key); }
        }

        // Resumes the coroutines whose wait is over in this phase (null: the Update phase).
        static void Resume(Type phase)
        {
            foreach (var c in coroutines.ToArray())
            {
                if (c.done || Object.Dead(c.owner)) continue;
                object w = c.wait;
                bool ready;
                if (w is WaitForEndOfFrame || w is WaitForFixedUpdate) ready = w.GetType() == phase && (phase == typeof(WaitForEndOfFrame) || c.frame < Time.frameCount);
                else if (phase != null) ready = false;
                else if (w is Coroutine k) ready = k.done;
                else if (w is WaitForSeconds) ready = c.frame < Time.frameCount && Time.time >= c.until;
                else if (w is CustomYieldInstruction y) ready = c.frame < Time.frameCount && !y.keepWaiting;
                else ready = c.frame < Time.frameCount;
                if (ready) Step(c);
            }
        }

        // Runs a coroutine to its next yield and records what it waits for.
        internal static void Step(Coroutine c)
        {
            bool more;
            try { more = c.routine.MoveNext(); }
            catch (Exception e) { Fail(e); more = false; }
            if (!more || c.done)
            {
                c.done = true;
                coroutines.Remove(c);
                foreach (var w in coroutines.ToArray()) if (w.wait == c && !w.done) Step(w); // the waiting one goes on at once
                return;
            }
            object y = c.routine.Current;
            c.frame = Time.frameCount;
            if (y is WaitForSeconds s) c.until = Time.time + s.seconds;
            else if (y is IEnumerator e && !(y is CustomYieldInstruction))
                y = c.owner.StartCoroutine(e);
            c.wait = y;
        }

        internal static void Fail(Exception e) { Exceptions.Add(e); Debug.LogException(e); }

        // Destroys an object now: OnDisable then OnDestroy on its behaviours, children too.
        internal static void DestroyNow(Object obj)
        {
            if (Object.Dead(obj)) return;
            var go = obj as GameObject;
            var comp = obj as Component;
            if ((go ?? comp?.gameObject)?.isAsset == true) { Debug.LogError("Destroying assets is not permitted: " + obj.name); return; }
            if (comp is Transform) { Debug.LogError("Can't destroy Transform component of " + comp.name); return; }
            if (go == null)
            {
                if (comp != null) { Retire(comp); comp.go.components.Remove(comp); }
                obj.destroyed = true;
                return;
            }
            var all = go.transform.SelfAndDescendants().Select(t => t.gameObject).ToList();
            foreach (var g in all)
                foreach (var c in g.components.ToArray()) Retire(c);
            var t = go.transform;
            if (t.parentT != null) { t.parentT.children.Remove(t); t.parentT = null; }
            foreach (var g in all)
            {
                g.destroyed = true;
                foreach (var c in g.components) c.destroyed = true;
                objects.Remove(g);
            }
        }
        static void Retire(Component c)
        {
            var mb = c as MonoBehaviour;
            if (mb != null && !mb.destroyed)
            {
                if (mb.enableSent) { mb.enableSent = false; mb.Call("OnDisable"); }
                if (mb.awoken) mb.Call("OnDestroy");
                behaviours.Remove(mb);
                foreach (var co in coroutines.Where(k => k.owner == mb).ToArray()) { co.done = true; coroutines.Remove(co); }
                invokes.RemoveAll(i => i.owner == mb);
            }
            c.destroyed = true;
        }
    }
}
