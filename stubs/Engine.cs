// Stand-in for the Unity engine's object model, message calls, coroutines and frame loop (UnityEngine.Object,
// GameObject, Component, Behaviour, MonoBehaviour, Transform, Coroutine and the yield instructions), written from
// what the game's scripts call. Host is not an engine name: it is what the start program drives the engine with.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }
        internal bool destroyed;

        /// <summary>
        /// This conversion is the only check for destroyed objects: with no == overload, a
        /// destroyed object still differs from null, unlike Unity, where it compares equal to null.
        /// </summary>
        public static implicit operator bool(Object o) => o is not null && !o.destroyed;

        /// <summary>
        /// Only a GameObject can be copied: any other original makes the cast null and throws,
        /// unlike Unity, which copies a component's GameObject and returns the copied component.
        /// </summary>
        public static T Instantiate<T>(T original) where T : Object => (T)(Object)((original as GameObject).Copy(null));

        /// <summary>
        /// Only a GameObject can be destroyed: a component throws InvalidCastException, unlike
        /// Unity, which removes just that component; no OnDestroy is called here.
        /// </summary>
        public static void Destroy(Object o) => Host.doomed.Add((GameObject)o);
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        internal bool active = true;
        internal string scene;
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            scene = Host.building ?? Host.scenes.FirstOrDefault();
            Host.objects.Add(this);
        }

        public Transform transform { get; }
        public GameObject gameObject => this;
        public bool activeSelf => active;
        internal bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value) => active = value;

        public T AddComponent<T>() where T : Component, new()
        {
            // Awake waits for the next frame's broadcast, unlike Unity, which runs it inside
            // AddComponent on an active object.
            var c = new T { gameObject = this };
            components.Add(c);
            return c;
        }

        public T GetComponent<T>() where T : class => components.OfType<T>().FirstOrDefault();
        public T GetComponentInChildren<T>() where T : class => GetComponentsInChildren<T>().FirstOrDefault();
        public T GetComponentInParent<T>() where T : class => GetComponent<T>() ?? transform.parent?.gameObject.GetComponentInParent<T>();

        public T[] GetComponentsInChildren<T>() where T : class => !activeInHierarchy ? new T[0] :
            components.OfType<T>().Concat(transform.children.SelectMany(t => t.gameObject.GetComponentsInChildren<T>())).ToArray();

        public void SendMessage(string methodName, object value = null)
        {
            // Scripts on inactive objects receive the message too, unlike Unity, which sends no
            // message to inactive objects; a missing receiver is only logged here, where Unity
            // logs an error.
            if (!Host.Send(this, methodName, value))
                Debug.Log("SendMessage " + methodName + " has no receiver!");
        }

        public static GameObject Find(string name) => Host.Live().FirstOrDefault(g => g.name == name);
        public static GameObject FindGameObjectWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();
        /// <summary>
        /// An undefined tag gives an empty array, unlike Unity, which throws.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag) => Host.Live().Where(g => g.tag == tag).ToArray();

        internal GameObject Copy(Transform parent)
        {
            var g = new GameObject(name) { tag = tag, active = active };
            g.transform.parent = parent;
            g.transform.localPosition = transform.localPosition;
            g.transform.localRotation = transform.localRotation;
            g.transform.localScale = transform.localScale;
            g.components.AddRange(components.Skip(1).Select(c => c.Clone(g)));
            foreach (var child in transform.children)
                child.gameObject.Copy(g.transform);
            return g;
        }

        internal IEnumerable<GameObject> Tree() => transform.children.SelectMany(t => t.gameObject.Tree()).Prepend(this);
    }

    public class Component : Object
    {
        internal bool awoken, started;

        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public override string name { get => gameObject.name; set => gameObject.name = value; }

        public T GetComponent<T>() where T : class => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>() where T : class => gameObject.GetComponentInChildren<T>();
        public T[] GetComponentsInChildren<T>() where T : class => gameObject.GetComponentsInChildren<T>();
        public T GetComponentInParent<T>() where T : class => gameObject.GetComponentInParent<T>();

        internal Component Clone(GameObject owner)
        {
            // The copy is shallow: fields that name objects in the copied tree still point at the
            // originals, unlike Unity's Instantiate, which redirects them to the copies.
            var c = (Component)MemberwiseClone();
            c.gameObject = owner;
            c.awoken = c.started = false;
            return c;
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(string methodName, object value = null)
        {
            var routine = new Coroutine { owner = this, routine = (IEnumerator)Host.Call(this, Host.Method(GetType(), methodName), value) };
            routine.Step();
            if (!routine.done)
                Host.coroutines.Add(routine);
            return routine;
        }
    }

    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal bool done;
        object wait;
        float until;
        int frame;

        internal void Step()
        {
            try
            {
                done = routine == null || !routine.MoveNext();
            }
            catch (Exception e)
            {
                Host.Error(e);
                done = true;
            }
            if (done)
                return;
            wait = routine.Current;
            frame = Host.frame;
            until = Time.time + ((wait as WaitForSeconds)?.seconds ?? 0);
        }

        internal bool Ready(bool endOfFrame) => wait switch
        {
            WaitForEndOfFrame => endOfFrame,
            WaitForSeconds => !endOfFrame && Time.time >= until,
            Coroutine other => !endOfFrame && other.done,
            _ => !endOfFrame && Host.frame > frame,
        };
    }

    public sealed class WaitForSeconds
    {
        internal float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public sealed class WaitForEndOfFrame { }

    public class Transform : Component
    {
        internal Vector3 localPosition;
        internal Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = new Vector3(1, 1, 1);
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();

        internal Vector3 lossyScale => parent == null ? localScale : Vector3.Scale(parent.lossyScale, localScale);
        internal Transform root => parent == null ? this : parent.root;

        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + parent.rotation * Vector3.Scale(parent.lossyScale, localPosition);
            set => localPosition = parent == null ? value : Vector3.Divide(Quaternion.Inverse(parent.rotation) * (value - parent.position), parent.lossyScale);
        }

        public Quaternion rotation
        {
            get => parent == null ? localRotation : parent.rotation * localRotation;
            set => localRotation = parent == null ? value.normalized : Quaternion.Inverse(parent.rotation) * value.normalized;
        }

        public Transform parent
        {
            get => parentTransform;
            set
            {
                Vector3 keptPosition = position;
                Quaternion keptRotation = rotation;
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
                position = keptPosition;
                rotation = keptRotation;
            }
        }

        public Vector3 forward => rotation * Vector3.forward;
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        public Transform FindChild(string name) => children.FirstOrDefault(t => t.name == name);
        public void LookAt(Transform target) => rotation = Quaternion.LookRotation(target.position - position);
        public void Translate(Vector3 translation) => position += rotation * translation;
        public void Rotate(Vector3 eulers) => localRotation = (localRotation * Quaternion.Euler(eulers)).normalized;
        internal bool IsUnder(Transform t) => this == t || (parent != null && parent.IsUnder(t));
    }

    /// <summary>The host's side of the engine: the world, the frame loop, input and scenes.</summary>
    public static class Host
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<string> scenes = new List<string>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<GameObject> doomed = new List<GameObject>();
        internal static readonly List<(string, bool)> loads = new List<(string, bool)>();
        internal static readonly HashSet<string> held = new HashSet<string>(), heldBefore = new HashSet<string>();
        internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        internal static string building;
        internal static int frame;

        /// <summary>How many exceptions the scripts threw and the engine logged.</summary>
        public static int Exceptions { get; private set; }
        /// <summary>Set by Application.Quit.</summary>
        public static bool Quit { get; internal set; }

        public static void Scene(string name, Action build) => builders[name] = build;
        public static void Hold(string name) => held.Add(name);
        public static void Release(string name) => held.Remove(name);
        public static void Axis(string name, float value) => axes[name] = value;

        /// <summary>Keeps the object out of every scene: no callbacks, not found; Instantiate copies it into the scene.</summary>
        public static GameObject Prefab(GameObject g)
        {
            foreach (var o in g.Tree())
                objects.Remove(o);
            return g;
        }

        /// <summary>Empties the world, input and time, then loads the scene.</summary>
        public static void Start(string scene)
        {
            objects.Clear(); scenes.Clear(); coroutines.Clear(); doomed.Clear(); loads.Clear();
            held.Clear(); heldBefore.Clear(); axes.Clear(); Physics.Clear();
            Exceptions = frame = 0;
            Quit = false;
            Time.time = 0;
            Time.timeScale = 1;
            Cursor.visible = true;
            Load(scene, false);
        }

        public static void Frame()
        {
            frame++;
            // Each frame lasts 1/60 second times timeScale and runs exactly one FixedUpdate and
            // one physics step, unlike Unity, which runs FixedUpdate on its own fixed step, zero
            // or more times a frame.
            Time.deltaTime = Time.timeScale / 60f;
            Time.time += Time.deltaTime;
            if (Time.timeScale > 0)
            {
                Broadcast("FixedUpdate");
                Physics.Step();
            }
            Broadcast("Update");
            Resume(false);
            Broadcast("LateUpdate");
            Resume(true);
            foreach (var g in doomed.ToList())
                Remove(g);
            doomed.Clear();
            foreach (var (name, additive) in loads.ToList())
                Load(name, additive);
            loads.Clear();
            heldBefore.Clear();
            heldBefore.UnionWith(held);
        }

        internal static List<GameObject> Live() => objects.Where(g => g.activeInHierarchy).ToList();

        static IEnumerable<MonoBehaviour> Scripts() => Live().SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();

        static void Broadcast(string message)
        {
            foreach (var s in Scripts().Where(s => !s.awoken))
            {
                s.awoken = true;
                Call(s, Method(s.GetType(), "Awake"), null);
            }
            foreach (var s in Scripts().Where(s => s.enabled && !s.started))
            {
                s.started = true;
                Call(s, Method(s.GetType(), "Start"), null);
            }
            foreach (var s in Scripts())
                if (s.enabled && s.started && s && s.gameObject.activeInHierarchy)
                    Call(s, Method(s.GetType(), message), null);
        }

        static void Resume(bool endOfFrame)
        {
            foreach (var c in coroutines.ToList())
                if (!c.owner)
                    c.done = true;
                else if (!c.done && c.Ready(endOfFrame))
                    c.Step();
            coroutines.RemoveAll(c => c.done);
        }

        internal static bool Send(GameObject g, string message, object value)
        {
            bool received = false;
            foreach (var s in g.components.OfType<MonoBehaviour>().ToList())
            {
                var method = Method(s.GetType(), message);
                received |= method != null;
                Call(s, method, value);
            }
            return received;
        }

        internal static MethodInfo Method(Type type, string name)
        {
            if (!methods.TryGetValue((type, name), out var method))
                methods[(type, name)] = method = type.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            return method;
        }

        internal static object Call(object target, MethodInfo method, object value)
        {
            try
            {
                return method?.Invoke(target, method.GetParameters().Length == 0 ? null : new[] { value });
            }
            catch (Exception e)
            {
                Error(e is TargetInvocationException t ? t.InnerException : e);
                return null;
            }
        }

        internal static void Error(Exception e)
        {
            Exceptions++;
            Debug.Log(e);
        }

        static void Remove(GameObject g)
        {
            g.transform.parent?.children.Remove(g.transform);
            foreach (var o in g.Tree().ToList())
            {
                o.destroyed = true;
                o.components.ForEach(c => c.destroyed = true);
                foreach (var audio in o.components.OfType<AudioSource>().Where(a => a.isPlaying))
                    Debug.Log("Sound " + audio.clip?.name + " is cut off on " + o.name);
                objects.Remove(o);
            }
        }

        internal static void Load(string name, bool additive)
        {
            if (!builders.TryGetValue(name, out var build))
            {
                Debug.Log("Scene '" + name + "' couldn't be loaded: it is not in the build");
                return;
            }
            if (!additive)
                Unload(null);
            scenes.Add(name);
            building = name;
            build();
            building = null;
            Debug.Log("Loaded scene " + name);
        }

        /// <summary>Removes the scene's objects, or every object when scene is null.</summary>
        internal static void Unload(string scene)
        {
            foreach (var g in objects.Where(g => scene == null || g.scene == scene).ToList())
                Remove(g);
            scenes.RemoveAll(s => scene == null || s == scene);
        }
    }
}
