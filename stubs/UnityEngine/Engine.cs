// Stand-in for the Unity player loop: the scene's roots, the lifecycle (Awake, OnEnable, Start,
// Update, LateUpdate, OnDisable, OnDestroy in Unity's order), coroutines, Invoke and Destroy.
// The player (stubs/Player) and the tests drive it frame by frame through Step and Run.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;

namespace UnityEngine
{
    public static class Engine
    {
        internal sealed class Invocation
        {
            internal string method;
            internal float due, rate;
        }

        internal static readonly List<GameObject> roots = new List<GameObject>();
        private static readonly List<Object> destroyQueue = new List<Object>();
        private static readonly List<KeyValuePair<float, Object>> destroyLater = new List<KeyValuePair<float, Object>>();
        private static readonly List<Coroutine> coroutines = new List<Coroutine>();
        private static bool endOfFrame;

        /// <summary>The project's root folder (holding Assets); found from the working folder when not set.</summary>
        public static string ProjectRoot = FindRoot();
        /// <summary>Application.persistentDataPath.</summary>
        public static string DataPath = Path.Combine(Path.GetTempPath(), "dressup-data");
        /// <summary>Host names that WWW maps to this machine, e.g. "res.example" to "127.0.0.1:8088".</summary>
        public static readonly Dictionary<string, string> Hosts = new Dictionary<string, string>();
        /// <summary>The device's settings that the Java side answers with (account, network kind).</summary>
        public static readonly Dictionary<string, string> Device = new Dictionary<string, string>();
        /// <summary>Every line the player logs, for tests to read.</summary>
        public static readonly List<string> Log = new List<string>();
        public static bool Echo = true;

        static string FindRoot()
        {
            foreach (string start in new[] { Directory.GetCurrentDirectory(), AppContext.BaseDirectory })
                for (DirectoryInfo d = new DirectoryInfo(start); d != null; d = d.Parent)
                    if (Directory.Exists(Path.Combine(d.FullName, "Assets"))) return d.FullName;
            return Directory.GetCurrentDirectory();
        }

        /// <summary>Empties the scene and the clock, for a new start.</summary>
        public static void Reset()
        {
            foreach (GameObject go in roots.ToArray()) DestroyNow(go);
            destroyQueue.Clear(); destroyLater.Clear(); coroutines.Clear(); Log.Clear();
            Time.time = 0; Time.frameCount = 0; Time.deltaTime = 0;
            PlayerPrefs.Reload();
            AudioListener.volume = 1f;
        }


        /// <summary>Runs one frame of dt seconds.</summary>
        public static void Step(float dt)
        {
            Time.deltaTime = dt;
            Time.time += dt;
            Time.frameCount++;
            endOfFrame = false;
            // A frame here has only Start, Update, Invoke, coroutines, LateUpdate and end-of-frame
            // coroutines; unlike Unity, there is no FixedUpdate, OnGUI, physics or rendering, so
            // those messages are never sent.
            foreach (MonoBehaviour mb in Behaviours())
                if (mb.awoken && !mb.started && mb.enabled && Live(mb)) { mb.started = true; Call(mb, "Start"); }
            // Behaviours are called in the order of the hierarchy walk, and Unity's script
            // execution order settings are not applied.
            foreach (MonoBehaviour mb in Behaviours()) if (mb.started && mb.enabled && Live(mb)) Call(mb, "Update");
            RunInvokes();
            foreach (Coroutine co in coroutines.ToArray()) if (Ready(co)) Advance(co);
            foreach (MonoBehaviour mb in Behaviours()) if (mb.started && mb.enabled && Live(mb)) Call(mb, "LateUpdate");
            endOfFrame = true;
            // End-of-frame coroutines resume here, before this frame's destroyed objects are
            // removed, so they can still reach those objects; in Unity, destruction comes before
            // rendering and WaitForEndOfFrame resumes after it.
            foreach (Coroutine co in coroutines.ToArray()) if (!co.done && co.waitFor is WaitForEndOfFrame) Advance(co);
            foreach (var d in destroyLater.ToArray()) if (Time.time >= d.Key) { destroyLater.Remove(d); Destroy(d.Value); }
            foreach (Object o in destroyQueue.ToArray()) DestroyNow(o);
            destroyQueue.Clear();
        }

        /// <summary>Runs frames of 1/30 s for the given seconds of game time; realtime also waits as long on the clock.</summary>
        public static void Run(float seconds, bool realtime)
        {
            int frames = Math.Max(1, (int)Math.Round(seconds * 30));
            for (int i = 0; i < frames; i++)
            {
                Step(1f / 30f);
                Thread.Sleep(realtime ? 33 : 1);
            }
        }

        /// <summary>Runs frames until the condition holds or the seconds of clock time run out.</summary>
        public static bool RunUntil(Func<bool> condition, float seconds)
        {
            DateTime end = DateTime.Now.AddSeconds(seconds);
            while (!condition())
            {
                if (DateTime.Now > end) return false;
                Step(1f / 30f);
                Thread.Sleep(2);
            }
            return true;
        }

        static bool Live(MonoBehaviour mb) { return !mb.destroyed && mb.gameObject.activeInHierarchy; }

        static List<MonoBehaviour> Behaviours()
        {
            List<MonoBehaviour> list = new List<MonoBehaviour>();
            foreach (GameObject root in roots.ToArray())
                Walk(root, go => go.activeInHierarchy, go => list.AddRange(go.components.OfType<MonoBehaviour>()));
            return list;
        }

        internal static IEnumerable<GameObject> AllActive()
        {
            List<GameObject> list = new List<GameObject>();
            foreach (GameObject root in roots.ToArray()) Walk(root, go => go.activeInHierarchy, list.Add);
            return list;
        }

        internal static void Walk(GameObject go, Func<GameObject, bool> filter, Action<GameObject> action)
        {
            if (!filter(go)) return;
            action(go);
            foreach (Transform c in go.transform.children.ToArray()) Walk(c.gameObject, filter, action);
        }

        static readonly Dictionary<string, MethodInfo> methodCache = new Dictionary<string, MethodInfo>();
        internal static void Call(MonoBehaviour mb, string method)
        {
            Type type = mb.GetType();
            string key = type.AssemblyQualifiedName + "." + method;
            MethodInfo m;
            if (!methodCache.TryGetValue(key, out m))
            {
                for (Type t = type; t != null && t != typeof(MonoBehaviour) && m == null; t = t.BaseType)
                    m = t.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                methodCache[key] = m;
            }
            if (m != null) Messages.Call(mb, m, null);
        }

        // ---- lifecycle ----
        internal static void Added(Component c)
        {
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb != null && c.gameObject.activeInHierarchy) Activate(mb);
        }

        static void Activate(MonoBehaviour mb)
        {
            if (!mb.awoken) { mb.awoken = true; Call(mb, "Awake"); }
            if (mb.enabled && !mb.enabledCalled && Live(mb)) { mb.enabledCalled = true; Call(mb, "OnEnable"); }
        }

        static void Deactivate(MonoBehaviour mb)
        {
            if (mb.enabledCalled) { mb.enabledCalled = false; Call(mb, "OnDisable"); }
        }

        internal static void EnterScene(GameObject go)
        {
            if (go.activeInHierarchy) Walk(go, g => g.activeInHierarchy, g => { foreach (MonoBehaviour mb in g.components.OfType<MonoBehaviour>().ToArray()) Activate(mb); });
        }

        internal static void ActivationChanged(GameObject go, bool before)
        {
            bool after = go.activeInHierarchy;
            if (before == after) return;
            if (after) EnterScene(go);
            else Walk(go, g => g == go || g.activeSelf, g =>
            {
                foreach (MonoBehaviour mb in g.components.OfType<MonoBehaviour>().ToArray()) { Deactivate(mb); mb.StopAllCoroutines(); }
            });
        }

        internal static void EnabledChanged(Behaviour b)
        {
            MonoBehaviour mb = b as MonoBehaviour;
            if (mb == null || !b.gameObject.activeInHierarchy) return;
            if (b.enabled) Activate(mb); else Deactivate(mb);
        }

        internal static void Destroy(Object obj)
        {
            if (!ReferenceEquals(obj, null) && !destroyQueue.Contains(obj)) destroyQueue.Add(obj);
        }

        internal static void DestroyLater(Object obj, float t) { destroyLater.Add(new KeyValuePair<float, Object>(Time.time + t, obj)); }

        internal static void DestroyNow(Object obj)
        {
            if (ReferenceEquals(obj, null) || obj.destroyed) return;
            GameObject go = obj as GameObject;
            if (go != null)
            {
                List<GameObject> all = new List<GameObject>();
                Walk(go, g => true, all.Add);
                foreach (GameObject g in all)
                    foreach (MonoBehaviour mb in g.components.OfType<MonoBehaviour>().ToArray()) DestroyBehaviour(mb);
                if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
                roots.Remove(go);
                foreach (GameObject g in all) { g.destroyed = true; foreach (Component c in g.components) c.destroyed = true; }
                return;
            }
            Component comp = obj as Component;
            if (comp != null)
            {
                if (comp is MonoBehaviour) DestroyBehaviour((MonoBehaviour)comp);
                comp.gameObject.components.Remove(comp);
            }
            obj.destroyed = true;
        }

        static void DestroyBehaviour(MonoBehaviour mb)
        {
            if (mb.destroyed) return;
            Deactivate(mb);
            mb.StopAllCoroutines();
            mb.invokes.Clear();
            if (mb.awoken) Call(mb, "OnDestroy");
            mb.destroyed = true;
        }

        // ---- coroutines ----
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name)
        {
            if (routine == null) return null;
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            Coroutine co = new Coroutine(owner, routine, name);
            owner.coroutines.Add(co);
            coroutines.Add(co);
            Advance(co);
            return co;
        }

        internal static void Stop(Coroutine co)
        {
            co.done = true;
            co.owner.coroutines.Remove(co);
            coroutines.Remove(co);
        }

        static bool Ready(Coroutine co)
        {
            if (co.done) return false;
            object w = co.waitFor;
            if (w == null) return co.resumeAt < Time.frameCount;
            if (w is WaitForSeconds) return Time.time >= co.resumeAt;
            if (w is Coroutine) return ((Coroutine)w).done;
            if (w is WWW) return ((WWW)w).isDone;
            if (w is AsyncOperation) return ((AsyncOperation)w).isDone;
            if (w is WaitForEndOfFrame) return false;
            return co.resumeAt < Time.frameCount;
        }

        static void Advance(Coroutine co)
        {
            while (!co.done)
            {
                IEnumerator top = co.stack.Peek();
                bool moved;
                try { moved = top.MoveNext(); }
                catch (Exception ex) { Debug.LogException(ex); Stop(co); return; }
                if (!moved)
                {
                    co.stack.Pop();
                    if (co.stack.Count == 0) { Stop(co); return; }
                    continue;
                }
                object y = top.Current;
                if (y is IEnumerator) { co.stack.Push((IEnumerator)y); continue; }
                co.waitFor = y;
                if (y is WaitForSeconds) co.resumeAt = Time.time + ((WaitForSeconds)y).seconds;
                else co.resumeAt = Time.frameCount;
                if (y is WaitForEndOfFrame && !endOfFrame) return;
                return;
            }
        }

        // ---- Invoke ----
        internal static void Invoke(MonoBehaviour mb, string method, float time, float rate)
        {
            mb.invokes.Add(new Invocation { method = method, due = Time.time + time, rate = rate });
        }

        // As in Unity, Invoke also fires on an inactive object (a window that hides itself runs its delayed step).
        static void RunInvokes()
        {
            List<MonoBehaviour> all = new List<MonoBehaviour>();
            foreach (GameObject root in roots.ToArray()) Walk(root, go => true, go => all.AddRange(go.components.OfType<MonoBehaviour>()));
            foreach (MonoBehaviour mb in all)
                foreach (Invocation inv in mb.invokes.ToArray())
                {
                    if (mb.destroyed || Time.time < inv.due || !mb.invokes.Contains(inv)) continue;
                    if (inv.rate > 0) inv.due += inv.rate; else mb.invokes.Remove(inv);
                    MethodInfo m = Messages.Find(mb.GetType(), inv.method, null);
                    if (m == null) Debug.LogError("Trying to Invoke method: " + mb.GetType().Name + "." + inv.method + " couldn't be called.");
                    else Messages.Call(mb, m, null);
                }
        }
    }
}
