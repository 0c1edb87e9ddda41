// Stand-in of the Unity engine, written from what the game's scripts call: objects, components,
// the Transform tree and the inspector attributes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        // A destroyed object equals null and is false as a bool.
        public static implicit operator bool(Object o) => !ReferenceEquals(o, null) && !o.destroyed;
        public static bool operator ==(Object a, Object b) => ReferenceEquals(a ? a : null, b ? b : null);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => ReferenceEquals(this, other);
        public override int GetHashCode() => base.GetHashCode();

        // Takes effect at the end of the frame.
        public static void Destroy(Object obj) => Host.destroying.Add(obj);

        /// <summary>
        /// A component passed here throws InvalidCastException, and a child object is kept too,
        /// while Unity accepts a component (keeping its GameObject) and keeps only root objects.
        /// </summary>
        public static void DontDestroyOnLoad(Object target) => ((GameObject)target).kept = true;

        // Clones the object with its children and components; references inside the copied tree
        // point at the copies. The clone wakes at once.
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            var clones = new Dictionary<Object, Object>();
            GameObject copy = original.CloneTree(null, clones);
            foreach (var pair in clones)
            {
                if (pair.Key is Component from && !(from is Transform)) Host.CopyFields(from, (Component)pair.Value, clones);
            }
            copy.name = original.name + "(Clone)";
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            Host.Wake(copy);
            return copy;
        }
    }

    public class GameObject : Object
    {
        string tagName = "Untagged";
        public int layer;
        internal bool active = true, kept;
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            Attach(new Transform());
            Host.objects.Add(this);
        }

        public string tag
        {
            get => tagName;
            set => tagName = Host.tags.Contains(value) ? value : throw new ArgumentException("Tag: " + value + " is not defined.");
        }

        public Transform transform => (Transform)components[0];
        public bool activeSelf => active;
        public bool activeInHierarchy => active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            active = value;
            if (value)
            {
                Host.Wake(this);
                return;
            }
            // Coroutines stop with their object.
            foreach (Coroutine routine in Host.routines)
            {
                if (!routine.owner.gameObject.activeInHierarchy) routine.done = true;
            }
        }

        // A Transform type (RectTransform) takes the place of the object's Transform.
        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            if (component is Transform)
            {
                // The new Transform starts with no parent, no children and a zero position, while
                // Unity's replacement keeps the old Transform's place in the hierarchy.
                components[0] = component;
                component.gameObject = this;
                return component;
            }
            Attach(component);
            if (component is MonoBehaviour) Host.WakeOne(this);
            return component;
        }

        void Attach(Component component)
        {
            component.gameObject = this;
            components.Add(component);
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        public T GetComponentInChildren<T>(bool includeInactive)
        {
            T found = includeInactive || activeInHierarchy ? GetComponent<T>() : default;
            foreach (Transform child in transform.children)
            {
                if (found == null) found = child.gameObject.GetComponentInChildren<T>(includeInactive);
            }
            return found;
        }

        /// <summary>
        /// The name must match in full here, while Unity also reads a name containing '/' as a path
        /// through the hierarchy.
        /// </summary>
        public static GameObject Find(string name) => Host.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);

        public static GameObject FindGameObjectWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();

        /// <summary>
        /// A tag that is not defined gives an empty array here, and null from
        /// FindGameObjectWithTag, where Unity throws.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag) => Host.objects.Where(o => o.tag == tag && o.activeInHierarchy).ToArray();

        internal GameObject CloneTree(Transform parent, Dictionary<Object, Object> clones)
        {
            var copy = new GameObject(name) { tagName = tagName, layer = layer, active = active };
            copy.transform.SetParent(parent, false);
            copy.transform.localPosition = transform.localPosition;
            copy.transform.localRotation = transform.localRotation;
            clones[this] = copy;
            clones[transform] = copy.transform;
            foreach (Component component in components.Skip(1))
            {
                var clone = (Component)Activator.CreateInstance(component.GetType());
                copy.Attach(clone);
                clones[component] = clone;
            }
            foreach (Transform child in transform.children.ToList())
            {
                child.gameObject.CloneTree(copy.transform, clones);
            }
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        internal bool awoken, started;

        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        public T GetComponentInChildren<T>(bool includeInactive) => gameObject.GetComponentInChildren<T>(includeInactive);
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// This is a plain field here, so setting it calls no OnEnable or OnDisable as Unity's
        /// enabled property does.
        /// </summary>
        public bool enabled = true;

        public bool isActiveAndEnabled => enabled && !destroyed && gameObject.activeInHierarchy;
    }

    public class MonoBehaviour : Behaviour
    {
        // Runs the first step at once.
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var coroutine = new Coroutine { owner = this, routine = routine };
            Host.routines.Add(coroutine);
            coroutine.Step();
            return coroutine;
        }

        public void StopAllCoroutines()
        {
            foreach (Coroutine routine in Host.routines)
            {
                if (routine.owner == this) routine.done = true;
            }
        }

        // Calls the named method after the given scaled time.
        public void Invoke(string methodName, float time) => Host.invokes.Add((this, methodName, Host.time + time));
    }

    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal long frame;
        internal double until;
        internal bool done;

        // null waits one frame; WaitForSeconds waits that much scaled time.
        internal void Step()
        {
            done = !routine.MoveNext();
            frame = Host.frame;
            until = routine.Current is WaitForSeconds wait ? Host.time + wait.seconds : 0;
        }
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public class Transform : Component
    {
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        internal readonly List<Transform> children = new List<Transform>();

        public Transform parent { get; private set; }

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

        public Vector3 right => rotation * new Vector3(1, 0, 0);
        public Vector3 forward => rotation * new Vector3(0, 0, 1);

        public void Rotate(Vector3 eulers) => localRotation = localRotation * Quaternion.Euler(eulers.x, eulers.y, eulers.z);

        public void Rotate(float xAngle, float yAngle, float zAngle) => Rotate(new Vector3(xAngle, yAngle, zAngle));

        public void SetParent(Transform newParent, bool worldPositionStays = true)
        {
            Vector3 oldPosition = position;
            Quaternion oldRotation = rotation;
            parent?.children.Remove(this);
            parent = newParent;
            parent?.children.Add(this);
            if (!worldPositionStays) return;
            position = oldPosition;
            rotation = oldRotation;
        }
    }

    public class RectTransform : Transform
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute
    {
    }

    /// <summary>
    /// The required type is ignored, so AddComponent adds no missing component here as Unity would.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class RequireComponent : Attribute
    {
        public RequireComponent(Type requiredComponent)
        {
        }
    }
}
