// The stand-in's player loop, the part of Unity a host drives: scenes the host registers, frames
// stepped by time (Start, FixedUpdate, trigger and mouse messages, Update, coroutines, Invoke, then
// end-of-frame Destroy and level loads), Instantiate, and the input a host sets.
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
        /// Every frame here lasts exactly this long, so deltaTime never varies and FixedUpdate runs
        /// once per frame; in Unity frame length varies and FixedUpdate may run zero or several
        /// times in one frame.
        /// </summary>
        public const float FrameTime = 0.02f;

        internal static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<Object> pendingDestroy = new List<Object>();
        internal static readonly List<Routine> routines = new List<Routine>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        internal static string pendingLevel;
        internal static bool loading, buildingAsset;
        static GameObject mouseTarget;
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        internal sealed class Routine
        {
            internal MonoBehaviour owner;
            internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
            internal object wait;
            internal float until;
            internal int frame;
            internal readonly Coroutine handle = new Coroutine();
        }

        internal sealed class Invocation
        {
            internal readonly MonoBehaviour owner;
            internal readonly string method;
            internal float next;
            internal readonly float rate;
            internal Invocation(MonoBehaviour owner, string method, float next, float rate) { this.owner = owner; this.method = method; this.next = next; this.rate = rate; }
        }

        public static void AddScene(string name, Action build) => scenes[name] = build;

        // Replaces the scene at once: the old objects go, the new ones are built, then woken.
        public static void LoadScene(string name)
        {
            foreach (GameObject root in roots.ToArray()) DestroyNow(root);
            roots.Clear();
            routines.Clear();
            invokes.Clear();
            pendingDestroy.Clear();
            touching.Clear();
            mouseTarget = null;
            pendingLevel = null;
            Application.loadedLevelName = name;
            loading = true;
            try { scenes[name](); }
            finally { loading = false; }
            foreach (GameObject root in roots.ToArray()) AwakeTree(root);
        }

        public static void Wait(float seconds)
        {
            int frames = (int)Math.Round(seconds / FrameTime);
            for (int i = 0; i < frames; i++) Frame();
        }

        public static void Frame()
        {
            Time.deltaTime = FrameTime;
            Time.time += FrameTime;
            Time.frameCount++;
            Input.NextFrame();
            foreach (MonoBehaviour b in StartNew())
                if (b.started && b.enabled && Alive(b)) Call(b, "FixedUpdate");
            Triggers();
            MouseEvents();
            // As in Unity, a behaviour added or woken by the input events gets Start and Update this frame.
            foreach (MonoBehaviour b in StartNew())
                if (b.started && b.enabled && Alive(b)) Call(b, "Update");
            WWW.WaitPending();
            StepRoutines();
            StepInvokes();
            foreach (Object o in pendingDestroy.ToArray()) DestroyNow(o);
            pendingDestroy.Clear();
            if (pendingLevel != null) LoadScene(pendingLevel);
        }

        static MonoBehaviour[] StartNew()
        {
            MonoBehaviour[] behaviours = SceneObjects(true).SelectMany(go => go.components.OfType<MonoBehaviour>()).ToArray();
            foreach (MonoBehaviour b in behaviours)
                if (!b.started && b.enabled && Alive(b)) { b.started = true; Call(b, "Start"); }
            return behaviours;
        }

        // What a host sets: pointer, buttons, keys and touches take effect from the next frame.
        public static void MouseMove(float x, float y) => Input.mousePosition = new Vector3(x, y, 0);
        public static void Press(int button) => Input.pending.Add(("mouse" + button, true));
        public static void Release(int button) => Input.pending.Add(("mouse" + button, false));
        public static void Key(string key, bool down) => Input.pending.Add((key, down));
        public static void Touch(params Vector2[] points) => Input.pendingTouches = points;

        // Depth first, roots in the order they were made; inactive subtrees are skipped when asked.
        public static IEnumerable<GameObject> SceneObjects(bool activeOnly) =>
            roots.ToArray().SelectMany(root => SceneObjectsUnder(root, activeOnly));

        internal static GameObject FindIn(GameObject root, string name, bool activeOnly) =>
            SceneObjectsUnder(root, activeOnly).FirstOrDefault(go => go.name == name);

        static IEnumerable<GameObject> SceneObjectsUnder(GameObject go, bool activeOnly)
        {
            if (go.destroyed || activeOnly && !go.activeSelf) yield break;
            yield return go;
            foreach (Transform child in go.transform.children.ToArray())
                foreach (GameObject g in SceneObjectsUnder(child.gameObject, activeOnly)) yield return g;
        }

        static bool Alive(MonoBehaviour b) => !b.destroyed && b.gameObject.inScene && b.gameObject.activeInHierarchy;

        internal static void Print(string line) => Console.Out.WriteLine(line);
        internal static string Quote(object arg) => arg is string s ? "\"" + s + "\"" : arg?.ToString() ?? "null";

        internal static void Call(MonoBehaviour b, string method, params object[] args)
        {
            MethodInfo m = MonoBehaviour.Message(b.GetType(), method);
            if (m == null) return;
            try { m.Invoke(b, m.GetParameters().Length == 0 ? null : args); }
            catch (TargetInvocationException e) { LogException(e.InnerException); }
        }

        // Like Unity, an exception in a script is logged and the loop goes on.
        internal static void LogException(Exception e) => Print(e.GetType().Name + ": " + e.Message);

        static void Send(GameObject go, string method, params object[] args)
        {
            foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToArray())
                if (!b.destroyed) Call(b, method, args);
        }

        /// <summary>
        /// Only Awake is sent; Unity follows Awake with OnEnable for an enabled behaviour, and this
        /// stub never sends OnEnable.
        /// </summary>
        internal static void Awake(MonoBehaviour b)
        {
            b.awoken = true;
            Call(b, "Awake");
        }

        internal static void AwakeTree(GameObject go)
        {
            if (loading || !go.activeInHierarchy) return;
            foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToArray())
                if (!b.awoken && !b.destroyed) Awake(b);
            foreach (Transform child in go.transform.children.ToArray()) AwakeTree(child.gameObject);
        }

        internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator routine)
        {
            var r = new Routine { owner = owner };
            r.stack.Push(routine);
            Advance(r);
            if (!r.handle.done) routines.Add(r);
            return r.handle;
        }

        static void Advance(Routine r)
        {
            while (r.stack.Count > 0)
            {
                IEnumerator top = r.stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { LogException(e); break; }
                if (!more) { r.stack.Pop(); continue; }
                if (top.Current is IEnumerator nested) { r.stack.Push(nested); continue; }
                r.wait = top.Current;
                r.frame = Time.frameCount;
                if (r.wait is WaitForSeconds w) r.until = Time.time + w.seconds;
                return;
            }
            r.handle.done = true;
        }

        static void StepRoutines()
        {
            foreach (Routine r in routines.ToArray())
            {
                if (!r.handle.done && !Alive(r.owner)) r.handle.done = true;
                if (r.handle.done) { routines.Remove(r); continue; }
                bool ready = Time.frameCount > r.frame && (r.wait switch
                {
                    WWW w => w.isDone,
                    WaitForSeconds _ => Time.time >= r.until - 1e-4f,
                    Coroutine c => c.done,
                    _ => true,
                });
                if (!ready) continue;
                Advance(r);
                if (r.handle.done) routines.Remove(r);
            }
        }

        static void StepInvokes()
        {
            foreach (Invocation i in invokes.ToArray())
            {
                if (i.owner.destroyed) { invokes.Remove(i); continue; }
                if (Time.time + 1e-4f < i.next) continue;
                Call(i.owner, i.method);
                if (i.rate > 0) i.next += i.rate;
                else invokes.Remove(i);
            }
        }

        /// <summary>
        /// Only CharacterController colliders are tested against triggers, by overlap of world
        /// bounding boxes, and only OnTriggerEnter is sent; Unity tests the real collider shapes
        /// and also sends OnTriggerStay and OnTriggerExit.
        /// </summary>
        static void Triggers()
        {
            Collider[] colliders = SceneObjects(true).SelectMany(go => go.components.OfType<Collider>()).Where(c => c.enabled && !c.destroyed).ToArray();
            var now = new HashSet<(Collider, Collider)>();
            foreach (Collider mover in colliders.OfType<CharacterController>())
                foreach (Collider trigger in colliders.Where(c => c.isTrigger && c.gameObject != mover.gameObject))
                {
                    if (!mover.bounds.Intersects(trigger.bounds)) continue;
                    now.Add((mover, trigger));
                    if (touching.Contains((mover, trigger))) continue;
                    Send(mover.gameObject, "OnTriggerEnter", trigger);
                    Send(trigger.gameObject, "OnTriggerEnter", mover);
                }
            touching = now;
        }

        // OnMouseDown to the collider under the pointer, then OnMouseDrag and OnMouseUp to that object.
        static void MouseEvents()
        {
            // Unity also sends OnMouseEnter, OnMouseOver, OnMouseExit and OnMouseUpAsButton; this
            // stub sends none of them.
            Camera cam = Camera.main;
            if (Input.GetMouseButtonDown(0) && cam != null && Physics.Raycast(cam.ScreenPointToRay(Input.mousePosition), out RaycastHit hit))
            {
                mouseTarget = hit.collider.gameObject;
                Send(mouseTarget, "OnMouseDown");
            }
            else if (Input.GetMouseButton(0) && mouseTarget) Send(mouseTarget, "OnMouseDrag");
            if (Input.GetMouseButtonUp(0) && mouseTarget) Send(mouseTarget, "OnMouseUp");
            if (!Input.GetMouseButton(0)) mouseTarget = null;
        }

        /// <summary>
        /// Objects are only unlinked and marked destroyed; no OnDisable or OnDestroy is sent,
        /// unlike Unity, which calls OnDestroy on each destroyed behaviour.
        /// </summary>
        static void DestroyNow(Object o)
        {
            if (o.destroyed) return;
            if (o is Component c && !(c is Transform))
            {
                c.gameObject.components.Remove(c);
                c.destroyed = true;
                return;
            }
            GameObject go = o as GameObject ?? (o as Transform)?.gameObject;
            if (go == null) { o.destroyed = true; return; }
            if (go.transform.parent is null) roots.Remove(go);
            else go.transform.parent.children.Remove(go.transform);
            foreach (GameObject g in SceneObjectsUnder(go, false).ToArray())
            {
                g.destroyed = true;
                foreach (Component k in g.components) k.destroyed = true;
            }
        }

        internal static Object Instantiate(Object original, Vector3? position, Quaternion? rotation)
        {
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            var map = new Dictionary<Object, Object>();
            GameObject copy = Clone(source, null, map);
            copy.name = source.name + "(Clone)";
            copy.transform.localPosition = position ?? source.transform.position;
            copy.transform.localRotation = rotation ?? source.transform.rotation;
            foreach (Object o in map.Values) if (o is Component c && !(c is Transform)) Remap(c, map);
            AwakeTree(copy);
            return original is Component ? map[original] : copy;
        }

        static GameObject Clone(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            var go = new GameObject(source.name) { tag = source.tag };
            go.active = source.activeSelf;
            if (parent != null) Attach(go.transform, parent);
            map[source] = go;
            map[source.transform] = go.transform;
            go.transform.localPosition = source.transform.localPosition;
            go.transform.localRotation = source.transform.localRotation;
            go.transform.localScale = source.transform.localScale;
            foreach (Component c in source.components.Skip(1))
            {
                if (c.destroyed) continue;
                var k = (Component)c.CloneShallow();
                k.gameObject = go;
                if (k is MonoBehaviour b) b.awoken = b.started = false;
                if (k is Renderer r) r.AfterClone();
                go.components.Add(k);
                map[c] = k;
            }
            foreach (Transform child in source.transform.children) Clone(child.gameObject, go.transform, map);
            return go;
        }

        // References to objects inside the copied tree point at their copies, as Unity does.
        static void Remap(Component c, Dictionary<Object, Object> map)
        {
            for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object v = f.GetValue(c);
                    if (v is Object o && map.TryGetValue(o, out Object mapped)) f.SetValue(c, mapped);
                    else if (v is Object[] array && array.Any(e => e != null && map.ContainsKey(e)))
                    {
                        var copy = (Object[])array.Clone();
                        for (int i = 0; i < copy.Length; i++) if (copy[i] != null && map.TryGetValue(copy[i], out Object m)) copy[i] = m;
                        f.SetValue(c, copy);
                    }
                }
        }

        // Makes child a child of parent keeping its local values (for building trees).
        internal static void Attach(Transform child, Transform parent)
        {
            roots.Remove(child.gameObject);
            child.parentTransform = parent;
            parent.children.Add(child);
        }

        // The world-space box around a local box of the given centre and size.
        internal static Bounds WorldBox(Transform t, Vector3 center, Vector3 size)
        {
            Vector3 min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue), max = -min;
            for (int i = 0; i < 8; i++)
            {
                Vector3 corner = center + Vector3.Scale(size / 2, new Vector3((i & 1) == 0 ? -1 : 1, (i & 2) == 0 ? -1 : 1, (i & 4) == 0 ? -1 : 1));
                Vector3 p = t.TransformPoint(corner);
                min = new Vector3(Math.Min(min.x, p.x), Math.Min(min.y, p.y), Math.Min(min.z, p.z));
                max = new Vector3(Math.Max(max.x, p.x), Math.Max(max.y, p.y), Math.Max(max.z, p.z));
            }
            return new Bounds((min + max) / 2, max - min);
        }
    }
}
