// Stand-in for the Unity engine, not the engine: its objects, components and small services, in plain form.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name { get; set; }

        internal virtual bool destroyed => false;

        /// <summary>
        /// As in Unity, a destroyed object compares equal to null.
        /// </summary>
        public static bool operator ==(Object a, Object b)
        {
            return a is null || a.destroyed ? b is null || b.destroyed : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => other is Object other_object && this == other_object;
        public override int GetHashCode() => base.GetHashCode();

        internal Object Copy() => (Object)MemberwiseClone();

        public static GameObject Instantiate(GameObject original, Transform parent)
        {
            return original.Clone(parent, original.name + "(Clone)");
        }
        /// <summary>
        /// Copies the component's object and returns the copy's matching component.
        /// </summary>
        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            Component component = (Component)(Object)original;
            return (T)(Object)Instantiate(component.gameObject, parent).components[component.gameObject.components.IndexOf(component)];
        }
        public static void Destroy(Object target) => Engine.Destroy((GameObject)target);
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject, new() => new T();
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool is_destroyed;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public Transform transform { get; }
        public GameObject gameObject => this;
        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy => activeSelf && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);
        internal override bool destroyed => is_destroyed;

        public void SetActive(bool value) => activeSelf = value;
        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            return component;
        }
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T[] GetComponentsInChildren<T>()
        {
            return Family().Where(member => member.activeInHierarchy).SelectMany(member => member.components.OfType<T>()).ToArray();
        }

        /// <summary>
        /// This object, then its children's families in order.
        /// </summary>
        internal IEnumerable<GameObject> Family()
        {
            return transform.children.SelectMany(child => child.gameObject.Family()).Prepend(this);
        }

        /// <summary>
        /// Copies the object with its children; each component is copied field by field.
        /// </summary>
        internal GameObject Clone(Transform parent, string clone_name)
        {
            GameObject clone = new GameObject(clone_name) { activeSelf = activeSelf };
            clone.transform.parent = parent;
            clone.transform.localPosition = transform.localPosition;
            clone.transform.forward = transform.forward;
            foreach (Component component in components.Skip(1))
            {
                Component copy = (Component)component.Copy();
                copy.gameObject = clone;
                clone.components.Add(copy);
            }
            foreach (Transform child in transform.children)
            {
                child.gameObject.Clone(clone.transform, child.gameObject.name);
            }
            return clone;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        internal override bool destroyed => gameObject.destroyed;

        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>() => gameObject.GetComponentsInChildren<T>().FirstOrDefault();
        public T[] GetComponentsInChildren<T>() => gameObject.GetComponentsInChildren<T>();
        public T GetComponentInParent<T>()
        {
            for (Transform ancestor = transform; ancestor != null; ancestor = ancestor.parent)
            {
                if (ancestor.TryGetComponent(out T component))
                {
                    return component;
                }
            }
            return default;
        }
        public bool TryGetComponent<T>(out T component)
        {
            component = GetComponent<T>();
            return component != null;
        }
    }

    public class MonoBehaviour : Component
    {
        public void StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);
    }

    /// <summary>
    /// Position without rotation or scale: a child's position is its parent's plus its local one.
    /// </summary>
    public class Transform : Component, IEnumerable
    {
        internal readonly List<Transform> children = new List<Transform>();
        private Transform parent_transform;
        private Vector3 forward_direction = new Vector3(0, 0, 1);

        public Vector3 localPosition { get; set; }
        public Transform parent
        {
            get => parent_transform;
            set
            {
                parent_transform?.children.Remove(this);
                parent_transform = value;
                value?.children.Add(this);
            }
        }
        public Vector3 position
        {
            get => parent is null ? localPosition : parent.position + localPosition;
            set => localPosition = parent is null ? value : value - parent.position;
        }
        public Vector3 forward
        {
            get => forward_direction;
            set => forward_direction = value.normalized;
        }
        public Vector3 up => new Vector3(0, 1, 0);

        public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class CreateAssetMenu : Attribute
    {
        public string fileName { get; set; }
        public string menuName { get; set; }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time => (float)Engine.clock;
    }

    /// <summary>
    /// One generator with a fixed seed, so the same commands post the same orders.
    /// </summary>
    public static class Random
    {
        internal static System.Random generator;
        public static int Range(int min_inclusive, int max_exclusive) => generator.Next(min_inclusive, max_exclusive);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.Error.WriteLine(message);
        public static void LogError(object message) => Console.Error.WriteLine("Error: " + message);
    }
}
