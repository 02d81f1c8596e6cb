// Stand-in for the game engine (UnityEngine): the frame loop. `Engine` is a hook of this stand-in only (the
// real engine has no such class): the host drives frames with Step/Run and tests clear everything with Reset.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        class Timer { public MonoBehaviour owner; public string method; public float time, repeat; }
        static readonly List<Timer> timers = new List<Timer>();
        static readonly List<KeyValuePair<Object, float>> pendingDestroy = new List<KeyValuePair<Object, float>>();
        static readonly List<AsyncOperation> pendingOps = new List<AsyncOperation>();
        static int pendingIO;
        static bool inEndOfFrame;
        internal static string pendingLevel;
        internal static AsyncOperation pendingLevelOp;

        /// <summary>The host's part of the art (Links.cs): what it sets on a placeholder's component that no rule can
        /// tell (the entries of a list, a panel kept hidden), run before the rule links the rest.</summary>
        public static Action<Component> Art;
        /// <summary>The host's part of the art: a link field that the art leaves empty (null is what the code expects there).</summary>
        public static Func<System.Reflection.FieldInfo, bool> ArtUnset;

        /// <summary>One frame: Start for components not started, Update, Invoke timers, coroutines, LateUpdate, OnGUI,
        /// end-of-frame coroutines, deferred Destroy calls and a pending level load; Time advances by deltaTime.</summary>
        public static void Step(float deltaTime)
        {
            Time.unscaledDt = deltaTime; Time.dt = deltaTime * Time.timeScale;
            Time.t += Time.dt; Time.unscaledT += deltaTime; Time.realT += deltaTime; Time.frames++;
            // Behaviours are called in the order they registered, a fixed order that Unity does
            // not promise without execution-order settings. The array is taken once, so a
            // behaviour added during this Step waits for the next one.
            var list = behaviours.ToArray();
            foreach (var b in list)
                if (!b.destroyed && b.enableCalled && !b.started) { b.started = true; Call(b, "Start"); }
            foreach (var b in list)
                if (!b.destroyed && b.enableCalled && b.started) Call(b, "Update");
            RunTimers();
            RunCoroutines(false);
            foreach (var b in list)
                if (!b.destroyed && b.enableCalled && b.started) Call(b, "LateUpdate");
            // OnGUI runs once per Step here, while Unity may call it several times a frame, once
            // per GUI event such as layout, repaint or input.
            foreach (var b in list)
                if (!b.destroyed && b.enableCalled && b.started) Call(b, "OnGUI");
            GUI.EndFrame();
            inEndOfFrame = true;
            RunCoroutines(true);
            inEndOfFrame = false;
            foreach (var op in pendingOps.ToArray()) op.done = true;
            pendingOps.Clear();
            foreach (var p in pendingDestroy.ToArray())
                if (p.Value <= Time.t) { pendingDestroy.Remove(p); if (Object.Alive(p.Key)) DestroyNow(p.Key); }
            if (pendingLevel != null) Application.DoLoadLevel();
            objects.RemoveAll(o => o.destroyed);
            behaviours.RemoveAll(b => b.destroyed);
        }

        /// <summary>Runs frames of dt seconds for the given time. While a WWW request is under way each frame
        /// also waits dt in real time, so that an answer from the network can arrive.</summary>
        public static void Run(float seconds, float dt = 1f / 30f)
        {
            RunUntil(() => false, seconds, dt);
        }

        /// <summary>Runs frames until done() is true (checked after each frame) or maxSeconds of game time passed.</summary>
        public static bool RunUntil(Func<bool> done, float maxSeconds, float dt = 1f / 30f)
        {
            for (float t = 0f; t < maxSeconds - 1e-5f; t += dt)
            {
                Step(dt);
                if (done()) return true;
                if (pendingIO > 0) System.Threading.Thread.Sleep(Math.Max(1, (int)(dt * 1000)));
            }
            return done();
        }

        /// <summary>Network work under way (counted by WWW; other stand-ins may count theirs too).</summary>
        public static void BeginIO() { System.Threading.Interlocked.Increment(ref pendingIO); }
        public static void EndIO() { System.Threading.Interlocked.Decrement(ref pendingIO); }

        /// <summary>Destroys every object, clears timers, coroutines, loaded placeholders and Time (for tests).</summary>
        public static void Reset()
        {
            foreach (var go in objects.ToArray())
                if (!go.destroyed && go.transform.parent == null) DestroyNow(go);
            objects.Clear(); behaviours.Clear(); coroutines.Clear(); timers.Clear(); pendingDestroy.Clear(); pendingOps.Clear();
            pendingLevel = null; pendingLevelOp = null;
            Time.t = Time.dt = Time.unscaledT = Time.unscaledDt = Time.realT = 0f; Time.frames = 0; Time.timeScale = 1f;
            GameObject.ClearFinds(); Resources.ClearCache(); Application.ResetLevel();
        }

        // ---- registry
        internal static void Register(GameObject go) { objects.Add(go); }
        internal static void Register(Component c) { var b = c as MonoBehaviour; if (b != null) behaviours.Add(b); }
        internal static IEnumerable<GameObject> SceneObjects() { return objects.ToArray().Where(o => !o.destroyed && !o.IsAsset); }
        internal static IEnumerable<GameObject> AllObjects() { return objects.ToArray().Where(o => !o.destroyed); }
        internal static void AddPendingOp(AsyncOperation op) { pendingOps.Add(op); }

        // Awake / OnEnable / OnDisable as the active state of an object (and everything under it) changes.
        internal static void Refresh(GameObject go)
        {
            if (go.destroyed) return;
            foreach (var t in go.transform.Self())
                foreach (var c in t.gameObject.components.ToArray()) Refresh(c);
        }
        internal static void Refresh(Component c)
        {
            if (c.destroyed || c.go == null) return;
            bool active = c.go.activeInHierarchy;
            if (active && !c.awoken) { Links.Link(c); c.awoken = true; Call(c, "Awake"); if (c.destroyed) return; active = c.go.activeInHierarchy; }
            var b = c as Behaviour;
            if (b == null) return;
            bool want = active && b.enabled;
            if (want && !b.enableCalled) { b.enableCalled = true; Call(c, "OnEnable"); }
            else if (!want && b.enableCalled) { b.enableCalled = false; Call(c, "OnDisable"); }
            if (!active && c is MonoBehaviour) StopCoroutines((MonoBehaviour)c, x => true);
        }

        internal static void ScheduleDestroy(Object obj, float t) { pendingDestroy.Add(new KeyValuePair<Object, float>(obj, Time.t + t)); }
        internal static void DestroyNow(Object obj)
        {
            var go = obj as GameObject;
            if (go != null)
            {
                var all = go.transform.Self();
                foreach (var t in all)
                    foreach (var c in t.gameObject.components.ToArray())
                    {
                        var b = c as Behaviour;
                        if (b != null && b.enableCalled) { b.enableCalled = false; Call(c, "OnDisable"); }
                    }
                foreach (var t in all)
                    foreach (var c in t.gameObject.components.ToArray())
                        if (c.awoken && !(c is Transform)) { c.awoken = false; Call(c, "OnDestroy"); }
                if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
                foreach (var t in all)
                {
                    foreach (var c in t.gameObject.components) { c.destroyed = true; ForgetOwner(c as MonoBehaviour); }
                    t.gameObject.destroyed = true;
                }
                return;
            }
            var comp = obj as Component;
            if (comp != null)
            {
                if (comp is Transform) { Debug.LogError("Can't destroy Transform component of '" + comp.name + "'."); return; }
                var b = comp as Behaviour;
                if (b != null && b.enableCalled) { b.enableCalled = false; Call(comp, "OnDisable"); }
                if (comp.awoken) { comp.awoken = false; Call(comp, "OnDestroy"); }
                comp.destroyed = true;
                if (comp.go != null) comp.go.components.Remove(comp);
                ForgetOwner(comp as MonoBehaviour);
                return;
            }
            obj.destroyed = true;
        }
        static void ForgetOwner(MonoBehaviour b)
        {
            if (b == null) return;
            StopCoroutines(b, x => true);
            CancelInvoke(b, null);
        }

        // ---- reflection: Unity messages and SendMessage (private methods too, in base classes too)
        static readonly Dictionary<(Type, string, bool), MethodInfo> methodCache = new Dictionary<(Type, string, bool), MethodInfo>();
        internal static MethodInfo FindMethod(Type type, string name, bool withArg)
        {
            var key = (type, name, withArg);
            MethodInfo found;
            if (methodCache.TryGetValue(key, out found)) return found;
            MethodInfo zero = null, one = null;
            for (var t = type; t != null && t != typeof(Object); t = t.BaseType)
                foreach (var m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name != name || m.IsGenericMethodDefinition) continue;
                    int n = m.GetParameters().Length;
                    if (n == 0 && zero == null) zero = m;
                    else if (n == 1 && one == null) one = m;
                }
            found = withArg ? (one ?? zero) : (zero ?? one);
            methodCache[key] = found;
            return found;
        }
        static bool Invoke(Component c, MethodInfo m, object arg)
        {
            try
            {
                object[] args = null;
                if (m.GetParameters().Length == 1)
                {
                    var pt = m.GetParameters()[0].ParameterType;
                    if (arg == null && pt.IsValueType) arg = Activator.CreateInstance(pt);
                    else if (arg != null && !pt.IsInstanceOfType(arg)) arg = Convert.ChangeType(arg, pt);
                    args = new[] { arg };
                }
                var r = m.Invoke(c, args) as IEnumerator;
                if (r != null && c is MonoBehaviour) StartCoroutine((MonoBehaviour)c, r);
            }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
            catch (Exception e) { Debug.LogException(e); }
            return true;
        }
        internal static void Call(Component c, string name)
        {
            var m = FindMethod(c.GetType(), name, false);
            if (m != null && m.GetParameters().Length == 0) Invoke(c, m, null);
        }
        internal static bool Message(GameObject go, string name, object arg)
        {
            bool found = false;
            foreach (var c in go.components.ToArray())
            {
                if (c.destroyed) continue;
                var m = FindMethod(c.GetType(), name, arg != null);
                if (m != null) found |= Invoke(c, m, arg);
            }
            return found;
        }
        static readonly Dictionary<string, Type> typeCache = new Dictionary<string, Type>();
        internal static Type FindType(string name)
        {
            Type t;
            if (typeCache.TryGetValue(name, out t)) return t;
            foreach (var a in AppDomain.CurrentDomain.GetAssemblies())
            {
                try { t = a.GetTypes().FirstOrDefault(x => x.Name == name || x.FullName == name); } catch { }
                if (t != null) break;
            }
            return typeCache[name] = t;
        }

        // ---- coroutines
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine == null) return null;
            if (owner.destroyed || !owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var co = new Coroutine { owner = owner, routine = routine };
            coroutines.Add(co);
            Resume(co);
            return co;
        }
        static void Resume(Coroutine co)
        {
            bool more;
            try { more = co.routine.MoveNext(); }
            catch (Exception e) { Debug.LogException(e); more = false; }
            if (!more || co.done) { Finish(co); return; }
            Wait(co, co.routine.Current);
        }
        static void Wait(Coroutine co, object y)
        {
            co.readyFrame = Time.frames + 1; co.readyTime = 0f; co.endOfFrame = false; co.until = null;
            if (y is WaitForSeconds) co.readyTime = Time.t + ((WaitForSeconds)y).seconds;
            else if (y is WaitForEndOfFrame) { co.endOfFrame = true; co.readyFrame = inEndOfFrame ? Time.frames + 1 : Time.frames; }
            else if (y is Coroutine) { var child = (Coroutine)y; co.until = () => child.done; co.readyFrame = Time.frames; }
            else if (y is WWW) { var w = (WWW)y; co.until = () => w.isDone; co.readyFrame = Time.frames; }
            else if (y is AsyncOperation) { var op = (AsyncOperation)y; co.until = () => op.isDone; co.readyFrame = Time.frames; }
            else if (y is IEnumerator)
            {
                var child = StartCoroutine(co.owner, (IEnumerator)y);
                if (child != null) { co.until = () => child.done; co.readyFrame = Time.frames; }
            }
        }
        static void Finish(Coroutine co) { co.done = true; coroutines.Remove(co); }
        static void RunCoroutines(bool endOfFramePhase)
        {
            foreach (var co in coroutines.ToArray())
            {
                if (co.done || co.endOfFrame != endOfFramePhase) continue;
                if (Time.frames < co.readyFrame || Time.t < co.readyTime || (co.until != null && !co.until())) continue;
                Resume(co);
            }
        }
        internal static void StopCoroutines(MonoBehaviour owner, Func<Coroutine, bool> which)
        {
            foreach (var co in coroutines.ToArray())
                if (co.owner == (object)owner && which(co)) Finish(co);
        }

        // ---- Invoke timers
        internal static void AddInvoke(MonoBehaviour owner, string method, float time, float repeat)
        {
            timers.Add(new Timer { owner = owner, method = method, time = Time.t + time, repeat = repeat });
        }
        internal static void CancelInvoke(MonoBehaviour owner, string method)
        {
            timers.RemoveAll(t => t.owner == (object)owner && (method == null || t.method == method));
        }
        static void RunTimers()
        {
            foreach (var t in timers.ToArray())
            {
                if (t.time > Time.t || !timers.Contains(t)) continue;
                if (t.repeat < 0f) timers.Remove(t);
                else t.time += Math.Max(t.repeat, 1e-4f);
                if (t.owner.destroyed) { timers.Remove(t); continue; }
                var m = FindMethod(t.owner.GetType(), t.method, false);
                if (m == null) Debug.LogError("Trying to Invoke method: " + t.owner.GetType().Name + "." + t.method + " couldn't be called.");
                else Invoke(t.owner, m, null);
            }
        }
    }
}
