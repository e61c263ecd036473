// Stand-in for Unity's Object, GameObject, Component, MonoBehaviour and Transform: not Unity, only
// the members that the game's scripts call, with Unity's documented behaviour. StandInPlayerLoop
// calls the scripts' messages.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

#pragma warning disable CS0660, CS0661
namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        public virtual string name { get; set; }

        static bool Alive(Object o) => (object)o != null && !o.destroyed;

        // As in Unity, a destroyed object equals null and converts to false.
        public static implicit operator bool(Object o) => Alive(o);
        public static bool operator ==(Object a, Object b) => ReferenceEquals(a, b) || !Alive(a) && !Alive(b);
        public static bool operator !=(Object a, Object b) => !(a == b);

        /// <summary>Takes effect at the end of the frame; a GameObject goes with its children.</summary>
        public static void Destroy(Object obj) => StandInPlayerLoop.Destroy(obj);
        /// <summary>
        /// A Component argument throws InvalidCastException in this stub, whereas Unity keeps that
        /// component's GameObject.
        /// </summary>
        public static void DontDestroyOnLoad(Object target) => ((GameObject)target).keptOnLoad = true;
        /// <summary>
        /// Only components on active objects are searched, so asking for GameObject gives null
        /// here, unlike Unity, which returns an active GameObject.
        /// </summary>
        public static Object FindObjectOfType(Type type) => StandInPlayerLoop.Running().FirstOrDefault(type.IsInstanceOfType);
        public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));

        /// <summary>
        /// Only a GameObject can be copied in this stub. A Component throws InvalidCastException,
        /// where Unity clones its GameObject and returns the copied component.
        /// </summary>
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) =>
            StandInPlayerLoop.Instantiate((GameObject)original, position, rotation);
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool prefab, keptOnLoad;
        public string tag = "Untagged";
        public int layer;
        public Transform transform { get; }
        public bool activeSelf { get; internal set; } = true;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public GameObject(string name)
        {
            this.name = name;
            transform = (Transform)Attach(typeof(Transform));
            StandInPlayerLoop.objects.Add(this);
        }

        internal Component Attach(Type type)
        {
            var component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public Component AddComponent(Type type)
        {
            foreach (RequireComponent required in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (GetComponent(required.type) == null) AddComponent(required.type);
            var component = Attach(type);
            StandInPlayerLoop.Enable(component);
            return component;
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component GetComponent(Type type) => components.FirstOrDefault(c => !c.destroyed && type.IsInstanceOfType(c));
        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
        public bool CompareTag(string tag) => this.tag == tag;

        public void SetActive(bool value)
        {
            if (value == activeSelf) return;
            if (!value) StandInPlayerLoop.Disable(this);
            activeSelf = value;
            if (value) StandInPlayerLoop.EnableAll(this);
        }

        public void SendMessage(string methodName, object value)
        {
            foreach (var component in components.ToList()) StandInPlayerLoop.Send(component, methodName, value);
        }

        /// <summary>
        /// Matches the name alone, whereas Unity reads a name that contains '/' as a path through
        /// the hierarchy.
        /// </summary>
        public static GameObject Find(string name) => StandInPlayerLoop.Active().FirstOrDefault(g => g.name == name);
        public static GameObject[] FindGameObjectsWithTag(string tag) => StandInPlayerLoop.Active().Where(g => g.tag == tag).ToArray();
    }

    public class Component : Object
    {
        internal bool awake, started;
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();

        public T GetComponentInParent<T>()
        {
            for (var t = transform; t != null; t = t.parent)
                if (t.gameObject.GetComponent<T>() is T found) return found;
            return default;
        }

        public T GetComponentInChildren<T>() =>
            transform.Hierarchy().Select(t => t.gameObject.GetComponent<T>()).FirstOrDefault(c => c != null);
    }

    public class MonoBehaviour : Component
    {
        public void StartCoroutine(IEnumerator routine) => StandInPlayerLoop.StartCoroutine(this, routine);
        public void InvokeRepeating(string methodName, float time, float repeatRate) =>
            StandInPlayerLoop.InvokeRepeating(this, methodName, time, repeatRate);
    }

    public class Transform : Component
    {
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        // World position and rotation follow the parent's; the parent's scale is left out.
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

        public Vector3 forward => rotation * Vector3.forward;

        /// <summary>As Unity's setter, keeps the world position and rotation.</summary>
        public Transform parent
        {
            get => parentTransform;
            set
            {
                Vector3 worldPosition = position;
                Quaternion worldRotation = rotation;
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
                position = worldPosition;
                rotation = worldRotation;
            }
        }

        internal IEnumerable<Transform> Hierarchy() => new[] { this }.Concat(children.ToList().SelectMany(c => c.Hierarchy()));
    }
}
