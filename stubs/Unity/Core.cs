// Stand-in for Unity (UnityEngine): objects, components, transforms, the script lifecycle called by name,
// coroutines, Invoke, time, logging, and Host, the frame loop that the host program drives.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        static int nextId;
        readonly int id = ++nextId;
        string objectName;
        internal bool destroyed;
        internal virtual bool Alive => !destroyed;
        public virtual string name { get => objectName; set => objectName = value; }
        public int GetInstanceID() => id;
        public override string ToString() => name + " (" + GetType().FullName + ")";
        public override bool Equals(object other) => other is Object o ? this == o : other is null && !Alive;
        public override int GetHashCode() => id;

        // A destroyed object compares equal to null, as in Unity.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || !a.Alive, bNull = b is null || !b.Alive;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => o != null;

        public static void Destroy(Object obj) { if (obj is not null) Host.pendingDestroy.Add(obj); }
        public static void DestroyImmediate(Object obj) => Host.DestroyNow(obj);
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (go is not null) go.transform.root.gameObject.keep = true;
        }
        /// <summary>
        /// Unity copies any object as it is at that moment. Here only objects made by
        /// GameObject.Prefab can be copied, and they are copied by running the build function
        /// again, so changes made to the source after it was built are lost. Any other object
        /// throws ArgumentException.
        /// </summary>
        public static T Instantiate<T>(T original) where T : Object => Host.Clone(original, null, Quaternion.identity);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => Host.Clone(original, position, rotation);
        /// <summary>
        /// Unity's version also finds GameObjects themselves. This one searches only the components
        /// of active objects, so FindObjectsOfType&lt;GameObject&gt;() returns an empty array.
        /// </summary>
        public static T[] FindObjectsOfType<T>() where T : Object =>
            Host.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<T>().ToArray();
        public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();
    }

    public class UnityException : Exception
    {
        public UnityException(string message) : base(message) { }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool asset, keep, self = true;
        internal Func<GameObject> prefabBuild;
        string tagName = "Untagged";

        public GameObject() : this("New Game Object") { }
        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            asset = Host.buildingAsset > 0;
            transform = new Transform { gameObject = this };
            this.components.Add(transform);
            if (!asset) Host.objects.Add(this);
            foreach (Type t in components) AddComponent(t);
        }

        public Transform transform { get; internal set; }
        public GameObject gameObject => this;
        /// <summary>
        /// Unity throws a UnityException when code sets a tag that the tag manager does not define.
        /// This stub accepts any string and adds it to the defined tags, so a later
        /// FindGameObjectWithTag with that string does not throw.
        /// </summary>
        public string tag { get => tagName; set { tagName = value; Host.tags.Add(value); } }
        public bool CompareTag(string tag) => tagName == tag;
        public bool activeSelf => self;
        public bool activeInHierarchy => self && !destroyed && (transform.parentT is null || transform.parentT.gameObject.activeInHierarchy);
        public void SetActive(bool value)
        {
            if (self == value) return;
            self = value;
            Host.Refresh(this);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type type)
        {
            foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
                foreach (Type req in r.types)
                    if (GetComponent(req) == null) AddComponent(req);
            if (type == typeof(RectTransform))
            {
                if (transform is not RectTransform) transform.ReplaceWith(new RectTransform());
                return transform;
            }
            var c = (Component)Activator.CreateInstance(type, true);
            c.gameObject = this;
            components.Add(c);
            if (c is MonoBehaviour mb && !asset)
            {
                Host.behaviours.Add(mb);
                Host.Refresh(mb);
            }
            return c;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();
        public T GetComponentInChildren<T>(bool includeInactive = false) => GetComponentsInChildren<T>(includeInactive).FirstOrDefault();
        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var list = new List<T>();
            Collect(this, includeInactive, list);
            return list.ToArray();
        }
        static void Collect<T>(GameObject go, bool includeInactive, List<T> list)
        {
            if (!includeInactive && !go.activeInHierarchy) return;
            list.AddRange(go.components.OfType<T>());
            foreach (Transform child in go.transform.children.ToArray()) Collect(child.gameObject, includeInactive, list);
        }

        // Calls the named method (with the value when it takes one) on every script of an active object.
        public void SendMessage(string methodName, object value = null)
        {
            if (!activeInHierarchy) return;
            // With Unity's default RequireReceiver option, SendMessage logs an error when no
            // script has the method. Here a missing receiver is silently ignored.
            foreach (MonoBehaviour mb in GetComponents<MonoBehaviour>()) Host.Call(mb, methodName, value);
        }

        /// <summary>
        /// Unity's GameObject.Find also accepts a path with '/' separators. This stub matches only
        /// an object's whole name.
        /// </summary>
        public static GameObject Find(string name) => Host.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
        public static GameObject FindWithTag(string tag) => FindGameObjectWithTag(tag);
        public static GameObject FindGameObjectWithTag(string tag)
        {
            if (!Host.tags.Contains(tag)) throw new UnityException("Tag: " + tag + " is not defined.");
            return Host.objects.FirstOrDefault(g => g.tagName == tag && g.activeInHierarchy);
        }

        // Host API: a prefab is an asset made by build; Instantiate calls build again for each copy.
        public static GameObject Prefab(Func<GameObject> build)
        {
            Host.buildingAsset++;
            try
            {
                GameObject go = build();
                go.prefabBuild = build;
                return go;
            }
            finally { Host.buildingAsset--; }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        internal override bool Alive => !destroyed && gameObject is not null && !gameObject.destroyed;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public Transform transform => gameObject.transform;
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }
        public bool CompareTag(string tag) => gameObject.CompareTag(tag);
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public Component GetComponent(Type type) => gameObject.GetComponent(type);
        public T[] GetComponents<T>() => gameObject.GetComponents<T>();
        public T GetComponentInChildren<T>(bool includeInactive = false) => gameObject.GetComponentInChildren<T>(includeInactive);
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => gameObject.GetComponentsInChildren<T>(includeInactive);
        public void SendMessage(string methodName, object value = null) => gameObject.SendMessage(methodName, value);
    }

    public class Transform : Component, IEnumerable
    {
        internal Transform parentT;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition { get; set; }
        public Quaternion localRotation { get; set; } = Quaternion.identity;
        public Vector3 localScale { get; set; } = Vector3.one;

        public Transform parent { get => parentT; set => SetParent(value); }
        public Transform root => parentT is null ? this : parentT.root;
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        /// <summary>
        /// Unity's Transform.Find also accepts a path such as "a/b" into grandchildren. This stub
        /// looks only at direct children and compares each name exactly.
        /// </summary>
        public Transform Find(string n) => children.FirstOrDefault(c => c.name == n);
        public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();

        public Vector3 lossyScale => parentT is null ? localScale : Vector3.Scale(parentT.lossyScale, localScale);
        public Vector3 position
        {
            get => parentT is null ? localPosition : parentT.TransformPoint(localPosition);
            set => localPosition = parentT is null ? value : parentT.InverseTransformPoint(value);
        }
        public Quaternion rotation
        {
            get => parentT is null ? localRotation : parentT.rotation * localRotation;
            set => localRotation = parentT is null ? value : Quaternion.Inverse(parentT.rotation) * value;
        }
        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
        public Vector3 forward => rotation * Vector3.forward;
        public Vector3 right => rotation * Vector3.right;
        public Vector3 TransformPoint(Vector3 p) => position + rotation * Vector3.Scale(lossyScale, p);
        public Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 v = Quaternion.Inverse(rotation) * (p - position), s = lossyScale;
            return new Vector3(s.x == 0 ? 0 : v.x / s.x, s.y == 0 ? 0 : v.y / s.y, s.z == 0 ? 0 : v.z / s.z);
        }

        public void SetParent(Transform p) => SetParent(p, true);
        public void SetParent(Transform p, bool worldPositionStays)
        {
            Vector3 pos = position;
            Quaternion rot = rotation;
            parentT?.children.Remove(this);
            parentT = p;
            if (p is not null) { p.children.Add(this); gameObject.keep = p.root.gameObject.keep; }
            if (worldPositionStays) { position = pos; rotation = rot; }
            Host.Refresh(gameObject);
        }

        public void LookAt(Vector3 worldPosition)
        {
            Vector3 d = worldPosition - position;
            if (d.sqrMagnitude > 1e-12f) rotation = Quaternion.LookRotation(d);
        }
        public void LookAt(Transform target) => LookAt(target.position);
        public void Rotate(Vector3 eulers) => localRotation = localRotation * Quaternion.Euler(eulers);
        public void Translate(Vector3 translation) => position += rotation * translation;
        public void Translate(float x, float y, float z) => Translate(new Vector3(x, y, z));

        // Turns this object's Transform into the given one (AddComponent of a RectTransform).
        internal void ReplaceWith(Transform t)
        {
            t.gameObject = gameObject;
            t.localPosition = localPosition; t.localRotation = localRotation; t.localScale = localScale;
            t.parentT = parentT;
            if (parentT is not null) parentT.children[parentT.children.IndexOf(this)] = t;
            foreach (Transform c in children) { c.parentT = t; t.children.Add(c); }
            gameObject.components[gameObject.components.IndexOf(this)] = t;
            gameObject.transform = t;
            destroyed = true;
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 anchoredPosition { get; set; }
        public Vector2 sizeDelta { get; set; }
    }

    public class Behaviour : Component
    {
        bool on = true;
        public bool enabled
        {
            get => on;
            set { if (on == value) return; on = value; if (this is MonoBehaviour mb) Host.Refresh(mb); }
        }
        public bool isActiveAndEnabled => on && gameObject.activeInHierarchy;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started, live;
        public Coroutine StartCoroutine(IEnumerator routine) => Host.StartCoroutine(this, routine);
        public void StopCoroutine(IEnumerator routine) { foreach (Coroutine c in Host.coroutines) if (c.owner == this && c.root == routine) c.done = true; }
        public void StopCoroutine(Coroutine routine) { if (routine is not null) routine.done = true; }
        public void StopAllCoroutines() { foreach (Coroutine c in Host.coroutines) if (c.owner == this) c.done = true; }
        public void Invoke(string methodName, float time) => Host.invokes.Add((this, methodName, Time.time + time));
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator root;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal object wait;
        internal float resumeAt;
        internal int frame;
        internal bool done;
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static float timeScale { get; set; } = 1f;
        public static int frameCount { get; internal set; }
    }

    public enum LogType { Error, Assert, Warning, Log, Exception }

    public static class Debug
    {
        public static void Log(object message) => Write(message, LogType.Log, "");
        public static void LogError(object message) => Write(message, LogType.Error, "");
        public static void LogException(Exception exception) =>
            Write(exception.GetType().Name + ": " + exception.Message, LogType.Exception, exception.StackTrace ?? "");

        static void Write(object message, LogType type, string stackTrace)
        {
            string text = message?.ToString() ?? "Null";
            Console.WriteLine(stackTrace == "" ? text : text + Environment.NewLine + stackTrace);
            Application.Raise(text, stackTrace, type);
        }
    }

    public enum RuntimePlatform { OSXEditor, OSXPlayer, WindowsPlayer, WindowsEditor, LinuxPlayer, LinuxEditor }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);
        public static event LogCallback logMessageReceived;
        internal static void Raise(string condition, string stackTrace, LogType type) => logMessageReceived?.Invoke(condition, stackTrace, type);

        // The game runs as in the editor's play mode on this machine.
        public static RuntimePlatform platform =>
            OperatingSystem.IsWindows() ? RuntimePlatform.WindowsEditor : OperatingSystem.IsMacOS() ? RuntimePlatform.OSXEditor : RuntimePlatform.LinuxEditor;

        /// <summary>
        /// In a Unity player, Quit ends the application. This stub only calls OnApplicationQuit on
        /// scripts that are still alive and have been awoken, then returns. The frame loop keeps
        /// running until the host stops calling Step.
        /// </summary>
        public static void Quit()
        {
            foreach (MonoBehaviour mb in Host.behaviours.ToArray())
                if (mb.Alive && mb.awoken) Host.Call(mb, "OnApplicationQuit");
        }
    }

    public enum RuntimeInitializeLoadType { AfterSceneLoad, BeforeSceneLoad, AfterAssembliesLoaded, BeforeSplashScreen, SubsystemRegistration }

    [AttributeUsage(AttributeTargets.Method)]
    public class RuntimeInitializeOnLoadMethodAttribute : Attribute
    {
        public RuntimeInitializeOnLoadMethodAttribute() : this(RuntimeInitializeLoadType.AfterSceneLoad) { }
        public RuntimeInitializeOnLoadMethodAttribute(RuntimeInitializeLoadType loadType) { this.loadType = loadType; }
        public RuntimeInitializeLoadType loadType { get; set; }
    }

    // Host API: the program playing Unity's part drives the engine through these.
    public static class Host
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<(MonoBehaviour owner, string method, float at)> invokes = new List<(MonoBehaviour, string, float)>();
        internal static readonly List<Object> pendingDestroy = new List<Object>();
        internal static readonly HashSet<string> tags = new HashSet<string> { "Untagged", "Respawn", "Finish", "EditorOnly", "MainCamera", "Player", "GameController" };
        internal static int buildingAsset;
        static List<(MethodInfo method, RuntimeInitializeLoadType type)> inits;

        // Runs the [RuntimeInitializeOnLoadMethod] methods (the first time only), then loads firstScene.
        public static void Start(string firstScene)
        {
            bool first = inits == null;
            if (first) inits = FindInitMethods();
            if (first) RunInits(t => t != RuntimeInitializeLoadType.AfterSceneLoad);
            SceneManagement.SceneManager.LoadScene(firstScene);
            if (first) RunInits(t => t == RuntimeInitializeLoadType.AfterSceneLoad);
        }

        static void RunInits(Func<RuntimeInitializeLoadType, bool> when)
        {
            foreach (var (m, t) in inits)
                if (when(t))
                    try { m.Invoke(null, null); }
                    catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
        }

        static List<(MethodInfo, RuntimeInitializeLoadType)> FindInitMethods()
        {
            var found = new List<(MethodInfo, RuntimeInitializeLoadType)>();
            string me = typeof(Host).Assembly.GetName().Name;
            var seen = new HashSet<string>();
            var queue = new Queue<Assembly>(AppDomain.CurrentDomain.GetAssemblies());
            while (queue.Count > 0)
            {
                Assembly a = queue.Dequeue();
                if (a.IsDynamic || !seen.Add(a.FullName)) continue;
                AssemblyName[] refs = a.GetReferencedAssemblies();
                foreach (AssemblyName r in refs)
                    if (!r.Name.StartsWith("System") && !r.Name.StartsWith("Microsoft") && !seen.Contains(r.FullName))
                        try { queue.Enqueue(Assembly.Load(r)); } catch (Exception) { }
                if (a.GetName().Name != me && !refs.Any(r => r.Name == me)) continue;
                Type[] types;
                try { types = a.GetTypes(); } catch (ReflectionTypeLoadException e) { types = e.Types.Where(t => t != null).ToArray(); }
                foreach (Type t in types)
                    foreach (MethodInfo m in t.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (m.GetCustomAttribute<RuntimeInitializeOnLoadMethodAttribute>() is { } attr) found.Add((m, attr.loadType));
            }
            return found;
        }

        // Destroys every live object at once and clears input, invokes and coroutines; scenes stay registered.
        public static void Reset()
        {
            foreach (GameObject go in objects.ToArray()) if (go.transform.parentT is null) DestroyNow(go);
            objects.Clear(); behaviours.Clear(); coroutines.Clear(); invokes.Clear(); pendingDestroy.Clear();
            buildingAsset = 0;
            Input.Clear();
            SceneManagement.SceneManager.Clear();
            Time.time = 0; Time.deltaTime = 0; Time.timeScale = 1;
        }

        // One frame.
        public static void Step(float deltaTime)
        {
            Time.frameCount++;
            Time.deltaTime = deltaTime * Time.timeScale;
            Time.time += Time.deltaTime;
            Input.BeginFrame();
            SceneManagement.SceneManager.RunPending();
            for (bool again = true; again;)
            {
                again = false;
                foreach (MonoBehaviour mb in behaviours.ToArray())
                    if (mb.live && !mb.started) { mb.started = again = true; Call(mb, "Start"); }
            }
            Each("Update");
            foreach (Coroutine co in coroutines.ToArray())
            {
                if (co.done) continue;
                if (!co.owner.Alive || !co.owner.gameObject.activeInHierarchy) co.done = true;
                else if (co.frame < Time.frameCount && Ready(co)) Advance(co);
            }
            coroutines.RemoveAll(c => c.done);
            foreach (var due in invokes.Where(i => i.at <= Time.time).ToArray())
            {
                invokes.Remove(due);
                if (due.owner.Alive) Call(due.owner, due.method);
            }
            // Unity runs FixedUpdate on a fixed timestep, zero or more times per frame, with a
            // physics step after each run. This stub calls FixedUpdate exactly once per Step,
            // after coroutines and invokes, and then integrates each active Rigidbody once with
            // the frame's deltaTime.
            Each("FixedUpdate");
            foreach (GameObject go in objects.ToArray())
                if (go.activeInHierarchy) foreach (Rigidbody rb in go.GetComponents<Rigidbody>()) rb.Integrate();
            Each("LateUpdate");
            while (pendingDestroy.Count > 0)
            {
                Object[] now = pendingDestroy.ToArray();
                pendingDestroy.Clear();
                foreach (Object o in now) DestroyNow(o);
            }
            objects.RemoveAll(g => g.destroyed);
            behaviours.RemoveAll(b => !b.Alive);
            Input.EndFrame();
        }

        static void Each(string method)
        {
            foreach (MonoBehaviour mb in behaviours.ToArray())
                if (mb.live && mb.started) Call(mb, method);
        }

        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        // Finds a script method by name, private ones and base classes' included, as Unity does.
        static MethodInfo Method(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out MethodInfo m)) return m;
            for (Type t = type; m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
            return methods[(type, name)] = m;
        }

        // Calls a script method by name; an exception it throws is logged and the frame goes on.
        internal static void Call(MonoBehaviour mb, string name, object arg = null)
        {
            MethodInfo m = Method(mb.GetType(), name);
            if (m == null) return;
            try
            {
                object r = m.Invoke(mb, m.GetParameters().Length == 0 ? null : new[] { arg });
                if (r is IEnumerator routine) mb.StartCoroutine(routine);
            }
            catch (Exception e) { Debug.LogException(e is TargetInvocationException t ? t.InnerException : e); }
        }

        // Runs Awake, OnEnable and OnDisable as the script's object and enabled state require.
        internal static void Refresh(GameObject go)
        {
            if (go.asset) return;
            foreach (MonoBehaviour mb in go.GetComponentsInChildren<MonoBehaviour>(true)) Refresh(mb);
        }

        internal static void Refresh(MonoBehaviour mb)
        {
            GameObject go = mb.gameObject;
            if (go.asset || !mb.Alive) return;
            if (!mb.awoken && go.activeInHierarchy) { mb.awoken = true; Call(mb, "Awake"); }
            bool on = mb.awoken && mb.enabled && mb.Alive && go.activeInHierarchy;
            if (on && !mb.live) { mb.live = true; Call(mb, "OnEnable"); }
            else if (!on && mb.live) { mb.live = false; Call(mb, "OnDisable"); }
            if (!go.activeInHierarchy) foreach (Coroutine c in coroutines) if (c.owner == mb) c.done = true;
        }

        internal static void DestroyNow(Object o)
        {
            if (o is null || o.destroyed) return;
            if (o is Component c && c is not Transform)
            {
                if (c is MonoBehaviour mb)
                {
                    if (mb.live) { mb.live = false; Call(mb, "OnDisable"); }
                    if (mb.awoken) Call(mb, "OnDestroy");
                }
                c.destroyed = true;
                c.gameObject.components.Remove(c);
                return;
            }
            GameObject go = o as GameObject ?? ((Component)o).gameObject;
            MonoBehaviour[] scripts = go.GetComponentsInChildren<MonoBehaviour>(true);
            foreach (MonoBehaviour mb in scripts) if (mb.live) { mb.live = false; Call(mb, "OnDisable"); }
            foreach (MonoBehaviour mb in scripts) if (mb.awoken) Call(mb, "OnDestroy");
            go.transform.parentT?.children.Remove(go.transform);
            foreach (Transform t in go.GetComponentsInChildren<Transform>(true)) t.gameObject.destroyed = true;
        }

        // Destroys the roots that are not kept by DontDestroyOnLoad (a scene load).
        internal static void DestroyScene()
        {
            foreach (GameObject go in objects.ToArray())
                if (!go.destroyed && go.transform.parentT is null && !go.keep) DestroyNow(go);
        }

        internal static T Clone<T>(T original, Vector3? position, Quaternion rotation) where T : Object
        {
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            if (source?.prefabBuild == null) throw new ArgumentException("Instantiate: only a prefab made by GameObject.Prefab can be instantiated.");
            GameObject copy = source.prefabBuild();
            copy.name = source.name + "(Clone)";
            if (position.HasValue) { copy.transform.position = position.Value; copy.transform.rotation = rotation; }
            return original is Component c ? (T)(Object)copy.GetComponent(c.GetType()) : (T)(Object)copy;
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var co = new Coroutine { owner = owner, root = routine };
            co.stack.Push(routine);
            coroutines.Add(co);
            Advance(co);
            return co;
        }

        static bool Ready(Coroutine co) => co.wait switch
        {
            WaitForSeconds => Time.time >= co.resumeAt,
            Coroutine other => other.done,
            AsyncOperation op => op.isDone,
            _ => true
        };

        // Runs the coroutine to its next yield; a yielded IEnumerator runs nested.
        static void Advance(Coroutine co)
        {
            while (!co.done)
            {
                IEnumerator top = co.stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { Debug.LogException(e); co.done = true; return; }
                if (!more)
                {
                    co.stack.Pop();
                    if (co.stack.Count == 0) co.done = true;
                    continue;
                }
                if (top.Current is IEnumerator nested) { co.stack.Push(nested); continue; }
                co.wait = top.Current;
                co.frame = Time.frameCount;
                if (co.wait is WaitForSeconds w) co.resumeAt = Time.time + w.seconds;
                return;
            }
        }
    }
}
