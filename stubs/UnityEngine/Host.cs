// Stand-in for the Unity engine, written here: the player loop. It keeps the objects, sends the
// script messages, runs coroutines, copies prefabs and loads scenes. Host is the stand-in's own
// public class: the host registers scene builders by name and runs frames with it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Component> components = new List<Component>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<Invocation> invocations = new List<Invocation>();
        static readonly List<KeyValuePair<Object, double>> destroys = new List<KeyValuePair<Object, double>>();
        static readonly List<Action> loads = new List<Action>();
        static readonly Dictionary<string, MethodInfo> messages = new Dictionary<string, MethodInfo>();
        static List<GameObject> building;
        static int hold;

        internal static double time;
        internal static int frameCount, fixedStepCount;
        internal static Touch[] touches = new Touch[0];

        class Invocation
        {
            public MonoBehaviour owner;
            public string method;
            public double next;
            public float rate;
        }

        /// <summary>Exceptions the scripts threw, logged as Unity logs them.</summary>
        public static int ErrorCount { get; private set; }

        internal static IEnumerable<GameObject> Objects { get { return objects.ToList(); } }

        public static void AddScene(string name, Action build) { scenes[name] = build; }

        /// <summary>Forgets every object and all state kept by the stand-in, as a new start.</summary>
        public static void Reset()
        {
            foreach (var go in objects) go.destroyed = true;
            foreach (var c in components) c.destroyed = true;
            objects.Clear(); components.Clear(); coroutines.Clear(); invocations.Clear();
            destroys.Clear(); loads.Clear();
            building = null; hold = 0;
            time = 0; frameCount = 0; fixedStepCount = 0; touches = new Touch[0];
            Time.timeScale = 1; Time.deltaTime = 0; Time.timeSinceLevelLoad = 0;
            Application.loadedLevelName = null;
            AudioListener.volume = 1; AudioListener.pause = false;
            PlayerPrefs.Forget();
            Physics2D.Reset();
            Random.Reset();
            ErrorCount = 0;
        }

        /// <summary>Loads the first scene at once, as the player does at start.</summary>
        public static void Start(string scene) { Load(scene, false, null); }

        /// <summary>Runs frames for that many seconds of frames, however Time.timeScale stands.</summary>
        public static void Run(float seconds)
        {
            int frames = (int)Math.Round(seconds / Time.fixedDeltaTime);
            for (int i = 0; i < frames; i++) Frame();
        }

        /// <summary>A touch on that object (or on nothing) for one frame.</summary>
        public static void Touch(GameObject target)
        {
            touches = new[] { new Touch { fingerId = 0, target = target } };
            Frame();
            touches = new Touch[0];
        }

        /// <summary>Draws every active component's gizmos once, as the editor's scene view does.</summary>
        public static void DrawGizmos()
        {
            foreach (var c in components.ToList())
                if (!c.destroyed && c.owner.activeInHierarchy) Send(c, "OnDrawGizmos");
        }

        public static void Frame()
        {
            frameCount++;
            // Each frame lasts exactly Time.fixedDeltaTime scaled by Time.timeScale, and while
            // timeScale is above zero it runs exactly one FixedUpdate and physics step. Unity's
            // frames take real time and may run no fixed step or several. With fixedDeltaTime 0.02
            // and timeScale 0.5, deltaTime here is 0.01, yet every frame still runs one
            // FixedUpdate.
            Time.deltaTime = Time.fixedDeltaTime * Time.timeScale;
            time += Time.deltaTime;
            Time.timeSinceLevelLoad += Time.deltaTime;

            foreach (var c in components.ToList())
            {
                if (c.destroyed || !c.enabledFired || c.started) continue;
                c.started = true;
                var routine = Send(c, "Start") as IEnumerator;
                if (routine != null) StartCoroutine((MonoBehaviour)c, routine);
            }
            if (Time.timeScale > 0)
            {
                Broadcast("FixedUpdate");
                Physics2D.Step();
                fixedStepCount++;
                foreach (var co in coroutines.ToList())
                    if (co.wait is WaitForFixedUpdate && co.fixedStep < fixedStepCount) Step(co);
            }
            Broadcast("Update");
            foreach (var co in coroutines.ToList())
                if (!co.done && Due(co)) Step(co);
            foreach (var inv in invocations.ToList())
            {
                if (inv.owner.destroyed) { invocations.Remove(inv); continue; }
                if (time + 1e-6 < inv.next || !inv.owner.owner.activeInHierarchy) continue;
                inv.next += inv.rate;
                Send(inv.owner, inv.method);
            }
            Broadcast("LateUpdate");
            EndOfFrame();
        }

        static bool Due(Coroutine co)
        {
            if (co.wait is WaitForFixedUpdate) return false;
            var nested = co.wait as Coroutine;
            if (nested != null) return nested.done;
            var op = co.wait as AsyncOperation;
            if (op != null) return op.isDone;
            // Any yield value not handled above, null included, resumes in the first coroutine
            // pass after Update in a later frame, once any WaitForSeconds time has passed. A
            // WaitForEndOfFrame would therefore also wait until the next frame, whereas Unity
            // resumes it at the end of the same frame.
            return frameCount > co.frame && time + 1e-6 >= co.resumeAt;
        }

        static void Broadcast(string message)
        {
            foreach (var c in components.ToList())
                if (!c.destroyed && c.enabledFired && c.started) Send(c, message);
        }

        static void EndOfFrame()
        {
            DestroyDue();
            var pending = loads.ToList();
            loads.Clear();
            foreach (var load in pending) load();
            DestroyDue();
        }

        static void DestroyDue()
        {
            var due = destroys.Where(d => d.Value <= time + 1e-6).ToList();
            foreach (var d in due)
            {
                destroys.Remove(d);
                if (d.Key is GameObject) DestroyNow((GameObject)d.Key); else DestroyComponent((Component)d.Key);
            }
        }

        // ---- scenes ----

        /// <summary>A scene load asked for later in the frame replaces the ones asked for before it.</summary>
        internal static void QueueLoad(string name, bool additive, AsyncOperation op)
        {
            if (!additive) loads.Clear();
            loads.Add(() => Load(name, additive, op));
        }

        static void Load(string name, bool additive, AsyncOperation op)
        {
            Action build;
            if (name == null || !scenes.TryGetValue(name, out build))
            {
                Debug.LogError("Scene '" + name + "' couldn't be loaded: no builder has that name.");
                return;
            }
            if (!additive)
            {
                foreach (var root in objects.Where(o => o.transform.parent == null && !o.keepOnLoad).ToList())
                    DestroyNow(root);
                Application.loadedLevelName = name;
                Time.timeSinceLevelLoad = 0;
            }
            Console.WriteLine("[scene] " + name + (additive ? " added" : " loaded"));
            var built = building = new List<GameObject>();
            hold++;
            try { build(); }
            finally { hold--; building = null; }
            foreach (var go in built)
                if (!go.destroyed && !go.woken && go.activeInHierarchy) Wake(go);
            if (op != null) op.isDone = true;
        }

        // ---- objects and components ----

        internal static void Register(GameObject go)
        {
            objects.Add(go);
            if (building != null) building.Add(go);
        }

        internal static void Attach(GameObject go, Component c)
        {
            c.owner = go;
            go.components.Add(c);
            components.Add(c);
        }

        internal static Component AddComponent(GameObject go, Type type)
        {
            foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (!req.m_Type0.IsAbstract && go.GetComponent(req.m_Type0) == null) AddComponent(go, req.m_Type0);
            var c = (Component)Activator.CreateInstance(type, true);
            Attach(go, c);
            if (hold == 0 && go.activeInHierarchy)
            {
                if (go.woken) Activate(c); else Refresh(go);
            }
            return c;
        }

        internal static IEnumerable<Object> FindAll(Type type)
        {
            return objects.Where(o => o.activeInHierarchy).ToList()
                .SelectMany(o => o.components.Where(c => !c.destroyed && type.IsInstanceOfType(c)).ToArray());
        }

        internal static void DontDestroyOnLoad(Object target)
        {
            var go = target as GameObject ?? ((Component)target).gameObject;
            if (go.transform.parent != null) Debug.LogWarning("DontDestroyOnLoad only works for root GameObjects.");
            else go.keepOnLoad = true;
        }

        /// <summary>Wakes or puts to sleep the object and its children as their active state changed.</summary>
        internal static void Refresh(GameObject go)
        {
            if (hold > 0 || go.destroyed) return;
            bool active = go.activeInHierarchy;
            if (active && !go.woken) Wake(go);
            else if (!active && go.woken)
            {
                go.woken = false;
                foreach (var c in go.components.ToList()) Deactivate(c);
            }
            foreach (var child in go.transform.children.ToList()) Refresh(child.gameObject);
        }

        static void Wake(GameObject go)
        {
            go.woken = true;
            foreach (var c in go.components.ToList())
            {
                if (!go.activeInHierarchy) break;
                if (!c.destroyed) Activate(c);
            }
        }

        static void Activate(Component c)
        {
            if (!c.awakened)
            {
                c.awakened = true;
                Send(c, "Awake");
            }
            if (c.IsEnabled && !c.enabledFired && !c.destroyed && c.owner.activeInHierarchy)
            {
                c.enabledFired = true;
                Send(c, "OnEnable");
            }
        }

        static void Deactivate(Component c)
        {
            coroutines.RemoveAll(co => co.owner == (object)c);
            if (!c.enabledFired) return;
            c.enabledFired = false;
            Send(c, "OnDisable");
        }

        internal static void EnabledChanged(Behaviour b)
        {
            if (hold > 0 || b.owner == null || !b.owner.woken) return;
            if (b.enabled) Activate(b);
            else if (b.enabledFired)
            {
                b.enabledFired = false;
                Send(b, "OnDisable");
            }
        }

        internal static void Destroy(Object obj, float t)
        {
            if ((object)obj == null || obj.destroyed) return;
            if (obj is Transform) { Debug.LogError("Can't destroy a Transform."); return; }
            destroys.Add(new KeyValuePair<Object, double>(obj, time + t));
        }

        static void DestroyNow(GameObject root)
        {
            if (root.destroyed) return;
            var tree = new List<GameObject>();
            Collect(root, tree);
            foreach (var go in tree)
                foreach (var c in go.components.ToList()) Deactivate(c);
            foreach (var go in tree)
                foreach (var c in go.components.ToList())
                    if (c.awakened) Send(c, "OnDestroy");
            if (root.transform.parent != null) root.transform.parent.children.Remove(root.transform);
            foreach (var go in tree)
            {
                go.destroyed = true;
                go.woken = false;
                foreach (var c in go.components) { c.destroyed = true; components.Remove(c); }
                objects.Remove(go);
            }
        }

        static void Collect(GameObject go, List<GameObject> tree)
        {
            tree.Add(go);
            foreach (var child in go.transform.children) Collect(child.gameObject, tree);
        }

        static void DestroyComponent(Component c)
        {
            if (c.destroyed) return;
            Deactivate(c);
            if (c.awakened) Send(c, "OnDestroy");
            c.destroyed = true;
            c.owner.components.Remove(c);
            components.Remove(c);
        }

        // ---- messages ----

        /// <summary>
        /// Calls the message by name on the component's type or its base types, private ones
        /// included, with the argument when the method takes one.
        /// </summary>
        internal static object Send(Component c, string message, object arg = null)
        {
            var type = c.GetType();
            string key = type.FullName + ":" + message;
            MethodInfo method;
            if (!messages.TryGetValue(key, out method))
            {
                for (var t = type; t != null && method == null; t = t.BaseType)
                    method = t.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                        .FirstOrDefault(m => m.Name == message && m.GetParameters().Length <= 1);
                messages[key] = method;
            }
            if (method == null) return null;
            try
            {
                return method.Invoke(c, method.GetParameters().Length == 0 ? null : new[] { arg });
            }
            catch (TargetInvocationException e)
            {
                LogException(e.InnerException);
                return null;
            }
        }

        /// <summary>Sends a physics message to every script on the collider's object.</summary>
        internal static void SendToObject(Component collider, string message, object arg)
        {
            foreach (var c in collider.gameObject.components.ToList())
                if (!c.destroyed && c.awakened) Send(c, message, arg);
        }

        static void LogException(Exception e)
        {
            ErrorCount++;
            Console.Error.WriteLine(e);
        }

        // ---- coroutines and invokes ----

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (!owner.owner.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var co = new Coroutine { owner = owner, routine = routine };
            coroutines.Add(co);
            Step(co);
            return co;
        }

        internal static void StopCoroutine(Coroutine co)
        {
            co.done = true;
            coroutines.Remove(co);
        }

        static void Step(Coroutine co)
        {
            if (!coroutines.Contains(co)) return;
            bool more;
            try { more = co.routine.MoveNext(); }
            catch (Exception e) { LogException(e); more = false; }
            if (!more)
            {
                co.done = true;
                coroutines.Remove(co);
                return;
            }
            co.wait = co.routine.Current;
            co.frame = frameCount;
            co.fixedStep = fixedStepCount;
            var seconds = co.wait as WaitForSeconds;
            co.resumeAt = seconds != null ? time + seconds.seconds : 0;
        }

        internal static void InvokeRepeating(MonoBehaviour owner, string method, float delay, float rate)
        {
            invocations.Add(new Invocation { owner = owner, method = method, next = time + delay, rate = rate });
        }

        // ---- copies ----

        internal static T Instantiate<T>(T original, Vector3? position, Quaternion? rotation) where T : Object
        {
            var source = original as GameObject ?? ((Component)(Object)original).gameObject;
            var map = new Dictionary<Object, Object>();
            hold++;
            GameObject copy;
            try
            {
                copy = CopyTree(source, null, map);
                copy.name = source.name + "(Clone)";
                foreach (var pair in map.ToList())
                    if (pair.Key is Component && !(pair.Key is Transform)) CopyFields(pair.Key, pair.Value, map);
                if (position.HasValue) copy.transform.position = position.Value;
                if (rotation.HasValue) copy.transform.rotation = rotation.Value;
            }
            finally { hold--; }
            Refresh(copy);
            return (T)map[original];
        }

        static GameObject CopyTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(source.name) { tag = source.tag, layer = source.layer };
            copy.active = source.active;
            map[source] = copy;
            map[source.transform] = copy.transform;
            copy.transform.SetParent(parent, false);
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.rotation = source.transform.rotation;
            copy.transform.localScale = source.transform.localScale;
            foreach (var c in source.components.Where(c => !(c is Transform) && !c.destroyed))
            {
                var cc = (Component)Activator.CreateInstance(c.GetType(), true);
                Attach(copy, cc);
                map[c] = cc;
            }
            foreach (var child in source.transform.children.ToList()) CopyTree(child.gameObject, copy.transform, map);
            return copy;
        }

        /// <summary>
        /// Copies the serialized fields: public or [SerializeField], not static, readonly,
        /// delegates or property backing fields.
        /// </summary>
        static void CopyFields(object source, object target, Dictionary<Object, Object> map)
        {
            for (var t = source.GetType(); t != null && t != typeof(Object); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    if (f.IsInitOnly || typeof(Delegate).IsAssignableFrom(f.FieldType) || f.Name.StartsWith("<")) continue;
                    // A private field without [SerializeField] is still copied when its declaring
                    // type is marked [Serializable]; Unity does not serialize such private fields,
                    // so its clone keeps what the constructor set.
                    if (!f.IsPublic && !f.IsDefined(typeof(SerializeField), false) && !t.IsDefined(typeof(SerializableAttribute), false)) continue;
                    f.SetValue(target, CopyValue(f.GetValue(source), map));
                }
        }

        static object CopyValue(object value, Dictionary<Object, Object> map)
        {
            if (value == null) return null;
            var obj = value as Object;
            if ((object)obj != null) { Object mapped; return map.TryGetValue(obj, out mapped) ? mapped : obj; }
            var d = value as Delegate;
            if (d != null)
            {
                Object target = d.Target as Object, mapped;
                return (object)target != null && map.TryGetValue(target, out mapped) ? Delegate.CreateDelegate(d.GetType(), mapped, d.Method) : d;
            }
            var type = value.GetType();
            var array = value as Array;
            if (array != null)
            {
                var copy = Array.CreateInstance(type.GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++) copy.SetValue(CopyValue(array.GetValue(i), map), i);
                return copy;
            }
            var list = value as IList;
            if (list != null && type.IsGenericType)
            {
                var copy = (IList)Activator.CreateInstance(type);
                foreach (var item in list) copy.Add(CopyValue(item, map));
                return copy;
            }
            if (type.IsDefined(typeof(SerializableAttribute), false) && !type.IsPrimitive && !type.IsEnum && type != typeof(string))
            {
                var copy = Activator.CreateInstance(type, true);
                CopyFields(value, copy, map);
                return copy;
            }
            // Any other value, such as a Dictionary or an instance of a class without
            // [Serializable], is handed over as the same reference, so the copy shares it with the
            // original. Unity does not serialize such fields and leaves the clone with what its
            // constructor and field initializers set.
            return value;
        }
    }
}
