// Stand-in for the Unity engine's scene objects (UnityEngine.Object, GameObject, Component, Behaviour,
// MonoBehaviour with its coroutines, Transform): a plain scene that lets the game's scripts run.
// Unity itself is not rebuilt; only the members the game's code calls are here.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        public Type m_Type0;
        public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
    }

    public class Object
    {
        internal bool destroyed;
        internal static List<KeyValuePair<Object, float>> destroyQueue = new List<KeyValuePair<Object, float>>();

        public virtual string name { get; set; }

        public static implicit operator bool(Object o) { return (object)o != null && !o.destroyed; }

        public static Object Instantiate(Object original)
        {
            // Only a GameObject can be cloned here: passing a Component fails the cast with
            // InvalidCastException. Unity instead clones the component's whole object and returns
            // the copied component.
            Transform t = ((GameObject)original).transform;
            return Instantiate(original, t.position, t.rotation);
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            var map = new Dictionary<Object, Object>();
            GameObject clone = Clone((GameObject)original, null, map);
            clone.name = original.name + "(Clone)";
            clone.transform.position = position;
            clone.transform.rotation = rotation;
            foreach (Component c in map.Values.OfType<Component>().ToList())
                for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        Object v = f.GetValue(c) as Object;
                        if (v != null && map.ContainsKey(v)) f.SetValue(c, map[v]);
                    }
            return clone;
        }

        static GameObject Clone(GameObject src, Transform parent, Dictionary<Object, Object> map)
        {
            var go = new GameObject(src.name) { tag = src.tag };
            go.self = src.self;
            map[src] = go;
            map[src.transform] = go.transform;
            go.transform.parent = parent;
            go.transform.localPosition = src.transform.localPosition;
            go.transform.localRotation = src.transform.localRotation;
            go.transform.localScale = src.transform.localScale;
            foreach (Component c in src.components.Skip(1)) map[c] = c.Copy(go);
            foreach (Transform child in src.transform.children) Clone(child.gameObject, go.transform, map);
            return go;
        }

        public static void Destroy(Object obj) { Destroy(obj, 0); }

        public static void Destroy(Object obj, float t)
        {
            destroyQueue.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
        }

        internal static void DestroyDue()
        {
            foreach (var d in destroyQueue.Where(d => d.Value <= Time.time).ToList())
            {
                destroyQueue.Remove(d);
                GameObject go = d.Key as GameObject;
                if (go != null) go.DestroyNow();
                else if (d.Key is Component c) { c.destroyed = true; c.gameObject.components.Remove(c); }
            }
        }

        public static Object FindObjectOfType(Type type)
        {
            return FindObjectsOfType(type).FirstOrDefault();
        }

        public static Object[] FindObjectsOfType(Type type)
        {
            // Only components are searched, so typeof(GameObject) gives an empty array here. Unity
            // returns the active GameObjects for it.
            return GameObject.all.Where(g => g.activeInHierarchy).SelectMany(g => g.components).Where(type.IsInstanceOfType).ToArray();
        }
    }

    public sealed class GameObject : Object
    {
        internal static List<GameObject> all = new List<GameObject>();
        internal List<Component> components = new List<Component>();
        internal bool self = true;
        public string tag = "Untagged";
        public Transform transform { get; private set; }

        public GameObject(string name)
        {
            this.name = name;
            transform = (Transform)AddComponent(typeof(Transform));
            all.Add(this);
        }

        public bool activeSelf { get { return self; } }
        public bool activeInHierarchy { get { return self && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
        public void SetActive(bool value) { self = value; }

        public T GetComponent<T>() where T : Component { return components.OfType<T>().FirstOrDefault(); }
        public Component GetComponent(string type) { return components.FirstOrDefault(c => c.GetType().Name == type); }

        public T[] GetComponentsInChildren<T>() where T : Component
        {
            var found = new List<T>();
            if (activeInHierarchy) found.AddRange(components.OfType<T>());
            foreach (Transform child in transform.children) found.AddRange(child.gameObject.GetComponentsInChildren<T>());
            return found.ToArray();
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(string type)
        {
            return AddComponent(AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetTypes().FirstOrDefault(t => t.Name == type && typeof(Component).IsAssignableFrom(t))).First(t => t != null));
        }

        Component AddComponent(Type type)
        {
            foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (!components.Any(r.m_Type0.IsInstanceOfType)) AddComponent(r.m_Type0);
            var c = (Component)Activator.CreateInstance(type, true);
            c.gameObject = this;
            components.Add(c);
            return c;
        }

        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            bool received = false;
            foreach (Component c in components.ToList())
            {
                MethodInfo m = Application.Method(c.GetType(), methodName);
                if (m == null) continue;
                received = true;
                ParameterInfo[] p = m.GetParameters();
                if (p.Length > 0 && value != null && !p[0].ParameterType.IsInstanceOfType(value))
                {
                    Debug.Log("Failed to call function " + methodName + " of class " + c.GetType().Name + ": it takes " + p[0].ParameterType.Name + ", not " + value.GetType().Name);
                    continue;
                }
                Application.Invoke(c, m, p.Length == 0 ? null : new[] { value });
            }
            // A missing receiver is only written with Debug.Log here, while Unity reports it as an
            // error.
            if (!received && options == SendMessageOptions.RequireReceiver) Debug.Log("SendMessage " + methodName + " has no receiver!");
        }

        /// <summary>
        /// Names are compared whole, so a path such as "Parent/Child" finds nothing here. Unity's
        /// GameObject.Find follows such a path down the hierarchy.
        /// </summary>
        public static GameObject Find(string name) { return all.FirstOrDefault(g => g.name == name && g.activeInHierarchy); }
        /// <summary>
        /// A tag that no object carries gives null here (an empty array from
        /// FindGameObjectsWithTag). Unity throws for a tag that is not defined in its tag list.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) { return all.FirstOrDefault(g => g.tag == tag && g.activeInHierarchy); }
        public static GameObject[] FindGameObjectsWithTag(string tag) { return all.Where(g => g.tag == tag && g.activeInHierarchy).ToArray(); }

        public Renderer renderer { get { return GetComponent<Renderer>(); } }
        public Animation animation { get { return GetComponent<Animation>(); } }
        public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
        public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem>(); } }
        public AudioSource audio { get { return GetComponent<AudioSource>(); } }

        internal void DestroyNow()
        {
            foreach (Transform child in transform.children.ToList()) child.gameObject.DestroyNow();
            destroyed = true;
            foreach (Component c in components) c.destroyed = true;
            all.Remove(this);
        }
    }

    public class Component : Object
    {
        internal bool awoken, started;
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public string tag { get { return gameObject.tag; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

        public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
        public T[] GetComponentsInChildren<T>() where T : Component { return gameObject.GetComponentsInChildren<T>(); }
        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) { gameObject.SendMessage(methodName, value, options); }

        public Renderer renderer { get { return gameObject.renderer; } }
        public Animation animation { get { return gameObject.animation; } }
        public Rigidbody rigidbody { get { return gameObject.rigidbody; } }
        public ParticleSystem particleSystem { get { return gameObject.particleSystem; } }
        public AudioSource audio { get { return gameObject.audio; } }

        internal virtual Component Copy(GameObject to)
        {
            var c = (Component)MemberwiseClone();
            c.gameObject = to;
            c.awoken = c.started = false;
            to.components.Add(c);
            return c;
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class YieldInstruction { }
    public class Coroutine : YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class MonoBehaviour : Behaviour
    {
        class Routine { public MonoBehaviour owner; public IEnumerator steps; public float until; public int frame; }
        static List<Routine> routines = new List<Routine>();

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var r = new Routine { owner = this, steps = routine };
            if (Step(r)) routines.Add(r);
            return new Coroutine();
        }

        public Coroutine StartCoroutine(string methodName)
        {
            return StartCoroutine((IEnumerator)Application.Invoke(this, Application.Method(GetType(), methodName), null));
        }

        public static void print(object message) { Debug.Log(message); }

        static bool Step(Routine r)
        {
            if (!r.steps.MoveNext()) return false;
            // Any yielded value other than WaitForSeconds resumes on a later frame here, including
            // a Coroutine from a nested StartCoroutine. Unity waits until the nested coroutine has
            // finished.
            WaitForSeconds wait = r.steps.Current as WaitForSeconds;
            r.until = wait == null ? 0 : Time.time + wait.seconds - 1e-4f;
            r.frame = Time.frameCount;
            return true;
        }

        internal static void ResumeCoroutines()
        {
            foreach (Routine r in routines.ToList())
            {
                if (!r.owner || !r.owner.gameObject.activeInHierarchy) routines.Remove(r);
                else if (r.frame < Time.frameCount && Time.time >= r.until && !Step(r)) routines.Remove(r);
            }
        }

        internal static void StopAll() { routines.Clear(); }
    }

    public class Transform : Component
    {
        Transform parentTransform;
        internal List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        Quaternion rotationInParent = Quaternion.identity;
        Vector3 euler;

        public Quaternion localRotation
        {
            get { return rotationInParent; }
            set { rotationInParent = value; euler = value.eulerAngles; }
        }

        public Vector3 localEulerAngles
        {
            get { return euler; }
            set { euler = value; rotationInParent = Quaternion.Euler(value.x, value.y, value.z); }
        }

        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                Vector3 p = position;
                Quaternion r = rotation;
                if (parentTransform != null) parentTransform.children.Remove(this);
                parentTransform = value;
                if (value != null) value.children.Add(this);
                position = p;
                rotation = r;
            }
        }

        public Transform root { get { return parentTransform == null ? this : parentTransform.root; } }
        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }
        /// <summary>
        /// Only direct children are searched, by exact name, so a path with "/" finds nothing.
        /// Unity's Transform.Find follows such paths.
        /// </summary>
        public Transform Find(string name) { return children.FirstOrDefault(child => child.name == name); }

        public Vector3 lossyScale { get { return parentTransform == null ? localScale : Vector3.Scale(parentTransform.lossyScale, localScale); } }

        public Vector3 position
        {
            get { return parentTransform == null ? localPosition : parentTransform.TransformPoint(localPosition); }
            set { localPosition = parentTransform == null ? value : parentTransform.InverseTransformPoint(value); }
        }

        public Quaternion rotation
        {
            get { return parentTransform == null ? localRotation : parentTransform.rotation * localRotation; }
            set { localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
        }

        public Vector3 forward { get { return rotation * Vector3.forward; } }

        public Vector3 TransformPoint(Vector3 p) { return position + rotation * Vector3.Scale(lossyScale, p); }

        public Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 s = lossyScale, local = Quaternion.Inverse(rotation) * (p - position);
            return new Vector3(local.x / s.x, local.y / s.y, local.z / s.z);
        }

        public Vector3 TransformDirection(Vector3 direction) { return rotation * direction; }
        public void Rotate(float x, float y, float z) { localRotation = localRotation * Quaternion.Euler(x, y, z); }
        public void Translate(float x, float y, float z) { position += rotation * new Vector3(x, y, z); }
        public void LookAt(Transform target) { LookAt(target.position); }
        public void LookAt(Vector3 worldPosition) { rotation = Quaternion.LookRotation(worldPosition - position); }
    }
}
