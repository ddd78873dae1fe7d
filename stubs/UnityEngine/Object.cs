// Stand-in for Unity's scene objects (UnityEngine.Object, GameObject, Component, Behaviour,
// MonoBehaviour, Transform): plain C# objects that the Engine loop drives as Unity does.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        public static implicit operator bool(Object o) => (object)o != null && !o.destroyed;

        /// <summary>
        /// This stub destroys immediately and accepts only a GameObject, whereas Unity defers
        /// destruction to the end of the frame and can also destroy a single component.
        /// </summary>
        public static void Destroy(Object o)
        {
            var go = (GameObject)o;
            foreach (var child in go.transform.children.ToArray()) Destroy(child.gameObject);
            go.destroyed = true;
            GameObject.all.Remove(go);
            foreach (var comp in go.components) comp.destroyed = true;
        }

        public static void DontDestroyOnLoad(Object o) => ((GameObject)o).kept = true;
    }

    public class GameObject : Object
    {
        internal static readonly List<GameObject> all = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        internal bool kept;
        public string tag = "Untagged";
        public bool activeSelf { get; private set; } = true;
        public Transform transform { get; }

        public GameObject(string name = "New Game Object")
        {
            this.name = name;
            transform = AddComponent<Transform>();
            all.Add(this);
        }

        public bool activeInHierarchy => activeSelf && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>
        /// This stub only sets the flag, whereas Unity also calls OnEnable or OnDisable.
        /// </summary>
        public void SetActive(bool value) => activeSelf = value;

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            components.Add(c);
            if (c is MonoBehaviour b) Engine.behaviours.Add(b);
            return c;
        }

        public T GetComponent<T>() where T : class
        {
            foreach (var c in components) if (c is T t) return t;
            return null;
        }

        public static GameObject Find(string name) => all.Find(g => g.name == name && g.activeInHierarchy);

        public static GameObject FindGameObjectWithTag(string tag) => all.Find(g => g.tag == tag && g.activeInHierarchy);

        public static GameObject FindWithTag(string tag) => FindGameObjectWithTag(tag);

        public void SendMessage(string methodName, object value = null)
        {
            if (!activeInHierarchy) return;
            foreach (var c in components.ToArray())
                if (c is MonoBehaviour b && b.enabled) Engine.Call(b, methodName, value);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public bool CompareTag(string t) => gameObject.tag == t;
        public T GetComponent<T>() where T : class => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public void Invoke(string methodName, float time) => Engine.invokes.Add((this, methodName, Time.time + time));
    }

    public class Transform : Component
    {
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;
        public Transform parent { get; private set; }
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + parent.rotation * localPosition;
            set => localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position);
        }

        public Quaternion rotation
        {
            get => parent == null ? localRotation : parent.rotation * localRotation;
            set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
        }

        public Vector3 eulerAngles
        {
            get => rotation.eulerAngles;
            set => rotation = Quaternion.Euler(value);
        }

        public Vector3 forward => rotation * new Vector3(0, 0, 1);
        public Vector3 right => rotation * new Vector3(1, 0, 0);

        /// <summary>A direct child by name, active or not.</summary>
        public Transform Find(string n) => children.Find(c => c.gameObject.name == n);

        public void Rotate(float xAngle, float yAngle, float zAngle) => localRotation = localRotation * Quaternion.Euler(xAngle, yAngle, zAngle);

        /// <summary>Keeps the world position and rotation, as Unity's SetParent does by default.</summary>
        public void SetParent(Transform p)
        {
            Vector3 pos = position;
            Quaternion rot = rotation;
            parent?.children.Remove(this);
            parent = p;
            p?.children.Add(this);
            position = pos;
            rotation = rot;
        }
    }
}
