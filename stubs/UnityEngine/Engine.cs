// Stand-in for the Unity player loop: the host side that the example and tests drive (scenes in
// build order, frames, messages, coroutines, Invoke, triggers, input, printed lines).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public const float Step = 0.02f;
        public static readonly List<(string name, Action build)> Scenes = new List<(string, Action)>();
        public static readonly List<string> Printed = new List<string>();
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Pending> invokes = new List<Pending>();
        static readonly List<(float due, Action action)> later = new List<(float, Action)>();
        static readonly List<MonoBehaviour> toWake = new List<MonoBehaviour>();
        static readonly HashSet<(Object, Object)> touching = new HashSet<(Object, Object)>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        internal static readonly HashSet<string> keys = new HashSet<string>();
        internal static bool building;
        internal static int loadedLevel;
        static int pendingLoad = -1;
        internal static AsyncOperation loading;

        internal class Pending { public MonoBehaviour owner; public string method; public float due; }

        public static void Print(string line)
        {
            Printed.Add(line);
            Console.WriteLine(line);
        }

        /// <summary>Everything back to a fresh start: no objects, prefs in memory, time at 0.</summary>
        public static void Reset()
        {
            foreach (var c in objects.SelectMany(o => o.components.Append<Object>(o))) c.destroyed = true;
            objects.Clear(); behaviours.Clear(); coroutines.Clear(); invokes.Clear(); later.Clear(); touching.Clear(); keys.Clear();
            Printed.Clear();
            PlayerPrefs.Open(null);
            Time.Restart();
            Application.platform = RuntimePlatform.LinuxPlayer;
            pendingLoad = -1; loading = null;
        }

        public static void AddScene(string name, Action build) { Scenes.Add((name, build)); }
        internal static int SceneIndex(string name) { return Scenes.FindIndex(s => s.name == name); }
        internal static void RequestLoad(int index) { pendingLoad = index; }

        /// <summary>Unloads every object not kept across loads, then builds the scene.</summary>
        public static void Load(int index)
        {
            foreach (var o in objects.Where(o => o.transform.parent == null && !o.keep).ToArray()) Destroy(o);
            loadedLevel = index;
            RenderSettings.Reset();
            Build(Scenes[index].build);
        }

        /// <summary>Runs a builder as a scene load does: Awake and OnEnable once all its objects are made.</summary>
        public static void Build(Action build)
        {
            building = true;
            try { build(); } finally { building = false; }
            var woken = toWake.ToArray();
            toWake.Clear();
            foreach (var b in woken) if (!b.destroyed && b.gameObject.activeInHierarchy) Wake(b);
        }

        static void Destroy(GameObject root)
        {
            if (root.activeInHierarchy) Activation(root, false);
            foreach (var t in All(root.transform))
            {
                foreach (var b in t.gameObject.components.OfType<MonoBehaviour>().Where(b => b.awoken).ToArray()) Call(b, "OnDestroy");
                t.gameObject.destroyed = true;
                foreach (var c in t.gameObject.components) c.destroyed = true;
                objects.Remove(t.gameObject);
            }
            behaviours.RemoveAll(b => b.destroyed);
            coroutines.RemoveAll(c => c.owner.destroyed);
            invokes.RemoveAll(p => p.owner.destroyed);
        }

        static IEnumerable<Transform> All(Transform t) { return new[] { t }.Concat(t.children.ToArray().SelectMany(All)); }

        internal static IEnumerable<Component> Live() { return objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components); }

        internal static void Added(MonoBehaviour b)
        {
            behaviours.Add(b);
            if (building) toWake.Add(b);
            else if (b.gameObject.activeInHierarchy) Wake(b);
        }

        static void Wake(MonoBehaviour b)
        {
            if (!b.awoken) { b.awoken = true; Call(b, "Awake"); }
            if (b.enabled && b.gameObject.activeInHierarchy) Call(b, "OnEnable");
        }

        internal static void Activation(GameObject go, bool on)
        {
            if (building) return;
            foreach (var b in go.components.OfType<MonoBehaviour>().ToArray())
                if (on) Wake(b);
                else
                {
                    if (b.enabled && b.awoken) Call(b, "OnDisable");
                    b.StopAllCoroutines();
                }
            foreach (var child in go.transform.children.ToArray())
                if (child.gameObject.activeSelf) Activation(child.gameObject, on);
        }

        internal static void Enabled(MonoBehaviour b, bool on)
        {
            if (on) Wake(b);
            else Call(b, "OnDisable");
        }

        internal static MethodInfo Method(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out var found)) return found;
            for (var t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                found = t.GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length <= 1);
            return methods[(type, name)] = found;
        }

        /// <summary>Calls a message by name, public or private; an IEnumerator result runs as a coroutine.</summary>
        internal static bool Call(MonoBehaviour b, string name, object arg = null)
        {
            var m = Method(b.GetType(), name);
            if (m == null) return false;
            try
            {
                var result = m.Invoke(b, m.GetParameters().Length == 0 ? null : new[] { arg });
                if (result is IEnumerator routine) b.StartCoroutine(routine);
            }
            catch (TargetInvocationException e) { Print("Exception: " + e.InnerException); }
            return true;
        }

        /// <summary>Calls back after that many unscaled seconds (services that answer later).</summary>
        public static void Later(float seconds, Action action) { later.Add((Time.unscaledTime + seconds, action)); }

        public static void Press(string key) { keys.Add(key.ToLowerInvariant()); }

        public static void Run(float seconds)
        {
            for (int i = 0, n = (int)Math.Round(seconds / Step); i < n; i++) Frame();
        }

        public static void Frame()
        {
            Time.Advance(Step);
            GUI.labels.Clear();
            // One FixedUpdate is sent per frame, where Unity may send it zero or several times in
            // a frame, depending on its fixed timestep.
            Send("FixedUpdate");
            Triggers();
            Send("Update");
            foreach (var agent in Live().OfType<AI.NavMeshAgent>().Where(a => a.enabled).ToArray()) agent.Move();
            foreach (var c in coroutines.ToArray())
                if (!c.done && c.Ready()) c.Step();
            coroutines.RemoveAll(c => c.done);
            foreach (var p in invokes.Where(p => p.due <= Time.time).OrderBy(p => p.due).ToArray())
                if (invokes.Remove(p)) Call(p.owner, p.method);
            foreach (var l in later.Where(l => l.due <= Time.unscaledTime).ToArray())
            {
                later.Remove(l);
                try { l.action(); }
                catch (Exception e) { Print("Exception: " + e); }
            }
            Send("LateUpdate");
            Send("OnGUI");
            keys.Clear();
            // An async load gains a quarter of progress each frame, so it is done within four
            // frames and the scene loads at that frame's end; Unity's progress follows the real
            // load.
            if (loading != null && (loading.progress = Math.Min(1f, loading.progress + 0.25f)) >= 1f)
            {
                loading.isDone = true;
                pendingLoad = loading.scene;
                loading = null;
            }
            if (pendingLoad >= 0)
            {
                int index = pendingLoad;
                pendingLoad = -1;
                Load(index);
            }
        }

        /// <summary>Start runs once, before the first of a behaviour's frame messages.</summary>
        static void Send(string message)
        {
            for (bool more = true; more;)
            {
                more = false;
                foreach (var b in behaviours.ToArray())
                    if (!b.started && b.awoken && b.enabled && !b.destroyed && b.gameObject.activeInHierarchy)
                    {
                        b.started = more = true;
                        Call(b, "Start");
                    }
            }
            foreach (var b in behaviours.ToArray())
                if (b.started && b.enabled && !b.destroyed && b.gameObject.activeInHierarchy) Call(b, message);
        }

        /// <summary>Boxes that overlap send Enter when they start touching and Exit when they part.</summary>
        static void Triggers()
        {
            // Any two enabled colliders of the same kind that overlap send trigger messages, with
            // no isTrigger flag or Rigidbody needed as in Unity; boxes are axis-aligned and ignore
            // rotation and scale, and colliders other than boxes have zero size.
            var boxes = Live().OfType<Behaviour>().Where(c => c.enabled && (c is Collider || c is Collider2D)).ToArray();
            var now = new HashSet<(Object, Object)>();
            for (int i = 0; i < boxes.Length; i++)
                for (int j = i + 1; j < boxes.Length; j++)
                    if ((boxes[i] is Collider) == (boxes[j] is Collider) && Overlap(boxes[i], boxes[j])) now.Add((boxes[i], boxes[j]));
            foreach (var pair in now.Except(touching)) Touch(pair, "Enter");
            foreach (var pair in touching.Except(now).ToArray())
                if (On(pair.Item1) && On(pair.Item2)) Touch(pair, "Exit");
            touching.Clear();
            touching.UnionWith(now);
        }

        static bool On(Object o) { return o is Behaviour b && b.enabled && !b.destroyed && b.gameObject.activeInHierarchy; }

        static void Touch((Object a, Object b) pair, string phase)
        {
            var a = (Component)pair.a;
            var b = (Component)pair.b;
            string message = "OnTrigger" + phase + (a is Collider ? "" : "2D");
            foreach (var m in a.gameObject.components.OfType<MonoBehaviour>().ToArray()) Call(m, message, b);
            foreach (var m in b.gameObject.components.OfType<MonoBehaviour>().ToArray()) Call(m, message, a);
        }

        static bool Overlap(Component a, Component b)
        {
            Vector3 sa = Size(a), sb = Size(b), d = a.transform.position - b.transform.position;
            return Math.Abs(d.x) * 2 < sa.x + sb.x && Math.Abs(d.y) * 2 < sa.y + sb.y && (a is Collider2D || Math.Abs(d.z) * 2 < sa.z + sb.z);
        }

        static Vector3 Size(Component c) { return c is BoxCollider box ? box.size : c is BoxCollider2D flat ? (Vector3)flat.size : Vector3.zero; }
    }

    public class YieldInstruction { }

    public class Coroutine : YieldInstruction
    {
        internal IEnumerator routine;
        internal MonoBehaviour owner;
        internal bool done;
        float resumeAt;

        internal bool Ready()
        {
            switch (routine.Current)
            {
                case WaitForSeconds w: return Time.time >= resumeAt;
                case WaitUntil u: return u.predicate();
                case Coroutine c: return c.done;
                // An AsyncOperation also falls here, so the routine goes on the next frame, where
                // Unity waits until the load is done.
                default: return true;
            }
        }

        internal void Step()
        {
            try
            {
                if (!routine.MoveNext()) done = true;
                else if (routine.Current is WaitForSeconds w) resumeAt = Time.time + w.seconds;
            }
            catch (Exception e)
            {
                done = true;
                Engine.Print("Exception: " + e);
            }
        }
    }

    public class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class WaitUntil : YieldInstruction
    {
        internal Func<bool> predicate;
        public WaitUntil(Func<bool> predicate) { this.predicate = predicate; }
    }

    public class AsyncOperation : YieldInstruction
    {
        internal int scene;
        public bool isDone { get; internal set; }
        public float progress { get; internal set; }
    }
}
