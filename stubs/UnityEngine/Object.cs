// Stand-in for Unity's engine (Unity is not here): objects, components, behaviours and the
// hierarchy, with only the members the project calls, each doing its plain work.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        public virtual string name { get; set; }

        public static implicit operator bool(Object o) { return (object)o != null && !o.destroyed; }

        /// <summary>
        /// Destruction takes effect at once here and calls neither OnDisable nor OnDestroy. Unity
        /// defers destruction to the end of the frame and calls both.
        /// </summary>
        public static void Destroy(Object o)
        {
            if (!o) return;
            o.destroyed = true;
            var go = o as GameObject;
            if (go == null)
            {
                ((Component)o).gameObject.components.Remove((Component)o);
                return;
            }
            GameObject.all.Remove(go);
            foreach (var c in go.components) c.destroyed = true;
            foreach (var child in go.transform.children.ToArray()) Destroy(child.gameObject);
            go.transform.parent = null;
        }

        public static void DontDestroyOnLoad(Object o)
        {
            (o as GameObject ?? ((Component)o).gameObject).kept = true;
        }

        public static Object FindObjectOfType(System.Type type)
        {
            return GameObject.Active().FirstOrDefault(type.IsInstanceOfType);
        }
    }

    public sealed class GameObject : Object
    {
        // Every live object, in creation order.
        internal static readonly List<GameObject> all = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        internal bool kept;
        bool active = true;
        /// <summary>
        /// Any string is accepted as a tag in this stub, unlike Unity, which throws for a tag that
        /// is not defined.
        /// </summary>
        public string tag = "Untagged";
        public Transform transform { get; private set; }
        public GameObject gameObject { get { return this; } }

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            all.Add(this);
        }

        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

        /// <summary>
        /// Hiding here calls no OnDisable, and neither does turning enabled off. Unity calls
        /// OnDisable in both cases.
        /// </summary>
        public void SetActive(bool value)
        {
            if (active == value) return;
            active = value;
            Debug.Log(name + (value ? " shown" : " hidden"));
            if (value) foreach (var t in transform.Tree().ToArray()) foreach (var c in t.gameObject.components.ToArray()) (c as Behaviour)?.Wake();
        }

        /// <summary>
        /// No Awake is called here, only OnEnable. Unity calls Awake first.
        /// </summary>
        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            components.Add(c);
            (c as Behaviour)?.Wake();
            return c;
        }

        public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }

        // The components of every active object, in creation order.
        internal static IEnumerable<Component> Active() { return all.Where(g => g.activeInHierarchy).SelectMany(g => g.components); }

        public static GameObject FindGameObjectWithTag(string tag) { return FindGameObjectsWithTag(tag).FirstOrDefault(); }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return all.Where(g => g.tag == tag && g.activeInHierarchy).ToArray();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }

        public T[] GetComponentsInChildren<T>()
        {
            return transform.Tree().Where(t => t.gameObject.activeInHierarchy).SelectMany(t => t.gameObject.components.OfType<T>()).ToArray();
        }
    }

    public class Behaviour : Component
    {
        bool on = true;

        public bool enabled
        {
            get { return on; }
            set
            {
                if (on == value) return;
                on = value;
                Debug.Log(name + " " + GetType().Name + (value ? " on" : " off"));
                Wake();
            }
        }

        // OnEnable, as Unity calls it when a behaviour comes alive on an active object.
        internal void Wake()
        {
            if (on && gameObject.activeInHierarchy) Host.Call(this, "OnEnable");
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        public void Invoke(string methodName, float time)
        {
            Host.invokes.Add(new Host.Routine { owner = this, method = methodName, until = Time.now + time });
        }

        public void CancelInvoke() { Host.invokes.RemoveAll(i => i.owner == this); }

        public void StartCoroutine(IEnumerator routine) { Host.Resume(new Host.Routine { owner = this, body = routine }); }

        public static void print(object message) { Debug.Log(message); }
    }

    public class Transform : Component
    {
        Transform up;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        // Set by LookAt: the unit direction the object faces.
        public Vector3 forward;
        // Summed by Rotate, in degrees.
        public Vector3 eulerAngles;

        /// <summary>
        /// Only parent positions are summed here. Unity also applies each parent's rotation and
        /// scale.
        /// </summary>
        public Vector3 position
        {
            get { return (up == null ? new Vector3() : up.position) + localPosition; }
            set { localPosition = value - (up == null ? new Vector3() : up.position); }
        }

        public Transform parent
        {
            get { return up; }
            set
            {
                if (up != null) up.children.Remove(this);
                up = value;
                if (value != null) value.children.Add(this);
            }
        }

        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }
        public void LookAt(Vector3 worldPosition) { forward = (worldPosition - position).normalized; }
        public void Rotate(float xAngle, float yAngle, float zAngle) { eulerAngles += new Vector3(xAngle, yAngle, zAngle); }

        // This transform and all below it.
        internal IEnumerable<Transform> Tree()
        {
            return new[] { this }.Concat(children.SelectMany(c => c.Tree()));
        }
    }
}
