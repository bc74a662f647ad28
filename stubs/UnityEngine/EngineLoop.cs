// Stand-in for the Unity player's loop: the live objects, the MonoBehaviour lifecycle (Awake, OnEnable,
// Start, Update, LateUpdate, OnDisable, OnDestroy), coroutines, Invoke, delayed Destroy and Instantiate's
// cloning. A host (the example, the tests) steps the frames; Time.deltaTime is fixed.
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal object wait;
        internal int yieldFrame;
        internal bool done;
    }

    public static class EngineLoop
    {
        internal const string DontDestroyScene = "DontDestroyOnLoad";
        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static readonly List<MonoBehaviour> pending = new List<MonoBehaviour>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<(Object obj, float time)> destroys = new List<(Object, float)>();
        static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();
        static readonly HashSet<string> logged = new HashSet<string>();
        static readonly ConcurrentQueue<Action> posted = new ConcurrentQueue<Action>();
        static readonly Dictionary<(Type, string, bool), MethodInfo> methods = new Dictionary<(Type, string, bool), MethodInfo>();
        static int deferDepth;
        static bool makingAsset;
        /// <summary>Every exception a script threw (the player logs it and goes on).</summary>
        public static readonly List<Exception> Exceptions = new List<Exception>();

        class InvokeEntry { public MonoBehaviour owner; public string method; public float time, repeat; }

        internal static IEnumerable<GameObject> LiveObjects() { return objects.ToArray(); }

        /// <summary>Runs one frame, or several.</summary>
        public static void Step(int frames = 1)
        {
            for (int i = 0; i < frames; i++) Frame();
        }
        /// <summary>Runs frames for this many seconds of game time.</summary>
        public static void Run(float seconds)
        {
            int frames = Mathf.Max(1, Mathf.RoundToInt(seconds / Time.deltaTime));
            Step(frames);
        }
        /// <summary>Destroys every object and forgets every scene, as a fresh start of the player.</summary>
        public static void Reset()
        {
            foreach (var go in objects.ToArray()) if (go.transform.parent == null) DestroyNow(go);
            objects.Clear(); behaviours.Clear(); pending.Clear(); coroutines.Clear(); destroys.Clear(); invokes.Clear();
            while (posted.TryDequeue(out _)) { }
            Exceptions.Clear();
            deferDepth = 0;
            Generation++;
            Time.Reset();
            SceneManager.Reset();
        }
        /// <summary>A blank prefab asset: not in any scene and without lifecycle; Instantiate gives a live copy.</summary>
        public static GameObject Prefab(string name, params Type[] components)
        {
            makingAsset = true;
            try { return new GameObject(name, components); }
            finally { makingAsset = false; }
        }
        /// <summary>Counts the player's fresh starts, so that an answer meant for an earlier one is dropped.</summary>
        internal static int Generation { get; private set; }
        /// <summary>Queues an action for the main thread's next frame (answers from other threads).</summary>
        internal static void Post(Action action) { posted.Enqueue(action); }

        static void Frame()
        {
            SceneManager.ProcessPending();
            Time.Advance();
            while (posted.TryDequeue(out Action a)) Guard(a);
            foreach (var mb in behaviours.ToArray())
                if (mb.enabledState && !mb.started && !mb.destroyed) { mb.started = true; CallLifecycle(mb, "Start"); }
            foreach (var mb in behaviours.ToArray())
                if (mb.enabledState && mb.started && !mb.destroyed) CallLifecycle(mb, "Update");
            foreach (var c in coroutines.ToArray())
                if (!c.done && Ready(c)) Advance(c);
            coroutines.RemoveAll(c => c.done);
            foreach (var inv in invokes.ToArray())
            {
                if (inv.time > Time.time || !invokes.Contains(inv)) continue;
                if (inv.owner.destroyed) { invokes.Remove(inv); continue; }
                if (inv.repeat > 0) inv.time += inv.repeat; else invokes.Remove(inv);
                MethodInfo m = FindMethod(inv.owner.GetType(), inv.method, false);
                if (m != null) Call(inv.owner, m, null);
            }
            foreach (var mb in behaviours.ToArray())
                if (mb.enabledState && mb.started && !mb.destroyed) CallLifecycle(mb, "LateUpdate");
            foreach (var d in destroys.ToArray())
                if (d.time <= Time.time) { destroys.Remove(d); DestroyNow(d.obj); }
        }

        static void Guard(Action a)
        {
            try { a(); }
            catch (Exception e) { LogException(e); }
        }
        internal static void LogException(Exception e)
        {
            if (e is TargetInvocationException t && t.InnerException != null) e = t.InnerException;
            Exceptions.Add(e);
            // the player logs each exception; here each distinct one once
            if (logged.Add(e.GetType().Name + e.Message + e.StackTrace))
                Console.Error.WriteLine(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
        }

        // ---- methods found by name, as Unity finds its messages ----
        internal static MethodInfo FindMethod(Type type, string name, bool allowOneArg)
        {
            var key = (type, name, allowOneArg);
            if (methods.TryGetValue(key, out MethodInfo found)) return found;
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (var m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name != name) continue;
                    int n = m.GetParameters().Length;
                    if (n == 0 || (allowOneArg && n == 1)) { found = m; break; }
                }
                if (found != null) break;
            }
            methods[key] = found;
            return found;
        }
        internal static object Call(MonoBehaviour mb, MethodInfo m, object[] args)
        {
            try
            {
                if (args != null && args.Length == 1 && args[0] != null)
                {
                    Type pt = m.GetParameters()[0].ParameterType;
                    if (!pt.IsInstanceOfType(args[0])) args = new[] { Convert.ChangeType(args[0], pt) };
                }
                return m.Invoke(mb, args);
            }
            catch (Exception e) { LogException(e); return null; }
        }
        static void CallLifecycle(MonoBehaviour mb, string name)
        {
            MethodInfo m = FindMethod(mb.GetType(), name, false);
            if (m == null) return;
            object r = Call(mb, m, null);
            if (r is IEnumerator e && name == "Start") StartCoroutine(mb, e);
        }

        // ---- objects and the lifecycle ----
        internal static void Register(GameObject go)
        {
            go.isAsset = makingAsset;
            if (makingAsset) return;
            go.sceneName = SceneManager.BuildingScene;
            objects.Add(go);
        }
        internal static void SetAsset(GameObject go, bool asset)
        {
            go.isAsset = asset;
            if (asset) objects.Remove(go); else if (!objects.Contains(go)) objects.Add(go);
            foreach (var c in go.components)
                if (c is MonoBehaviour mb)
                {
                    if (asset) behaviours.Remove(mb);
                    else if (!behaviours.Contains(mb)) { behaviours.Add(mb); Refresh(mb); }
                }
            foreach (Transform t in go.transform.children) SetAsset(t.gameObject, asset);
        }
        internal static void ComponentAdded(Component c)
        {
            if (!(c is MonoBehaviour mb) || c.gameObject.isAsset) return;
            behaviours.Add(mb);
            if (deferDepth > 0) { mb.pending = true; pending.Add(mb); }
            else Refresh(mb);
        }
        /// <summary>Scene builds and Instantiate hold Awake/OnEnable back until their objects are all set.</summary>
        internal static void BeginDefer() { deferDepth++; }
        internal static void EndDefer()
        {
            if (--deferDepth > 0) return;
            while (pending.Count > 0)
            {
                var list = pending.ToArray();
                pending.Clear();
                foreach (var mb in list) mb.pending = false;
                foreach (var mb in list) Refresh(mb);
            }
        }
        internal static void Refresh(MonoBehaviour mb)
        {
            if (mb.destroyed || mb.pending || mb.gameObject == null || mb.gameObject.isAsset) return;
            bool active = mb.gameObject.activeInHierarchy;
            if (active && !mb.awoken)
            {
                mb.awoken = true;
                CallLifecycle(mb, "Awake");
                if (mb.destroyed) return;
                active = mb.gameObject.activeInHierarchy;
            }
            bool want = active && mb.enabled && mb.awoken;
            if (want && !mb.enabledState) { mb.enabledState = true; CallLifecycle(mb, "OnEnable"); }
            else if (!want && mb.enabledState) { mb.enabledState = false; CallLifecycle(mb, "OnDisable"); }
            if (!active) StopCoroutines(mb, c => true);
        }
        internal static void ActivationChanged(GameObject go)
        {
            foreach (var c in go.components.ToArray()) if (c is MonoBehaviour mb) Refresh(mb);
            foreach (Transform t in go.transform.children.ToArray())
                if (t.gameObject._active) ActivationChanged(t.gameObject);
        }

        internal static void QueueDestroy(Object obj, float t) { destroys.Add((obj, Time.time + t)); }
        internal static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            if (obj is GameObject go)
            {
                foreach (Transform c in go.transform.children.ToArray()) DestroyNow(c.gameObject);
                foreach (var c in go.components.ToArray()) if (!(c is Transform)) DestroyNow(c);
                if (go.transform._parent != null) go.transform._parent.children.Remove(go.transform);
                go.transform._parent = null;
                go.destroyed = true;
                go.transform.destroyed = true;
                objects.Remove(go);
            }
            else if (obj is Component c)
            {
                // Destroying a Transform removes its whole object here; Unity refuses and logs an
                // error asking for the GameObject to be destroyed instead.
                if (c is Transform) { DestroyNow(c.gameObject); return; }
                if (c is MonoBehaviour mb)
                {
                    if (mb.enabledState) { mb.enabledState = false; CallLifecycle(mb, "OnDisable"); }
                    if (mb.awoken) CallLifecycle(mb, "OnDestroy");
                    behaviours.Remove(mb);
                    pending.Remove(mb);
                    StopCoroutines(mb, x => true);
                    invokes.RemoveAll(i => i.owner == mb);
                }
                c.destroyed = true;
                c.gameObject?.components.Remove(c);
            }
            else obj.destroyed = true;
        }

        // ---- coroutines ----
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var c = new Coroutine { owner = owner };
            if (routine == null) { c.done = true; return c; }
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                c.done = true;
                return c;
            }
            c.stack.Push(routine);
            coroutines.Add(c);
            Advance(c);
            return c;
        }
        internal static void StopCoroutines(MonoBehaviour owner, Predicate<Coroutine> match)
        {
            foreach (var c in coroutines) if (c.owner == owner && match(c)) c.done = true;
        }
        static bool Ready(Coroutine c)
        {
            if (c.owner.destroyed) { c.done = true; return false; }
            switch (c.wait)
            {
                case WaitForSeconds w: return Time.time >= w.until;
                case Coroutine other: return other.done;
                default: return Time.frameCount > c.yieldFrame;
            }
        }
        static void Advance(Coroutine c)
        {
            while (!c.done)
            {
                IEnumerator top = c.stack.Peek();
                bool moved;
                try { moved = top.MoveNext(); }
                catch (Exception e) { LogException(e); c.done = true; return; }
                if (c.done) return;
                if (!moved)
                {
                    c.stack.Pop();
                    if (c.stack.Count == 0) c.done = true;
                    continue;
                }
                object cur = top.Current;
                if (cur is IEnumerator nested) { c.stack.Push(nested); continue; }
                if (cur is WaitForSeconds w) w.until = Time.time + w.seconds;
                c.wait = cur;
                c.yieldFrame = Time.frameCount;
                return;
            }
        }

        // ---- Invoke ----
        internal static void AddInvoke(MonoBehaviour mb, string method, float time, float repeat)
        {
            invokes.Add(new InvokeEntry { owner = mb, method = method, time = Time.time + time, repeat = repeat });
        }
        internal static void CancelInvoke(MonoBehaviour mb, string method)
        {
            invokes.RemoveAll(i => i.owner == mb && (method == null || i.method == method));
        }

        // ---- Instantiate ----
        internal static T Clone<T>(T original, bool placed, Vector3 position, Quaternion rotation) where T : Object
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject src = original as GameObject ?? (original as Component)?.gameObject;
            // Any other Object, such as a Material, is returned itself, not copied; Unity's
            // Instantiate makes a new copy of it.
            if (src == null) return original;
            var map = new Dictionary<Object, Object>();
            BeginDefer();
            try
            {
                GameObject copy = CloneTree(src, map);
                copy.name = src.name + "(Clone)";
                foreach (var pair in map)
                    if (pair.Key is Component from) CopyFields(from, (Component)pair.Value, map);
                if (placed) { copy.transform.position = position; copy.transform.rotation = rotation; }
                return (T)map[original];
            }
            finally { EndDefer(); }
        }
        static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map)
        {
            var go = new GameObject(src.name, src.transform is RectTransform ? new[] { typeof(RectTransform) } : null);
            go.tag = src.tag; go.layer = src.layer; go._active = src._active;
            map[src] = go;
            map[src.transform] = go.transform;
            foreach (var c in src.components)
            {
                if (c is Transform) continue;
                var nc = (Component)Activator.CreateInstance(c.GetType(), true);
                nc.gameObject = go;
                go.components.Add(nc);
                map[c] = nc;
            }
            foreach (Transform child in src.transform.children)
                CloneTree(child.gameObject, map).transform.SetParent(go.transform, false);
            foreach (var c in go.components) if (!(c is Transform)) ComponentAdded(c);
            return go;
        }
        static readonly Assembly engine = typeof(Object).Assembly;
        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            for (Type t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
            {
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsNotSerialized || f.Name == "_parent" || f.Name == "children") continue;
                    bool stubType = t.Assembly == engine || !(from is MonoBehaviour);
                    // Public fields are copied whatever their type, readonly ones included; Unity
                    // serializes only fields of serializable types and skips readonly ones.
                    if (!stubType && !f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
                    f.SetValue(to, Remap(f.GetValue(from), map));
                }
            }
        }
        static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o) return map.TryGetValue(o, out Object m) ? m : o;
            if (value is Array arr)
            {
                var copy = (Array)arr.Clone();
                for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(copy.GetValue(i), map), i);
                return copy;
            }
            if (value is IList list && value.GetType().IsGenericType && !(value is string))
            {
                var copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (var item in list) copy.Add(Remap(item, map));
                return copy;
            }
            // Other values, class instances and dictionaries among them, stay shared by reference
            // with the original; Unity's serialization gives the copy its own instances of
            // serializable classes.
            return value;
        }
    }
}
