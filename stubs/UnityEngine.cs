// Stand-in for the Unity engine (namespace UnityEngine): the objects, components, life cycle,
// scenes, time and coroutines that the game's scripts use, written from how they call them.
// Engine is the player loop the host drives: it registers scenes, loads them and steps frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public class HideInInspector : Attribute { }

    public class Object
    {
        internal bool destroyed;
        static int lastId;
        readonly int id = ++lastId;
        string _name = "";
        public int GetInstanceID() => id;
        public virtual string name { get => _name; set => _name = value; }

        static bool Dead(Object o) => ReferenceEquals(o, null) || o.destroyed;
        public static bool operator ==(Object a, Object b) => Dead(a) || Dead(b) ? Dead(a) && Dead(b) : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !Dead(o);
        public override bool Equals(object o) => ReferenceEquals(this, o);
        public override int GetHashCode() => id;

        public static T FindObjectOfType<T>() where T : class
        {
            foreach (var go in Engine.objects.ToList())
                if (!go.destroyed && go.activeInHierarchy)
                    foreach (var c in go.components)
                        if (c is T t) return t;
            return null;
        }

        public static T[] FindObjectsOfType<T>() where T : class =>
            Engine.objects.ToList().Where(go => !go.destroyed && go.activeInHierarchy).SelectMany(go => go.components.OfType<T>()).ToArray();

        public static T Instantiate<T>(T original) where T : Object => (T)Engine.Clone(original);
        public static void DontDestroyOnLoad(Object o)
        {
            var go = o as GameObject ?? (o as Component)?.gameObject;
            // The root of the object's tree is kept, even when o sits on a child; Unity applies
            // DontDestroyOnLoad only to root objects and warns otherwise.
            if (go != null) go.transform.root.gameObject.kept = true;
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true, kept;
        public string tag = "Untagged";
        public Transform transform { get; }
        public GameObject gameObject => this;

        public GameObject(string name = "GameObject")
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            Engine.objects.Add(this);
        }

        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (active == value) return;
            bool was = activeInHierarchy;
            active = value;
            Engine.Changed(this, was);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            Engine.InitSerialized(c);
            components.Add(c);
            if (c is MonoBehaviour mb && activeInHierarchy && !Engine.building) Engine.Wake(mb);
            return c;
        }

        public T GetComponent<T>() where T : class => components.OfType<T>().FirstOrDefault();
        public bool TryGetComponent<T>(out T component) where T : class => (component = GetComponent<T>()) != null;
        /// <summary>
        /// Inactive children are searched too in this stub, while Unity's GetComponentInChildren
        /// with no argument only returns components on active objects.
        /// </summary>
        public T GetComponentInChildren<T>() where T : class =>
            GetComponent<T>() ?? transform.children.Select(ch => ch.gameObject.GetComponentInChildren<T>()).FirstOrDefault(x => x != null);

        /// <summary>Calls the named message method on every script of this object, as Unity does.</summary>
        public void SendMessage(string methodName, object value = null)
        {
            // A message no script answers is silently dropped here; Unity's SendMessage by default
            // logs an error when no receiver has the method.
            foreach (var mb in components.OfType<MonoBehaviour>().ToList())
                Engine.Call(mb, methodName, value, value != null);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public virtual Transform transform => gameObject?.transform;
        public override string name { get => gameObject?.name; set => gameObject.name = value; }
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }
        public T GetComponent<T>() where T : class => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        [SerializeField] bool _enabled = true;
        public bool enabled
        {
            get => _enabled;
            set
            {
                if (_enabled == value) return;
                _enabled = value;
                if (this is MonoBehaviour mb && mb.awoken && gameObject.activeInHierarchy)
                {
                    if (value) Engine.Call(mb, "OnEnable");
                    else Engine.Call(mb, "OnDisable");
                }
            }
        }
        public bool isActiveAndEnabled => enabled && gameObject != null && gameObject.activeInHierarchy;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;
        internal readonly List<Coroutine> coroutines = new List<Coroutine>();

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (gameObject != null && !gameObject.activeInHierarchy)
            {
                Debug.Log("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
                return null;
            }
            var co = new Coroutine(this, routine);
            coroutines.Add(co);
            co.Advance();
            return co;
        }
        public void StopAllCoroutines() { foreach (var c in coroutines) c.done = true; coroutines.Clear(); }
    }

    public sealed class Coroutine
    {
        readonly IEnumerator routine;
        float resumeAt;
        int frame;
        internal bool done;
        readonly MonoBehaviour owner;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine) { this.owner = owner; this.routine = routine; }

        /// <summary>A yield null resumes on the next frame, a WaitForSeconds once scaled time has passed.</summary>
        internal bool Ready => Engine.frame > frame && Time.time >= resumeAt;

        internal void Advance()
        {
            bool moved;
            try { moved = routine.MoveNext(); }
            catch (Exception e) { Engine.Report(owner, e); moved = false; }
            if (!moved)
            {
                done = true;
                owner.coroutines.Remove(this);
                return;
            }
            frame = Engine.frame;
            // Any yield value other than WaitForSeconds, such as a nested IEnumerator, a Coroutine
            // or an AsyncOperation, just resumes next frame here, whereas Unity waits for that
            // routine or operation to finish.
            resumeAt = routine.Current is WaitForSeconds w ? Time.time + w.seconds : 0;
        }
    }

    public class YieldInstruction { }
    public class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class AsyncOperation : YieldInstruction
    {
        internal string scene;
        public bool allowSceneActivation = true;
    }

    /// <summary>The player loop: scenes, frames, message calls and object copies.</summary>
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly Dictionary<(Type, string, bool), MethodInfo> methods = new Dictionary<(Type, string, bool), MethodInfo>();
        internal static bool building;
        internal static int frame;
        internal static AsyncOperation pending;
        /// <summary>Errors raised inside scripts; Unity logs them and goes on with the frame.</summary>
        public static readonly List<Exception> Errors = new List<Exception>();
        /// <summary>The physics step, run each frame before Update (the host sends contacts there).</summary>
        public static Action Physics;
        public static string SceneName { get; private set; }

        /// <summary>Fresh engine: no objects, no scenes, time at zero, PlayerPrefs read again.</summary>
        public static void Reset()
        {
            foreach (var go in objects.ToList()) DestroyTree(go);
            scenes.Clear();
            Errors.Clear();
            Physics = null;
            pending = null;
            frame = 0;
            SceneName = null;
            Time.Reset();
            Input.mousePosition = Vector3.zero;
            Application.openedURL = null;
            PlayerPrefs.Reload();
        }

        public static void RegisterScene(string name, Action build) => scenes[name] = build;

        public static void LoadScene(string name)
        {
            foreach (var go in objects.Where(o => o.transform.parent == null && !o.kept).ToList()) DestroyTree(go);
            SceneName = name;
            building = true;
            var before = objects.ToList();
            try { scenes[name](); }
            finally { building = false; }
            foreach (var go in objects.Except(before).Where(o => o.transform.parent == null).ToList())
                if (go.activeSelf && !go.destroyed) Activate(go);
        }

        /// <summary>One frame of dt seconds: physics, Start, Update, coroutines, then a pending scene switch.</summary>
        public static void Step(float dt = 1f / 60f)
        {
            frame++;
            Time.Advance(dt);
            Physics?.Invoke();
            var all = Behaviours();
            foreach (var mb in all)
                if (!mb.started && mb.isActiveAndEnabled && !mb.destroyed) { mb.started = true; Call(mb, "Start"); }
            // Only Start and Update are sent each frame; unlike Unity, this loop never calls
            // FixedUpdate or LateUpdate.
            foreach (var mb in all)
                if (mb.started && mb.isActiveAndEnabled && !mb.destroyed) Call(mb, "Update");
            foreach (var mb in Behaviours())
                foreach (var co in mb.coroutines.ToList())
                    if (!co.done && co.Ready && mb.gameObject.activeInHierarchy && !mb.destroyed) co.Advance();
            if (pending != null && pending.allowSceneActivation)
            {
                var scene = pending.scene;
                pending = null;
                LoadScene(scene);
            }
        }

        /// <summary>Steps frames of dt until seconds of unscaled time have passed.</summary>
        public static void Run(float seconds, float dt = 1f / 60f)
        {
            for (float t = 0; t < seconds - 1e-4f; t += dt) Step(dt);
        }

        static List<MonoBehaviour> Behaviours() =>
            objects.ToList().SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();

        internal static AsyncOperation LoadAsync(string scene) => pending = new AsyncOperation { scene = scene };

        internal static void Changed(GameObject go, bool wasActive)
        {
            bool now = go.activeInHierarchy;
            if (!wasActive && now) Activate(go);
            else if (wasActive && !now) Deactivate(go);
        }

        internal static void Activate(GameObject go)
        {
            if (building || go.destroyed || !go.activeInHierarchy) return;
            foreach (var mb in go.components.OfType<MonoBehaviour>().ToList())
                if (go.activeInHierarchy) Wake(mb);
            foreach (var ch in go.transform.children.ToList())
                if (ch.gameObject.activeSelf) Activate(ch.gameObject);
        }

        internal static void Wake(MonoBehaviour mb)
        {
            if (!mb.awoken) { mb.awoken = true; Call(mb, "Awake"); }
            if (mb.enabled && mb.gameObject.activeInHierarchy) Call(mb, "OnEnable");
        }

        static void Deactivate(GameObject go)
        {
            foreach (var mb in go.components.OfType<MonoBehaviour>().ToList())
            {
                if (mb.awoken && mb.enabled) Call(mb, "OnDisable");
                mb.StopAllCoroutines();
            }
            foreach (var ch in go.transform.children.ToList())
                if (ch.gameObject.activeSelf) Deactivate(ch.gameObject);
        }

        internal static void DestroyTree(GameObject go)
        {
            foreach (var ch in go.transform.children.ToList()) DestroyTree(ch.gameObject);
            // Destroyed scripts get neither OnDisable nor OnDestroy here, while Unity calls both
            // when it unloads or destroys an active script.
            foreach (var c in go.components)
            {
                c.destroyed = true;
                if (c is MonoBehaviour mb) mb.StopAllCoroutines();
            }
            go.destroyed = true;
            go.transform.parent?.children.Remove(go.transform);
            objects.Remove(go);
        }

        /// <summary>Invokes a message method by name, private ones and base classes' included.</summary>
        public static void Call(MonoBehaviour mb, string name, object arg = null, bool hasArg = false)
        {
            var key = (mb.GetType(), name, hasArg);
            if (!methods.TryGetValue(key, out var m))
            {
                for (var t = mb.GetType(); m == null && t != typeof(MonoBehaviour); t = t.BaseType)
                    m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(x => x.Name == name && x.GetParameters().Length == (hasArg ? 1 : 0));
                methods[key] = m;
            }
            if (m == null) return;
            try { m.Invoke(mb, hasArg ? new[] { arg } : null); }
            catch (TargetInvocationException e) { Report(mb, e.InnerException); }
        }

        internal static void Report(Object where, Exception e)
        {
            Errors.Add(e);
            Console.Error.WriteLine("Exception in " + where?.name + ": " + e);
        }

        // ---- serialization as the inspector does it ----
        static IEnumerable<FieldInfo> SerializedFields(Type type)
        {
            for (var t = type; t != null && t != typeof(Component) && t != typeof(object); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute)) && (f.IsPublic || f.IsDefined(typeof(SerializeField))))
                        yield return f;
        }

        static bool IsSerializableClass(Type t) =>
            t.IsClass && !typeof(Object).IsAssignableFrom(t) && t != typeof(string) && t.IsDefined(typeof(SerializableAttribute), false) && !typeof(IEnumerable).IsAssignableFrom(t);

        /// <summary>As in Unity, serialized lists, strings and [Serializable] class fields are never null.</summary>
        internal static void InitSerialized(object target)
        {
            foreach (var f in SerializedFields(target.GetType()))
            {
                if (f.GetValue(target) != null) continue;
                var t = f.FieldType;
                if (t == typeof(string)) f.SetValue(target, "");
                else if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(target, Activator.CreateInstance(t));
                else if (IsSerializableClass(t))
                {
                    var v = Activator.CreateInstance(t);
                    InitSerialized(v);
                    f.SetValue(target, v);
                }
            }
        }

        internal static Object Clone(Object original)
        {
            var go = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<Object, Object>();
            bool wasBuilding = building;
            building = true;
            GameObject copy;
            try
            {
                copy = CopyTree(go, null, map);
                foreach (var pair in map.ToList())
                    if (pair.Key is Component c && !(c is Transform))
                        foreach (var f in SerializedFields(c.GetType()))
                            f.SetValue(pair.Value, CopyValue(f.GetValue(c), map));
            }
            finally { building = wasBuilding; }
            if (copy.activeSelf) Activate(copy);
            return original is GameObject ? copy : map[original];
        }

        static GameObject CopyTree(GameObject src, Transform parent, Dictionary<Object, Object> map)
        {
            var dst = new GameObject(parent == null ? src.name + "(Clone)" : src.name) { tag = src.tag, active = src.active };
            map[src] = dst;
            map[src.transform] = dst.transform;
            if (parent != null) dst.transform.SetParent(parent, false);
            dst.transform.localPosition = src.transform.localPosition;
            dst.transform.rotation = src.transform.rotation;
            foreach (var c in src.components.Where(c => !(c is Transform)))
            {
                var n = (Component)Activator.CreateInstance(c.GetType());
                n.gameObject = dst;
                dst.components.Add(n);
                map[c] = n;
            }
            foreach (var ch in src.transform.children.ToList()) CopyTree(ch.gameObject, dst.transform, map);
            return dst;
        }

        static object CopyValue(object v, Dictionary<Object, Object> map)
        {
            if (v is Object o) return map.TryGetValue(o, out var m) ? m : o;
            if (v is IList list && v.GetType().IsGenericType)
            {
                var n = (IList)Activator.CreateInstance(v.GetType());
                foreach (var e in list) n.Add(CopyValue(e, map));
                return n;
            }
            if (v != null && IsSerializableClass(v.GetType()))
            {
                var n = Activator.CreateInstance(v.GetType());
                foreach (var f in SerializedFields(v.GetType())) f.SetValue(n, CopyValue(f.GetValue(v), map));
                return n;
            }
            return v;
        }
    }

    public class Transform : Component
    {
        internal Transform _parent;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion rotation = Quaternion.identity;

        public override Transform transform => this;
        public Transform parent { get => _parent; set => SetParent(value); }
        public Transform root => _parent == null ? this : _parent.root;
        public Vector3 position
        {
            // World position is the plain sum of local positions up the chain; unlike Unity,
            // parent rotation and scale are ignored, and with worldPositionStays SetParent keeps
            // only the position, not the rotation.
            get => _parent == null ? localPosition : _parent.position + localPosition;
            set => localPosition = _parent == null ? value : value - _parent.position;
        }
        public int childCount => children.Count;
        public int GetChildCount() => children.Count;
        public Transform GetChild(int index) => children[index];

        public void SetParent(Transform p) => SetParent(p, true);
        public void SetParent(Transform p, bool worldPositionStays)
        {
            var world = position;
            bool was = gameObject.activeInHierarchy;
            _parent?.children.Remove(this);
            _parent = p;
            p?.children.Add(this);
            if (worldPositionStays) position = world;
            Engine.Changed(gameObject, was);
        }
    }

    public static class Time
    {
        public static float timeScale = 1f;
        public static float deltaTime { get; private set; }
        public static float time { get; private set; }
        internal static void Advance(float dt) { deltaTime = dt * timeScale; time += deltaTime; }
        internal static void Reset() { timeScale = 1f; deltaTime = 0; time = 0; }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public enum RuntimePlatform { WindowsPlayer, OSXPlayer, LinuxPlayer, IPhonePlayer, Android, WindowsEditor, LinuxEditor }

    public static class Application
    {
        /// <summary>
        /// Always reports a Linux player, whatever the host runs on; Unity gives the actual
        /// platform.
        /// </summary>
        public static RuntimePlatform platform => RuntimePlatform.LinuxPlayer;
        /// <summary>The last address OpenURL was asked to open.</summary>
        public static string openedURL;
        /// <summary>
        /// Nothing is opened: the address is only stored and printed, unlike Unity, which hands it
        /// to the system to open.
        /// </summary>
        public static void OpenURL(string url) { openedURL = url; Console.WriteLine("[OpenURL] " + url); }
        /// <summary>
        /// No background loading: the scene switch happens at the end of the first Step in which
        /// allowSceneActivation is true, and the operation has no progress or isDone, unlike Unity.
        /// </summary>
        public static AsyncOperation LoadLevelAsync(string name) => Engine.LoadAsync(name);
    }

    public static class Input
    {
        /// <summary>
        /// Settable in this stub so the pointer can be placed; in Unity mousePosition is read-only.
        /// </summary>
        public static Vector3 mousePosition { get; set; }
    }

    public class Camera : Behaviour
    {
        public static Camera main
        {
            get
            {
                foreach (var go in Engine.objects)
                    if (go.tag == "MainCamera" && go.activeInHierarchy && go.GetComponent<Camera>() is Camera c) return c;
                return null;
            }
        }
        /// <summary>
        /// Returns the position unchanged, unlike Unity, which maps screen pixels through the
        /// camera's projection into world space.
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 position) => position;
    }
}
