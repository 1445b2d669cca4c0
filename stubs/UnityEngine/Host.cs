// Stand-in for the Unity engine's player loop: the host drives frames, the game clock, scenes and object lifetimes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal object waiting;
        internal bool stopped, done;
    }

    public static class Host
    {
        internal class InvokeEntry { public MonoBehaviour target; public string method; public float at, rate; }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();
        internal static readonly List<Coroutine> routines = new List<Coroutine>();
        internal static readonly List<Object> pendingDestroy = new List<Object>();
        internal static string activeScene = "";

        /// <summary>Builds a scene's objects by name when SceneManager.LoadScene is called.</summary>
        public static readonly Dictionary<string, Action> SceneBuilders = new Dictionary<string, Action>();
        public static readonly List<string> OpenedUrls = new List<string>();
        public static bool QuitCalled;

        public static void Reset()
        {
            foreach (var go in objects.ToArray()) DestroyNow(go);
            objects.Clear(); invokes.Clear(); routines.Clear(); pendingDestroy.Clear();
            Time.time = 0f; Time.deltaTime = 0f; Time.frameCount = 0;
            PlayerPrefs.values.Clear();
            Input.Clear(); Input.mouseButtons.Clear(); Input.axes.Clear(); Input.touches.Clear();
            OpenedUrls.Clear(); QuitCalled = false; activeScene = "";
            AudioListener.volume = 1f;
        }

        public static void SetActiveScene(string name) { activeScene = name; }

        /// <summary>
        /// Unlike Unity, which finishes loading in the next frame, this stub loads at once. Every
        /// root object not marked to keep is destroyed, with its OnDisable and OnDestroy calls, and
        /// the registered builder runs before the call returns. A name with no builder leaves the
        /// scene empty.
        /// </summary>
        internal static void LoadScene(string name)
        {
            foreach (var go in objects.ToArray())
                if (go.transform.parent == null && !go.keep) DestroyNow(go);
            activeScene = name;
            Action build;
            if (SceneBuilders.TryGetValue(name, out build)) build();
        }

        public static void Frame(float dt = 0.1f)
        {
            Time.deltaTime = dt;
            Time.time += dt;
            Time.frameCount++;
            var live = objects.Where(g => !g.destroyed && g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
            foreach (var b in live)
                if (!b.started && Alive(b)) { b.started = true; Call(b, "Start"); }
            foreach (var b in live)
                if (b.started && Alive(b)) Call(b, "Update");
            foreach (var inv in invokes.ToArray())
            {
                if (!invokes.Contains(inv) || inv.at > Time.time + 1e-4f) continue;
                if (inv.target.destroyed) { invokes.Remove(inv); continue; }
                if (!inv.target.gameObject.activeInHierarchy) continue;
                if (inv.rate < 0) invokes.Remove(inv); else inv.at = Math.Max(inv.at + inv.rate, Time.time + Math.Min(inv.rate, dt) * 0.5f);
                Call(inv.target, inv.method);
            }
            foreach (var r in routines.ToArray()) Step(r);
            routines.RemoveAll(r => r.done || r.stopped);
            foreach (var b in live)
                if (b.started && Alive(b)) Call(b, "LateUpdate");
            while (pendingDestroy.Count > 0)
            {
                var batch = pendingDestroy.ToArray();
                pendingDestroy.Clear();
                foreach (var o in batch) DestroyNow(o);
            }
            Input.Clear();   // a key or button is "down" for one frame only
        }

        public static void Run(float gameSeconds)
        {
            float end = Time.time + gameSeconds;
            while (Time.time < end - 1e-4f) Frame();
        }

        public static bool RunUntil(Func<bool> done, float maxGameSeconds = 30f)
        {
            float end = Time.time + maxGameSeconds;
            var started = DateTime.UtcNow;
            while (!done())
            {
                if (WWW.pending > 0 && (DateTime.UtcNow - started).TotalSeconds < 30) { System.Threading.Thread.Sleep(2); Frame(0f); continue; }
                if (Time.time >= end) return done();
                Frame();
            }
            return true;
        }

        static bool Alive(Behaviour b) { return !b.destroyed && b.enabled && b.gameObject.activeInHierarchy; }

        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        internal static MethodInfo FindMethod(Type type, string name)
        {
            MethodInfo m;
            if (methods.TryGetValue((type, name), out m)) return m;
            for (var t = type; t != null && m == null; t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                     .FirstOrDefault(x => x.Name == name && x.GetParameters().Length == 0);
            methods[(type, name)] = m;
            return m;
        }

        /// <summary>Calls a message method by name, as the engine does; an exception is logged, not thrown.</summary>
        internal static void Call(Component c, string name)
        {
            var m = FindMethod(c.GetType(), name);
            if (m == null) return;
            try
            {
                var result = m.Invoke(c, null);
                if (result is IEnumerator e && c is MonoBehaviour mb) mb.StartCoroutine(e);
            }
            catch (TargetInvocationException ex)
            {
                Debug.LogException(ex.InnerException);
            }
        }

        internal static void Wake(Component c)
        {
            var b = c as Behaviour;
            if (b == null || b.awoken) return;
            b.awoken = true;
            Call(b, "Awake");
            if (b.enabled && !b.destroyed) Call(b, "OnEnable");
        }

        internal static void Activate(GameObject go)
        {
            foreach (var c in go.components.ToArray())
            {
                var b = c as Behaviour;
                if (b == null || c.destroyed) continue;
                if (!b.awoken) Wake(b);
                else if (b.enabled) Call(b, "OnEnable");
            }
            foreach (var child in go.transform.children.ToArray())
                if (child.gameObject.activeSelf) Activate(child.gameObject);
        }

        internal static void Deactivate(GameObject go)
        {
            foreach (var child in go.transform.children.ToArray())
                if (child.gameObject.activeSelf) Deactivate(child.gameObject);
            foreach (var c in go.components.ToArray())
                if (c is Behaviour b && b.awoken && b.enabled && !c.destroyed) Call(b, "OnDisable");
            foreach (var r in routines) if (r.owner != null && r.owner.gameObject == go) r.stopped = true;
        }

        internal static void DestroyNow(Object o)
        {
            if (o.destroyed) return;
            if (o is GameObject go)
            {
                foreach (var child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
                foreach (var c in go.components.ToArray())
                {
                    if (c is Behaviour b && b.awoken && go.activeInHierarchy) { if (b.enabled) Call(b, "OnDisable"); Call(b, "OnDestroy"); }
                    c.destroyed = true;
                }
                if (go.transform.parentT != null) go.transform.parentT.children.Remove(go.transform);
                go.destroyed = true;
                objects.Remove(go);
            }
            else if (o is Component c && !(c is Transform))
            {
                if (c is Behaviour b && b.awoken && c.gameObject.activeInHierarchy) { if (b.enabled) Call(b, "OnDisable"); Call(b, "OnDestroy"); }
                c.destroyed = true;
                c.gameObject.components.Remove(c);
            }
            else o.destroyed = true;
            invokes.RemoveAll(i => i.target.destroyed);
            foreach (var r in routines) if (r.owner != null && r.owner.destroyed) r.stopped = true;
        }

        internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator routine)
        {
            var co = new Coroutine { owner = owner };
            co.stack.Push(routine);
            Step(co);
            if (!co.done) routines.Add(co);
            return co;
        }

        static void Step(Coroutine co)
        {
            while (!co.stopped && !co.done)
            {
                if (co.owner != null && co.owner.destroyed) { co.stopped = true; return; }
                var w = co.waiting;
                if (w is WaitForSeconds ws && Time.time + 1e-4f < ws.until) return;
                if (w is Coroutine inner && !(inner.done || inner.stopped)) return;
                if (w is WWW www && !www.isDone) return;
                if (w is NextFrame nf && Time.frameCount <= nf.frame) return;
                co.waiting = null;
                var top = co.stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception ex) { Debug.LogException(ex); co.done = true; return; }
                if (!more)
                {
                    co.stack.Pop();
                    if (co.stack.Count == 0) co.done = true;
                    continue;
                }
                var y = top.Current;
                if (y is WaitForSeconds wfs) wfs.until = Time.time + wfs.seconds;
                // Only WaitForSeconds, Coroutine and WWW are waited on, and a nested IEnumerator
                // runs inline. Any other yielded value, such as an AsyncOperation, resumes the
                // routine next frame, whereas Unity waits for that operation to finish.
                if (y is WaitForSeconds || y is Coroutine || y is WWW) { co.waiting = y; return; }
                if (y is IEnumerator nested) { co.stack.Push(nested); continue; }
                co.waiting = new NextFrame { frame = Time.frameCount };
                return;
            }
        }

        internal sealed class NextFrame { internal int frame; }
    }

    public class YieldInstruction { }
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float seconds, until;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        public static Scene GetActiveScene() { return new Scene { name = Host.activeScene }; }
        public static void LoadScene(string sceneName) { Host.LoadScene(sceneName); }
        /// <summary>
        /// The build index becomes its decimal text and is used as a scene name, so a builder
        /// registered as "0" answers index 0. Unity instead loads the scene listed at that index in
        /// the build settings.
        /// </summary>
        public static void LoadScene(int sceneBuildIndex) { Host.LoadScene(sceneBuildIndex.ToString()); }
    }
}
