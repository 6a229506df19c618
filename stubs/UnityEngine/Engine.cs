// Stand-in for the engine's player loop: frames, script messages by reflection, coroutines, timers, destruction.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<Timer> timers = new List<Timer>();
        static readonly List<Object> destroyQueue = new List<Object>();
        static readonly Dictionary<(Type, string, Type), MethodInfo> methods = new Dictionary<(Type, string, Type), MethodInfo>();
        /// <summary>
        /// This is above zero while a builder runs, and then Refresh, RefreshTree and AwakeTree
        /// send nothing. In Unity, adding a script to an active object or activating one sends
        /// Awake and OnEnable at once.
        /// </summary>
        internal static int building;
        internal static bool inFrame;

        sealed class Timer
        {
            public MonoBehaviour owner;
            public string name;
            public double at;
            public float rate;
            public bool dead;
        }

        public static void Run(int frames)
        {
            for (int i = 0; i < frames; i++)
                Step();
        }

        public static void Step()
        {
            inFrame = true;
            try
            {
                Time.Advance();
                foreach (MonoBehaviour b in behaviours.ToArray())
                    if (!b.destroyed && b.enabledSent && !b.started)
                    {
                        b.started = true;
                        Send(b, "Start", null, null);
                    }
                Phase("Update");
                TickCoroutines(false);
                TickTimers();
                // Physics steps once per frame here, after Update, coroutines and the Invoke
                // timers. Unity runs its fixed steps, with FixedUpdate, before Update, zero or
                // more times a frame.
                Physics.Tick();
                Phase("LateUpdate");
                // OnGUI is sent once per frame here, while Unity may call it several times a
                // frame, once per GUI event.
                foreach (MonoBehaviour b in behaviours.ToArray())
                    if (!b.destroyed && b.enabledSent)
                        Send(b, "OnGUI", null, null);
                TickCoroutines(true);
                Input.EndFrame();
                FlushDestroyed();
                SceneManager.ProcessLoads();
                behaviours.RemoveAll(b => b.destroyed);
                objects.RemoveAll(go => go.destroyed);
                Physics.colliders.RemoveAll(c => c.destroyed);
            }
            finally
            {
                inFrame = false;
            }
        }

        static void Phase(string message)
        {
            foreach (MonoBehaviour b in behaviours.ToArray())
                if (!b.destroyed && b.enabledSent && b.started)
                    Send(b, message, null, null);
        }

        // Tests: every object goes (DontDestroyOnLoad ones too), time restarts, loads and timers are dropped.
        public static void Reset()
        {
            foreach (GameObject go in objects.ToArray())
                if (go.IsLive() && go.transform.parent == null)
                    DestroyNow(go);
            objects.Clear();
            behaviours.Clear();
            coroutines.Clear();
            timers.Clear();
            destroyQueue.Clear();
            Physics.Reset();
            SceneManager.Reset();
            Time.Reset();
            building = 0;
        }

        public static GameObject[] AllGameObjects()
        {
            return objects.FindAll(go => go.IsLive()).ToArray();
        }

        public static GameObject NewPrefab(string name)
        {
            GameObject go = new GameObject(name);
            go.prefabRoot = true;
            return go;
        }

        // The host's app pause/resume: OnApplicationPause(paused) to the scripts of active objects.
        public static void ApplicationPause(bool paused)
        {
            foreach (MonoBehaviour b in behaviours.ToArray())
                if (!b.destroyed && b.awoken && b.gameObject.IsFindable())
                    Send(b, "OnApplicationPause", typeof(bool), paused);
        }

        // ---- lifecycle ----

        internal static void Refresh(MonoBehaviour b)
        {
            if (building > 0 || b.destroyed || !b.gameObject.IsLive())
                return;
            bool active = b.gameObject.activeInHierarchy;
            if (active && !b.awoken)
            {
                b.awoken = true;
                Send(b, "Awake", null, null);
                if (b.destroyed)
                    return;
                active = b.gameObject.activeInHierarchy;
            }
            bool want = active && b.m_enabled && b.awoken;
            if (want && !b.enabledSent)
            {
                b.enabledSent = true;
                Send(b, "OnEnable", null, null);
            }
            else if (!want && b.enabledSent)
            {
                b.enabledSent = false;
                Send(b, "OnDisable", null, null);
            }
        }

        // After activation changes: OnEnable/OnDisable down the hierarchy; inactive objects lose their coroutines.
        internal static void RefreshTree(GameObject go)
        {
            if (building > 0 || !go.IsLive())
                return;
            foreach (GameObject g in Subtree(go))
            {
                bool active = g.activeInHierarchy;
                foreach (Component c in g.components.ToArray())
                    if (c is MonoBehaviour b)
                    {
                        Refresh(b);
                        if (!active)
                            b.StopAllCoroutines();
                    }
            }
        }

        internal static void AwakeTree(GameObject go)
        {
            if (building > 0 || !go.IsLive())
                return;
            foreach (GameObject g in Subtree(go))
                foreach (Component c in g.components.ToArray())
                    if (c is MonoBehaviour b)
                        Refresh(b);
        }

        static List<GameObject> Subtree(GameObject go)
        {
            List<GameObject> list = new List<GameObject>();
            AddTree(go.transform, list);
            return list;
        }

        static void AddTree(Transform t, List<GameObject> list)
        {
            list.Add(t.gameObject);
            foreach (Transform c in t)
                AddTree(c, list);
        }

        // Runs a scene builder; Awake/OnEnable of everything it made run after it returns, in creation order.
        internal static void Build(Action build)
        {
            building++;
            try
            {
                build();
            }
            catch (Exception e)
            {
                LogException(e);
            }
            finally
            {
                building--;
            }
            if (building > 0)
                return;
            for (int i = 0; i < objects.Count; i++)
            {
                GameObject go = objects[i];
                if (go.IsLive())
                    foreach (Component c in go.components.ToArray())
                        if (c is MonoBehaviour b)
                            Refresh(b);
            }
        }

        // Scene change: every live object not kept by DontDestroyOnLoad goes; prefabs are just forgotten.
        internal static void UnloadScene()
        {
            HashSet<GameObject> forgotten = new HashSet<GameObject>(ReferenceEqualityComparer.Instance);
            foreach (GameObject go in objects.ToArray())
            {
                if (go.destroyed || go.transform.parent != null)
                    continue;
                if (go.prefabRoot)
                    forgotten.UnionWith(Subtree(go));
                else if (!go.keepOnLoad)
                    DestroyNow(go);
            }
            objects.RemoveAll(forgotten.Contains);
            behaviours.RemoveAll(b => forgotten.Contains(b.gameObject));
            Physics.colliders.RemoveAll(c => forgotten.Contains(c.gameObject));
        }

        // ---- messages ----

        internal static MethodInfo FindMethod(Type type, string name, Type argType)
        {
            if (methods.TryGetValue((type, name, argType), out MethodInfo found))
                return found;
            for (Type t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name != name)
                        continue;
                    ParameterInfo[] ps = m.GetParameters();
                    if (ps.Length == 0 || (ps.Length == 1 && argType != null && ps[0].ParameterType.IsAssignableFrom(argType)))
                    {
                        found = m;
                        if (ps.Length == 1)
                            break;
                    }
                }
            methods[(type, name, argType)] = found;
            return found;
        }

        // Calls b.name() or b.name(arg) if the script has it; exceptions are printed, not thrown.
        internal static bool Send(MonoBehaviour b, string name, Type argType, object arg)
        {
            MethodInfo m = FindMethod(b.GetType(), name, argType);
            if (m == null)
                return false;
            Invoke(b, m, m.GetParameters().Length == 0 ? null : new object[] { arg });
            return true;
        }

        static object Invoke(object target, MethodInfo m, object[] args)
        {
            try
            {
                return m.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                LogException(e.InnerException ?? e);
                return null;
            }
        }

        internal static void LogException(Exception e)
        {
            // The script's own frames; the reflection call frames are dropped.
            string[] lines = (e.StackTrace ?? "").Split('\n');
            int n = Array.FindIndex(lines, l => l.Contains("InvokeStub_") || l.Contains(" System.Reflection."));
            string trace = string.Join("\n", lines, 0, n < 0 ? lines.Length : n).TrimEnd();
            Console.WriteLine(e.GetType().Name + ": " + e.Message + (trace.Length > 0 ? "\n" + trace : ""));
        }

        // ---- coroutines ----

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string method)
        {
            if (!owner.gameObject.IsFindable())
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            Coroutine co = new Coroutine { owner = owner, method = method };
            co.stack.Push(routine);
            coroutines.Add(co);
            Advance(co);
            return co;
        }

        static void Advance(Coroutine co)
        {
            while (!co.done)
            {
                IEnumerator top = co.stack.Peek();
                bool more;
                try
                {
                    more = top.MoveNext();
                }
                catch (Exception e)
                {
                    LogException(e);
                    co.done = true;
                    break;
                }
                if (co.done)
                    break;
                if (!more)
                {
                    co.stack.Pop();
                    if (co.stack.Count == 0)
                        co.done = true;
                    continue;
                }
                object y = top.Current;
                if (y is IEnumerator nested)
                {
                    co.stack.Push(nested);
                    continue;
                }
                co.wait = y;
                co.frame = Time.frameCount;
                if (y is WaitForSeconds w)
                    co.resumeAt = Time.timeD + w.seconds;
                return;
            }
            Drop(co);
        }

        static void Drop(Coroutine co)
        {
            int i = coroutines.FindIndex(c => ReferenceEquals(c, co));
            if (i >= 0)
                coroutines.RemoveAt(i);
        }

        static void TickCoroutines(bool endOfFrame)
        {
            foreach (Coroutine co in coroutines.ToArray())
            {
                if (co.done || co.owner.destroyed)
                {
                    co.done = true;
                    Drop(co);
                    continue;
                }
                // Any yielded value not tested below resumes on the next frame's pass after
                // Update, as null does. Unity instead resumes WaitForFixedUpdate after a physics
                // step.
                object w = co.wait;
                bool ready;
                if (w is WaitForEndOfFrame)
                    ready = endOfFrame;
                else if (endOfFrame || co.frame == Time.frameCount)
                    ready = false;
                else if (w is WaitForSeconds)
                    ready = Time.timeD >= co.resumeAt;
                else if (w is AsyncOperation op)
                    ready = op.isDone;
                else if (w is Coroutine other)
                    ready = other.done;
                else
                    ready = true;
                if (ready)
                    Advance(co);
            }
        }

        // ---- Invoke timers (scaled time) ----

        internal static void AddTimer(MonoBehaviour owner, string name, float delay, float rate)
        {
            timers.Add(new Timer { owner = owner, name = name, at = Time.timeD + delay, rate = rate });
        }

        internal static void CancelTimers(MonoBehaviour owner, string name)
        {
            foreach (Timer t in timers)
                if (ReferenceEquals(t.owner, owner) && (name == null || t.name == name))
                    t.dead = true;
            timers.RemoveAll(t => t.dead);
        }

        internal static bool HasTimer(MonoBehaviour owner, string name)
        {
            return timers.Exists(t => !t.dead && ReferenceEquals(t.owner, owner) && (name == null || t.name == name));
        }

        static void TickTimers()
        {
            foreach (Timer t in timers.ToArray())
            {
                if (t.dead || t.owner.destroyed || Time.timeD < t.at)
                    continue;
                if (t.rate > 0f)
                    t.at += t.rate;
                else
                    t.dead = true;
                MethodInfo m = FindMethod(t.owner.GetType(), t.name, null);
                if (m == null || m.GetParameters().Length != 0)
                    Debug.LogError("Trying to Invoke method: " + t.owner.GetType().Name + "." + t.name + " couldn't be called.");
                else
                    Invoke(t.owner, m, null);
            }
            timers.RemoveAll(t => t.dead || t.owner.destroyed);
        }

        // ---- destruction (end of frame) ----

        internal static void QueueDestroy(Object obj)
        {
            if (obj)
                destroyQueue.Add(obj);
        }

        static void FlushDestroyed()
        {
            while (destroyQueue.Count > 0)
            {
                Object[] batch = destroyQueue.ToArray();
                destroyQueue.Clear();
                foreach (Object o in batch)
                    DestroyNow(o);
            }
        }

        static void DestroyNow(Object o)
        {
            if (o.destroyed)
                return;
            // Destroying a Transform falls through every branch and does nothing, with no message.
            // Unity refuses it and logs an error.
            if (o is GameObject go)
            {
                List<GameObject> tree = Subtree(go);
                foreach (GameObject g in tree)
                    foreach (Component c in g.components.ToArray())
                        DestroyComponent(c);
                foreach (GameObject g in tree)
                    g.destroyed = true;
                go.transform.Attach(null);
            }
            else if (o is Component c && !(c is Transform))
            {
                DestroyComponent(c);
                c.gameObject.components.RemoveAt(c.gameObject.components.FindIndex(x => ReferenceEquals(x, c)));
            }
            else if (!(o is Component))
                o.destroyed = true;
        }

        static void DestroyComponent(Component c)
        {
            if (c.destroyed)
                return;
            if (c is MonoBehaviour b)
            {
                if (b.enabledSent)
                {
                    b.enabledSent = false;
                    Send(b, "OnDisable", null, null);
                }
                if (b.awoken)
                    Send(b, "OnDestroy", null, null);
                b.StopAllCoroutines();
                CancelTimers(b, null);
            }
            c.destroyed = true;
        }
    }
}
