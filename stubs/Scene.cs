// Stand-in for the Unity 4 engine (UnityEngine.dll), which can't be had here: the scene of GameObjects and
// components, Instantiate and Destroy, the frame loop and level loading, with only the members the game's scripts
// call. Engine is the host's side: it runs the frames and builds each level through levelBuilder.
// It is no physics engine and no renderer: bodies don't move by themselves and nothing is drawn.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        string object_name;
        internal bool destroyed;
        public virtual string name { get { return object_name; } set { object_name = value; } }

        public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }
        public static bool operator ==(Object a, Object b) { return a ? ReferenceEquals(a, b) : !b; }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object o) { return o is Object && this == (Object)o; }
        public override int GetHashCode() { return base.GetHashCode(); }

        public static Object Instantiate(Object original) { return Engine.Clone(original); }
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            Object clone = Engine.Clone(original);
            Engine.GameObjectOf(clone).transform.position = position;
            Engine.GameObjectOf(clone).transform.rotation = rotation;
            return clone;
        }
        public static void Destroy(Object o, float t = 0) { Engine.Later(t, () => Engine.Kill(o)); }
        public static void DestroyObject(Object o) { Destroy(o); }
        public static void DontDestroyOnLoad(Object o) { Engine.GameObjectOf(o).transform.root.gameObject.keep = true; }
        public static T FindObjectOfType<T>() where T : Component { return FindObjectsOfType<T>().FirstOrDefault(); }
        public static T[] FindObjectsOfType<T>() where T : Component
        {
            return Engine.Scene().SelectMany(g => g.components).OfType<T>().ToArray();
        }
    }

    public sealed class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        internal bool keep;
        bool active = true;
        public Transform transform;
        // Set by the host on a prefab's or a resource's root: an asset outside the scene.
        public bool asset;

        public GameObject(string name = "New Game Object")
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }
        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            components.Add(c);
            return c;
        }
        public T GetComponent<T>() where T : Component { return components.OfType<T>().FirstOrDefault(); }
        public Camera camera { get { return GetComponent<Camera>(); } }
        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy { get { return active && (!transform.parent || transform.parent.gameObject.activeInHierarchy); } }
        public void SetActive(bool value) { active = value; }
        /// <summary>
        /// Matches whole names only, so a path of names joined by slashes finds nothing here,
        /// though Unity's GameObject.Find accepts one.
        /// </summary>
        public static GameObject Find(string name) { return Engine.Scene().FirstOrDefault(g => g.name == name); }
        /// <summary>
        /// A message no script handles is skipped silently here; Unity's SendMessage by default
        /// logs an error when nothing receives it.
        /// </summary>
        public void SendMessage(string method, object value)
        {
            foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToArray()) Engine.Call(b, method, value);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
        public T[] GetComponents<T>() where T : Component { return gameObject.components.OfType<T>().ToArray(); }
        public T[] GetComponentsInChildren<T>() where T : Component
        {
            if (!gameObject.activeInHierarchy) return new T[0];
            return GetComponents<T>().Concat(transform.children.SelectMany(c => c.GetComponentsInChildren<T>())).ToArray();
        }
        public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
        public AudioSource audio { get { return GetComponent<AudioSource>(); } }
        public Camera camera { get { return GetComponent<Camera>(); } }
        public Light light { get { return GetComponent<Light>(); } }
        public Renderer renderer { get { return GetComponent<Renderer>(); } }
        public ParticleEmitter particleEmitter { get { return GetComponent<ParticleEmitter>(); } }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        [NonSerialized] internal bool started;
        public void Invoke(string method, float time) { Engine.Later(time, () => Engine.Call(this, method)); }
        public static void print(object message) { Debug.Log(message); }
    }

    public class Transform : Component
    {
        internal Transform parent_transform;
        internal List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = new Vector3(1, 1, 1);

        public Transform parent
        {
            get { return parent_transform; }
            set
            {
                Vector3 p = position;
                Quaternion r = rotation;
                if (parent_transform) parent_transform.children.Remove(this);
                parent_transform = value;
                if (value) value.children.Add(this);
                position = p;
                rotation = r;
            }
        }
        public Transform root { get { return parent ? parent.root : this; } }
        public Vector3 position
        {
            get { return parent ? parent.TransformPoint(localPosition) : localPosition; }
            set { localPosition = parent ? parent.InverseTransformPoint(value) : value; }
        }
        public Quaternion rotation
        {
            get { return parent ? parent.rotation * localRotation : localRotation; }
            set { localRotation = parent ? Quaternion.Inverse(parent.rotation) * value : value; }
        }
        public Vector3 localEulerAngles
        {
            get { return localRotation.eulerAngles; }
            set { localRotation = Quaternion.Euler(value); }
        }
        public Vector3 forward { get { return rotation * Vector3.forward; } }
        public Vector3 right { get { return rotation * Vector3.right; } }
        public Vector3 up { get { return rotation * Vector3.up; } }
        public Transform GetChild(int index) { return children[index]; }
        public Transform FindChild(string name) { return children.FirstOrDefault(c => c.name == name); }

        public Vector3 TransformPoint(Vector3 p)
        {
            p = localPosition + localRotation * Vector3.Scale(localScale, p);
            return parent ? parent.TransformPoint(p) : p;
        }
        public Vector3 InverseTransformPoint(Vector3 p)
        {
            if (parent) p = parent.InverseTransformPoint(p);
            p = Quaternion.Inverse(localRotation) * (p - localPosition);
            return new Vector3(p.x / localScale.x, p.y / localScale.y, p.z / localScale.z);
        }
        public void LookAt(Vector3 target)
        {
            if ((target - position).magnitude > 0) rotation = Quaternion.LookRotation(target - position);
        }
        public void Rotate(float x, float y, float z) { localRotation *= Quaternion.Euler(x, y, z); }
    }

    public static class Engine
    {
        internal static List<GameObject> objects = new List<GameObject>();
        public static Action<string> levelBuilder;
        internal static string level_to_load;
        static float fixed_time;
        static List<Tuple<float, Action>> timers = new List<Tuple<float, Action>>();
        static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

        internal static IEnumerable<GameObject> Scene()
        {
            return objects.ToArray().Where(g => g && !g.transform.root.gameObject.asset && g.activeInHierarchy);
        }
        static IEnumerable<MonoBehaviour> Scripts()
        {
            return Scene().SelectMany(g => g.components.ToArray()).OfType<MonoBehaviour>().Where(b => b && b.enabled);
        }
        internal static GameObject GameObjectOf(Object o) { return o as GameObject ?? ((Component)o).gameObject; }
        internal static void Later(float t, Action action) { timers.Add(Tuple.Create(Time.time + t, action)); }

        // One frame of dt seconds: Start where due, FixedUpdate per fixedDeltaTime of scaled time, Update, then
        // what is due by then (Destroy, Invoke), the end of the frame's input and a level that was asked for.
        public static void Frame(float dt)
        {
            float frame_time = dt * Time.timeScale;
            Time.deltaTime = frame_time;
            for (bool again = true; again; )
            {
                again = false;
                foreach (MonoBehaviour b in Scripts().Where(b => !b.started))
                {
                    b.started = again = true;
                    Call(b, "Start");
                }
            }
            Time.deltaTime = Time.fixedDeltaTime;
            for (fixed_time += frame_time; fixed_time > Time.fixedDeltaTime - 1e-5f; fixed_time -= Time.fixedDeltaTime)
                foreach (MonoBehaviour b in Scripts().Where(b => b.started)) Call(b, "FixedUpdate");
            Time.deltaTime = frame_time;
            foreach (MonoBehaviour b in Scripts().Where(b => b.started)) Call(b, "Update");
            Time.time += frame_time;
            foreach (var timer in timers.Where(t => t.Item1 <= Time.time + 1e-5f).ToArray())
            {
                timers.Remove(timer);
                timer.Item2();
            }
            Input.EndFrame();
            if (level_to_load == null) return;
            Application.loadedLevelName = level_to_load;
            level_to_load = null;
            foreach (GameObject g in objects.Where(g => !g.transform.parent && !g.keep && !g.asset).ToArray()) Kill(g);
            levelBuilder(Application.loadedLevelName);
        }

        // Unity's SendMessage: a script's method by name, public or not; an exception is printed and the frame goes on.
        internal static void Call(MonoBehaviour b, string name, object value = null)
        {
            string key = b.GetType() + "." + name;
            if (!methods.ContainsKey(key))
            {
                MethodInfo found = null;
                for (Type t = b.GetType(); found == null && t != typeof(MonoBehaviour); t = t.BaseType)
                    found = t.GetMethod(name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly);
                methods[key] = found;
            }
            MethodInfo m = methods[key];
            if (m == null || !b) return;
            try
            {
                m.Invoke(b, m.GetParameters().Length == 0 ? null : new[] { value });
            }
            catch (TargetInvocationException e)
            {
                Debug.Log(e.InnerException.GetType().Name + ": " + e.InnerException.Message + " in " + b.GetType().Name + "." + name);
            }
        }

        internal static void Kill(Object o)
        {
            if (!o) return;
            o.destroyed = true;
            Component c = o as Component;
            if (c)
            {
                c.gameObject.components.Remove(c);
                return;
            }
            GameObject g = (GameObject)o;
            objects.Remove(g);
            if (g.transform.parent) g.transform.parent.children.Remove(g.transform);
            foreach (Component part in g.components) part.destroyed = true;
            foreach (Transform child in g.transform.children.ToArray()) Kill(child.gameObject);
        }

        // Instantiate: the whole tree with its components; a reference inside the tree points at the clone's own part.
        internal static Object Clone(Object original)
        {
            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            Copy(GameObjectOf(original), null, map);
            foreach (var pair in map.Where(p => p.Key is Component && !(p.Key is Transform)))
                for (Type t = pair.Key.GetType(); t != typeof(Component); t = t.BaseType)
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly))
                        if ((f.Attributes & FieldAttributes.NotSerialized) == 0 && (f.IsPublic || t.Assembly == typeof(Engine).Assembly))
                        {
                            object v = f.GetValue(pair.Key);
                            f.SetValue(pair.Value, v is Object && map.ContainsKey((Object)v) ? map[(Object)v] : v);
                        }
            return map[original];
        }
        static void Copy(GameObject from, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject g = new GameObject(from.name + (parent ? "" : "(Clone)"));
            g.SetActive(from.activeSelf);
            map[from] = g;
            map[from.transform] = g.transform;
            g.transform.parent = parent;
            g.transform.localPosition = from.transform.localPosition;
            g.transform.localRotation = from.transform.localRotation;
            g.transform.localScale = from.transform.localScale;
            foreach (Component c in from.components.Skip(1)) map[c] = g.AddComponent(c.GetType());
            foreach (Transform child in from.transform.children) Copy(child.gameObject, g.transform, map);
        }
    }
}
