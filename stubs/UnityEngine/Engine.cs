// Stand-in for the engine's player loop: the one entry point that runs frames, the life cycle by
// reflection, coroutines, Invoke timers, deferred Destroy and scene loading.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Collider2D> colliders = new List<Collider2D>();
        internal static readonly List<Rigidbody2D> bodies = new List<Rigidbody2D>();
        internal static readonly List<Coroutine> routines = new List<Coroutine>();
        internal static readonly List<Call> invokes = new List<Call>();
        internal static readonly List<(Object obj, double at)> destroyQueue = new List<(Object, double)>();
        private static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
        internal static string pendingScene;

        /// <summary>Exceptions thrown by engine-called messages, coroutines and invokes (also printed).</summary>
        public static readonly List<Exception> Errors = new List<Exception>();

        /// <summary>The live root objects: the scene's and those kept by DontDestroyOnLoad.</summary>
        public static IReadOnlyList<GameObject> RootObjects => roots.ToArray();

        internal class Call
        {
            public MonoBehaviour owner;
            public string method;
            public double at;
            public int frame;
        }

        public static void RunFrame(float deltaTime)
        {
            Time.Advance(deltaTime);
            if (pendingScene != null) LoadPendingScene();
            for (int i = 0; i < behaviours.Count; i++)
            {
                MonoBehaviour b = behaviours[i];
                if (b.started || b.destroyed || !b.enabled || !b.gameObject.Running) continue;
                b.started = true;
                if (Send(b, "Start") is IEnumerator r) b.StartCoroutine(r);
            }
            // Physics is stepped once per rendered frame with that frame's deltaTime, and
            // FixedUpdate is never sent; Unity instead steps physics and FixedUpdate on a fixed
            // timestep, which can run several times or not at all in one frame.
            Physics2D.Simulate(Time.deltaTime);
            Broadcast("Update");
            // Any yielded value other than WaitForSeconds or a Coroutine, such as null or
            // WaitForEndOfFrame, resumes after Update of a later frame; Unity resumes
            // WaitForEndOfFrame at the end of the same frame.
            for (int i = 0, n = routines.Count; i < n; i++)
            {
                Coroutine c = routines[i];
                if (c.done) continue;
                if (c.owner.destroyed || !c.owner.gameObject.Running) c.done = true;
                else if (c.frame < Time.frameCount && (c.wait is WaitForSeconds ? Time.now >= c.resumeAt - 1e-6 : !(c.wait is Coroutine d) || d.done)) Step(c);
            }
            routines.RemoveAll(c => c.done);
            foreach (Call c in invokes.ToArray())
            {
                if (c.frame >= Time.frameCount || Time.now < c.at - 1e-6) continue;
                invokes.Remove(c);
                if (!c.owner.destroyed) Send(c.owner, c.method, null, true);
            }
            Broadcast("LateUpdate");
            Gizmos.Begin();
            // OnDrawGizmos goes to every enabled behaviour on a running object every frame,
            // whether or not it has started; Unity calls it only in the editor, when gizmos are
            // drawn.
            Broadcast("OnDrawGizmos", false);
            Predicate<(Object obj, double at)> isDue = d => d.at <= Time.now + 1e-6;
            for (int pass = 0; pass < 10; pass++)
            {
                var due = destroyQueue.FindAll(isDue);
                if (due.Count == 0) break;
                destroyQueue.RemoveAll(isDue);
                due.ForEach(d => DestroyNow(d.obj));
            }
            behaviours.RemoveAll(b => b.destroyed);
            colliders.RemoveAll(c => c.destroyed);
            bodies.RemoveAll(b => b.destroyed);
            Input.EndFrame();
        }

        public static void Reset()
        {
            foreach (GameObject r in roots.ToArray())
            {
                DestroyNow(r);
            }
            roots.Clear();
            behaviours.Clear();
            colliders.Clear();
            bodies.Clear();
            routines.Clear();
            invokes.Clear();
            destroyQueue.Clear();
            pendingScene = null;
            SceneManagement.SceneManager.active = "";
            Time.Reset();
            Input.Reset();
            Resources.cache.Clear();
            PlayerPrefs.loadedFrom = null;
            Physics2D.contacts.Clear();
            Gizmos.Begin();
            Errors.Clear();
        }

        private static void LoadPendingScene()
        {
            string name = pendingScene;
            pendingScene = null;
            foreach (GameObject r in roots.Where(r => !r.keep).ToArray())
            {
                DestroyNow(r);
            }
            SceneManagement.SceneManager.active = name;
            Enter(Loader.LoadScene(name));
        }

        private static void Broadcast(string message, bool mustStart = true)
        {
            for (int i = 0, n = behaviours.Count; i < n; i++)
            {
                MonoBehaviour b = behaviours[i];
                if ((b.started || !mustStart) && !b.destroyed && b.enabled && b.gameObject.Running) Send(b, message);
            }
        }

        internal static IEnumerable<GameObject> LiveObjects() => roots.ToArray().SelectMany(r => r.Walk());

        internal static MethodInfo FindMethod(Type type, string name, int argc)
        {
            if (methods.TryGetValue((type, name, argc), out MethodInfo found)) return found;
            for (Type t = type; t != null && found == null; t = t.BaseType)
            {
                found = t.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == argc);
            }
            return methods[(type, name, argc)] = found;
        }

        /// <summary>Calls the most derived method of that name (with the argument if it takes one).</summary>
        internal static object Send(object target, string name, object arg = null, bool required = false)
        {
            MethodInfo m = (arg == null ? null : FindMethod(target.GetType(), name, 1)) ?? FindMethod(target.GetType(), name, 0);
            if (m == null)
            {
                if (required) Debug.LogError("Trying to Invoke method: " + target.GetType().Name + "." + name + " couldn't be called.");
                return null;
            }
            try
            {
                return m.Invoke(target, m.GetParameters().Length == 0 ? null : new[] { arg });
            }
            catch (TargetInvocationException e)
            {
                Report(e.InnerException);
                return null;
            }
        }

        private static void Report(Exception e)
        {
            Errors.Add(e);
            Debug.LogException(e);
        }

        internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator routine, string method)
        {
            var c = new Coroutine { owner = owner, routine = routine, method = method };
            if (!owner.gameObject.Running)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                c.done = true;
                return c;
            }
            routines.Add(c);
            Step(c);
            return c;
        }

        private static void Step(Coroutine c)
        {
            try
            {
                c.done = !c.routine.MoveNext();
            }
            catch (Exception e)
            {
                c.done = true;
                Report(e);
            }
            if (c.done) return;
            c.wait = c.routine.Current;
            c.frame = Time.frameCount;
            if (c.wait is WaitForSeconds w) c.resumeAt = Time.now + w.seconds;
            if (c.wait is IEnumerator inner) c.wait = StartRoutine(c.owner, inner, null);
        }

        internal static void StopRoutines(Func<Coroutine, bool> match)
        {
            foreach (Coroutine c in routines.Where(match))
            {
                c.done = true;
            }
        }

        /// <summary>Runs a change of the hierarchy, then Awake/OnEnable or OnDisable on every object it (de)activated.</summary>
        internal static void Shift(GameObject[] tops, Action change)
        {
            var before = tops.SelectMany(t => t.Walk()).Select(g => (g, g.Running)).ToList();
            change();
            foreach (var (g, was) in before)
            {
                if (was == g.Running) continue;
                foreach (Behaviour b in g.components.OfType<Behaviour>().ToArray())
                {
                    if (b.destroyed || g.Running != !was) continue;
                    if (was)
                    {
                        if (b.enabled && b.awake) Send(b, "OnDisable");
                        StopRoutines(c => c.owner == b);
                    }
                    else Wake(b);
                }
            }
        }

        internal static void Enter(IEnumerable<GameObject> tops)
        {
            GameObject[] all = tops.ToArray();
            Shift(all, () => Array.ForEach(all, Mark));
        }

        /// <summary>Puts an object and its children into the scene (idempotent).</summary>
        internal static void Mark(GameObject top)
        {
            foreach (GameObject g in top.Walk())
            {
                if (g.inScene) continue;
                g.inScene = true;
                g.components.ForEach(Register);
            }
            if (top.transform.parent == null && !roots.Contains(top)) roots.Add(top);
        }

        private static void Register(Component c)
        {
            if (c is MonoBehaviour mb) behaviours.Add(mb);
            if (c is Collider2D col) colliders.Add(col);
            if (c is Rigidbody2D rb) bodies.Add(rb);
        }

        internal static void Added(Component c)
        {
            Register(c);
            if (c is Behaviour b && c.gameObject.Running) Wake(b);
        }

        /// <summary>Awake once, then OnEnable if the behaviour is enabled and its object still runs.</summary>
        private static void Wake(Behaviour b)
        {
            if (!b.awake)
            {
                b.awake = true;
                Send(b, "Awake");
            }
            if (b.enabled && b.gameObject.Running) Send(b, "OnEnable");
        }

        internal static void DestroyNow(Object obj)
        {
            // Destroying a Transform is silently ignored here, whereas Unity logs an error and
            // leaves the component in place.
            if (obj is null || obj.destroyed || obj is Transform) return;
            if (obj is Component comp)
            {
                Retire(new[] { comp }, comp.gameObject.Running);
                comp.gameObject.components.Remove(comp);
                return;
            }
            if (!(obj is GameObject go))
            {
                obj.destroyed = true;
                return;
            }
            var all = go.Walk().ToList();
            bool[] running = all.Select(g => g.Running).ToArray();
            for (int i = 0; i < all.Count; i++)
            {
                foreach (Behaviour b in all[i].components.OfType<Behaviour>().ToArray())
                {
                    if (running[i] && b.enabled && b.awake) Send(b, "OnDisable");
                }
            }
            all.ForEach(g => Retire(g.components.ToArray(), false));
            if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
            roots.Remove(go);
            all.ForEach(g => g.destroyed = true);
        }

        private static void Retire(Component[] comps, bool running)
        {
            foreach (Component c in comps)
            {
                if (c is Behaviour b)
                {
                    if (running && b.enabled && b.awake) Send(b, "OnDisable");
                    if (b.awake) Send(b, "OnDestroy");
                }
                c.destroyed = true;
                StopRoutines(r => r.owner == c);
                invokes.RemoveAll(r => r.owner == c);
            }
        }
    }
}
