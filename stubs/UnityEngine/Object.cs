// Stand-in for the Unity engine, not the real one: objects, components and transforms as src/ uses them.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        // A destroyed object compares equal to null, as in Unity.
        public static bool operator ==(Object a, Object b) => ReferenceEquals(a is null || a.destroyed ? null : a, b is null || b.destroyed ? null : b);
        public static bool operator !=(Object a, Object b) => !(a == b);

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object {
            return Instantiate(original, position, rotation, null);
        }
        // Copies the original's whole GameObject; references into its own hierarchy point into the copy's.
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object {
            var copies = new Dictionary<Object, Object>();
            GameObject source = original as GameObject ?? (original as Component).gameObject;
            GameObject copy = source.copy(copies);
            foreach (var pair in copies) {
                if (pair.Key is Component from && !(from is Transform)) {
                    copyFields(from, (Component)pair.Value, copies);
                }
            }
            copy.name = source.name + "(Clone)";
            copy.transform.parent = parent;
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            return (T)copies[original];
        }
        // Copies the fields Unity serializes: public ones and those marked [SerializeField].
        static void copyFields(Component from, Component to, Dictionary<Object, Object> copies) {
            for (Type type = from.GetType(); type != typeof(Component); type = type.BaseType) {
                foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
                    if (field.IsPublic || field.IsDefined(typeof(SerializeField))) {
                        object value = field.GetValue(from);
                        // References to other objects are remapped, but lists and arrays are
                        // shared with the original; Unity's serialization gives the copy its own.
                        field.SetValue(to, value is Object original && copies.TryGetValue(original, out Object copy) ? copy : value);
                    }
                }
            }
        }
        public static void Destroy(Object obj, float t = 0f) {
            PlayerLoop.destroys.Add((obj, Time.time + t));
        }
        public static T[] FindObjectsOfType<T>() where T : Object {
            return PlayerLoop.live<T>().ToArray();
        }
        // Runs the field initialisers where the type has a parameterless constructor.
        internal static Component create(Type type) {
            bool plain = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes) != null;
            return (Component)(plain ? Activator.CreateInstance(type, true) : RuntimeHelpers.GetUninitializedObject(type));
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true;
        public string tag = "Untagged";
        public int layer;
        public Transform transform { get; }

        public GameObject(string name) {
            this.name = name;
            transform = (Transform)attach(new Transform());
            PlayerLoop.objects.Add(this);
        }
        public bool activeSelf => active;
        internal bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>
        /// Only the flag changes; Unity also sends OnEnable or OnDisable to the object's
        /// behaviours.
        /// </summary>
        public void SetActive(bool value) {
            active = value;
        }
        public T AddComponent<T>() where T : Component {
            // No Awake is sent here; Unity calls Awake on the new behaviour before AddComponent
            // returns.
            return (T)attach(create(typeof(T)));
        }
        public T GetComponent<T>() {
            return components.OfType<T>().FirstOrDefault();
        }
        /// <summary>
        /// A message no behaviour handles is ignored here; Unity's SendMessage logs an error for it
        /// by default.
        /// </summary>
        public void SendMessage(string methodName, object value = null) {
            foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToList()) {
                PlayerLoop.call(behaviour, methodName, value);
            }
        }
        /// <summary>
        /// A tag that is not defined gives null here; Unity throws for it.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) {
            return PlayerLoop.objects.FirstOrDefault(found => found.tag == tag && found.activeInHierarchy);
        }
        internal Component attach(Component component) {
            component.gameObject = this;
            components.Add(component);
            return component;
        }
        internal GameObject copy(Dictionary<Object, Object> copies) {
            GameObject copy = new GameObject(name) { tag = tag, layer = layer, active = active };
            copies[this] = copy;
            copies[transform] = copy.transform;
            copy.transform.localPosition = transform.localPosition;
            copy.transform.localRotation = transform.localRotation;
            copy.transform.localScale = transform.localScale;
            foreach (Component component in components.Skip(1)) {
                copies[component] = copy.attach(create(component.GetType()));
            }
            foreach (Transform child in transform.children) {
                child.gameObject.copy(copies).transform.attachTo(copy.transform);
            }
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public T GetComponent<T>() {
            return gameObject.GetComponent<T>();
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool started;

        public static void print(object message) {
            Debug.Log(message);
        }
    }

    public class Transform : Component
    {
        internal Vector3 localPosition;
        internal Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = new Vector3(1f, 1f, 1f);
        internal readonly List<Transform> children = new List<Transform>();
        Transform parentTransform;

        internal Transform() {
        }
        // Setting the parent keeps the world position and rotation.
        public Transform parent {
            get => parentTransform;
            set {
                Vector3 keptPosition = position;
                Quaternion keptRotation = rotation;
                attachTo(value);
                position = keptPosition;
                rotation = keptRotation;
            }
        }
        public Vector3 position {
            // Parent scale is ignored here; Unity's world position includes the parents' scale.
            get => parent == null ? localPosition : parent.position + parent.rotation * localPosition;
            set => localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position);
        }
        public Quaternion rotation {
            get => parent == null ? localRotation : parent.rotation * localRotation;
            set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
        }
        public Vector3 forward => rotation * Vector3.forward;

        public void Translate(Vector3 translation) {
            position += rotation * translation;
        }
        internal void attachTo(Transform newParent) {
            parentTransform?.children.Remove(this);
            parentTransform = newParent;
            newParent?.children.Add(this);
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }
}
