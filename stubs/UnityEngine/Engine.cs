// Stand-in for the Unity engine's player loop: a frame loop on simulated time (a fixed delta per
// frame, so runs repeat exactly), Start before the first Update, coroutines, deferred Destroy,
// Instantiate's copy of a template, and the bookkeeping of root objects, assets and scene loading.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>
        /// Every frame lasts exactly 0.02 simulated seconds, unlike Unity, where deltaTime varies
        /// from frame to frame. Advance(1) from any Now runs 50 frames, because the loop stops once
        /// Now reaches Now + 1 - 0.01.
        /// </summary>
        public const float FrameTime = 0.02f;
        public static float Now { get; private set; }
        /// <summary>Runs once per frame after Update and the coroutines (tweens, timers).</summary>
        public static event Action<float> FrameEnd;

        static readonly List<GameObject> roots = new List<GameObject>();
        static readonly HashSet<GameObject> assets = new HashSet<GameObject>();
        static readonly List<MonoBehaviour> live = new List<MonoBehaviour>();
        static readonly List<MonoBehaviour> pendingStart = new List<MonoBehaviour>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<Object> toDestroy = new List<Object>();
        static List<GameObject> loadingRoots;
        static MonoBehaviour runner;

        public static bool Loading { get { return loadingRoots != null; } }
        public static IEnumerable<GameObject> Roots { get { return roots.ToList(); } }

        /// <summary>Holds a template: it and its children stay inactive until copied by Instantiate.</summary>
        public static GameObject Asset(GameObject template)
        {
            assets.Add(template);
            roots.Remove(template);
            return template;
        }

        internal static bool IsAsset(GameObject go) { return assets.Contains(go); }

        /// <summary>Builds objects as a scene load does: Awake runs once everything is in place.</summary>
        public static List<GameObject> Load(Action build)
        {
            var outer = loadingRoots;
            loadingRoots = new List<GameObject>();
            List<GameObject> built;
            try { build(); }
            finally { built = loadingRoots.Where(go => go.transform.parent == null && !IsAsset(go)).ToList(); loadingRoots = outer; }
            if (!Loading)
                foreach (var go in built) ActiveChanged(go);
            else
                loadingRoots.AddRange(built);
            return built;
        }

        internal static void Created(GameObject go)
        {
            roots.Add(go);
            if (loadingRoots != null) loadingRoots.Add(go);
        }

        internal static void Reparented(GameObject go)
        {
            roots.Remove(go);
            if (go.transform.parent == null && !go.destroyed && !IsAsset(go)) roots.Add(go);
        }

        /// <summary>Awakes and enables what has just become active in the hierarchy.</summary>
        internal static void ActiveChanged(GameObject go)
        {
            // Only activation is handled. When an object goes inactive, or is destroyed, nothing
            // is sent, so unlike Unity no OnDisable ever reaches its behaviours.
            if (Loading || !go.activeInHierarchy) return;
            foreach (var t in go.transform.SelfAndDescendants().ToList())
            {
                foreach (var component in t.gameObject.components.ToList())
                {
                    if (!t.gameObject.activeInHierarchy) break;
                    var mb = component as MonoBehaviour;
                    if (mb == null) continue;
                    if (!mb.awoken) Awaken(mb);
                    else if (mb.enabled) mb.SendMessageByName("OnEnable");
                }
            }
        }

        internal static void Awaken(Component component)
        {
            var mb = component as MonoBehaviour;
            if (mb == null || mb.awoken) return;
            mb.awoken = true;
            live.Add(mb);
            mb.SendMessageByName("Awake");
            if (mb.enabled) mb.SendMessageByName("OnEnable");
            pendingStart.Add(mb);
        }

        /// <summary>Runs one frame: Start for new behaviours, Update, coroutines, end of frame.</summary>
        public static void RunFrame()
        {
            Time.deltaTime = FrameTime;
            foreach (var mb in pendingStart.ToList())
            {
                if (!mb.isActiveAndEnabled || mb.destroyed) continue;
                pendingStart.Remove(mb);
                mb.started = true;
                var routine = mb.SendMessageByName("Start") as IEnumerator;
                if (routine != null) StartCoroutine(mb, routine);
            }
            foreach (var mb in live.ToList())
                if (mb.started && mb.isActiveAndEnabled && !mb.destroyed) mb.SendMessageByName("Update");
            foreach (var co in coroutines.ToList()) co.Step();
            if (FrameEnd != null)
                foreach (Action<float> handler in FrameEnd.GetInvocationList())
                    try { handler(FrameTime); } catch (Exception e) { Debug.LogException(e); }
            foreach (var obj in toDestroy.ToList()) DestroyNow(obj);
            toDestroy.Clear();
            Now += FrameTime;
            Time.time = Now;
            Input.EndFrame();
        }

        /// <summary>Runs frames until the given simulated seconds have passed.</summary>
        public static void Advance(float seconds)
        {
            float end = Now + seconds - FrameTime / 2;
            do RunFrame(); while (Now < end);
        }

        static MonoBehaviour Runner
        {
            get
            {
                if (runner == null) runner = new GameObject("Engine").AddComponent<MonoBehaviour>();
                return runner;
            }
        }

        /// <summary>Runs a coroutine that belongs to no scene object.</summary>
        public static Coroutine StartCoroutine(IEnumerator routine)
        {
            return StartCoroutine(Runner, routine);
        }

        public static void StopCoroutine(Coroutine routine)
        {
            routine.stopped = true;
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var co = new Coroutine(owner, routine);
            co.Step();
            if (!co.done) coroutines.Add(co);
            return co;
        }

        internal static void Finished(Coroutine co) { coroutines.Remove(co); }

        internal static void DestroyAtEndOfFrame(Object obj)
        {
            if (obj != null && !toDestroy.Contains(obj)) toDestroy.Add(obj);
        }

        static void DestroyNow(Object obj)
        {
            var go = obj as GameObject;
            if (go == null)
            {
                var c = obj as Component;
                if (c != null) { c.gameObject.components.Remove(c); MarkDestroyed(c); }
                return;
            }
            foreach (var t in go.transform.SelfAndDescendants().ToList())
                foreach (var c in t.gameObject.components.ToList()) MarkDestroyed(c);
            go.transform.SetParent(null);
            foreach (var t in go.transform.SelfAndDescendants().ToList()) t.gameObject.destroyed = true;
            roots.Remove(go);
        }

        static void MarkDestroyed(Component c)
        {
            if (c.destroyed) return;
            c.destroyed = true;
            var mb = c as MonoBehaviour;
            if (mb != null && mb.awoken) mb.SendMessageByName("OnDestroy");
            live.Remove(mb);
            pendingStart.Remove(mb);
        }

        static readonly MethodInfo memberwiseClone = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);

        /// <summary>Copies a template with its children and components. References inside the copy
        /// point to the copy's own parts, as Unity's Instantiate does.</summary>
        internal static Object Clone(Object original)
        {
            var source = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            var copy = CopyTree(source, map);
            foreach (var pair in map.ToList())
                if (pair.Key is Component && !(pair.Key is Transform)) RemapFields(pair.Value, map);
            Created(copy);
            ActiveChanged(copy);
            return (Object)map[original];
        }

        static GameObject CopyTree(GameObject source, Dictionary<object, object> map)
        {
            var t = (Transform)Activator.CreateInstance(source.transform.GetType());
            t.localPosition = source.transform.localPosition;
            t.localScale = source.transform.localScale;
            var copy = new GameObject(source.name, t) { active = source.active };
            map[source] = copy;
            map[source.transform] = t;
            foreach (var c in source.components.Skip(1))
            {
                // A memberwise copy takes every field, private and non-serialized ones too.
                // Unity's Instantiate copies only serialized fields and leaves the others at their
                // initial values.
                var cc = (Component)memberwiseClone.Invoke(c, null);
                cc.destroyed = false;
                var mb = cc as MonoBehaviour;
                if (mb != null) mb.awoken = mb.started = false;
                copy.AttachComponent(cc);
                map[c] = cc;
            }
            foreach (var child in source.transform.children)
                CopyTree(child.gameObject, map).transform.SetParent(t, false);
            return copy;
        }

        static void RemapFields(object target, Dictionary<object, object> map)
        {
            for (var type = target.GetType(); type != typeof(Component); type = type.BaseType)
            {
                foreach (var f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    var value = f.GetValue(target);
                    if (value == null || f.IsInitOnly && !(value is IList)) continue;
                    object mapped;
                    // A field that points into the template is redirected to the copy's part. A
                    // UnityEvent field not found in the map is replaced by a new empty event, so
                    // the copy drops every listener the template's event held, including
                    // persistent ones, which Unity's Instantiate keeps.
                    if (map.TryGetValue(value, out mapped)) f.SetValue(target, mapped);
                    else if (value is Events.UnityEventBase) f.SetValue(target, Activator.CreateInstance(value.GetType()));
                    else if (value is IList && value.GetType().IsGenericType && !f.IsInitOnly)
                    {
                        var list = (IList)Activator.CreateInstance(value.GetType());
                        foreach (var item in (IList)value) list.Add(item != null && map.TryGetValue(item, out mapped) ? mapped : item);
                        f.SetValue(target, list);
                    }
                }
            }
        }
    }

    public sealed class Coroutine : YieldInstruction
    {
        readonly MonoBehaviour owner;
        readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        object waitingFor;
        internal bool stopped, done;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            stack.Push(routine);
        }

        internal void Step()
        {
            if (!done && (stopped || owner.destroyed || !owner.gameObject.activeInHierarchy)) { Finish(); return; }
            var wait = waitingFor as WaitForSeconds;
            // Frames have a fixed length, so a wait always takes the same number of frames.
            // WaitForSeconds(0.1) yielded when Now is t sets until to t + 0.1 and resumes when Now
            // is t + 0.1, five frames on; the half-frame slack keeps float drift in Now from
            // adding a sixth.
            if (wait != null && Engine.Now + Engine.FrameTime / 2 < wait.until) return;
            var inner = waitingFor as Coroutine;
            if (inner != null && !inner.done) return;
            while (stack.Count > 0)
            {
                var top = stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { Debug.LogException(e); Finish(); return; }
                if (!more) { stack.Pop(); continue; }
                waitingFor = top.Current;
                var nested = waitingFor as IEnumerator;
                if (nested != null) { stack.Push(nested); continue; }
                wait = waitingFor as WaitForSeconds;
                if (wait != null) wait.until = Engine.Now + wait.seconds;
                return;
            }
            Finish();
        }

        void Finish()
        {
            done = true;
            Engine.Finished(this);
        }
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        internal float until;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
}
