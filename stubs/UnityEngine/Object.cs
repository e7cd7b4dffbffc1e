// Stand-in for the Unity engine, written from the scripts' use: objects, game objects, components
// and transforms. It draws nothing; it keeps the hierarchy the scripts read and change.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        string objectName;
        internal bool destroyed;

        public virtual string name { get => objectName; set => objectName = value; }

        // A destroyed object counts as null, as the scripts expect after Destroy.
        internal static bool Alive(Object o) => (object)o != null && !o.destroyed;

        public static implicit operator bool(Object o) => Alive(o);

        public static bool operator ==(Object a, Object b)
        {
            if (!Alive(a) || !Alive(b))
                return !Alive(a) && !Alive(b);
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);

        public override bool Equals(object other) => ReferenceEquals(this, other);

        public override int GetHashCode() => base.GetHashCode();

        public override string ToString() => name;

        public static T Instantiate<T>(T original) where T : Object =>
            Instantiate(original, (original as GameObject).transform.position, (original as GameObject).transform.rotation);

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            // Only a GameObject can be copied: a component original ends in a null reference,
            // where Unity copies that component's whole object and returns the matching component
            // of the copy.
            GameObject copy = (original as GameObject).Clone(null);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            EngineLoop.Awaken(copy);
            return copy as T;
        }

        public static void Destroy(Object obj) => EngineLoop.DestroyLater(obj, 0);

        public static void Destroy(Object obj, float t) => EngineLoop.DestroyLater(obj, t);

        public static void DestroyImmediate(Object obj) => EngineLoop.DestroyNow(obj);

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component).gameObject;
            go.keepOnLoad = true;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool keepOnLoad;
        bool active = true;

        public Transform transform { get; private set; }
        public string tag { get; set; } = "Untagged";
        public int layer { get; set; }
        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public GameObject() : this("New Game Object")
        {
        }

        // Passing typeof(RectTransform) gives a UI object its RectTransform, as in the engine.
        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            transform = Array.IndexOf(components, typeof(RectTransform)) >= 0 ? new RectTransform() : new Transform();
            Attach(transform);
            EngineLoop.objects.Add(this);
            foreach (Type type in components)
            {
                if (type != typeof(RectTransform))
                    AddComponent(type);
            }
        }

        void Attach(Component component)
        {
            component.gameObject = this;
            components.Add(component);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        Component AddComponent(Type type)
        {
            Component component = (Component)Activator.CreateInstance(type, true);
            Attach(component);
            // On an active object of a playing scene Awake and OnEnable run at once.
            if (component is MonoBehaviour script && activeInHierarchy)
                EngineLoop.Wake(script);
            return component;
        }

        public T GetComponent<T>()
        {
            T[] found = GetComponents<T>();
            return found.Length > 0 ? found[0] : default;
        }

        public T[] GetComponents<T>()
        {
            List<T> found = new List<T>();
            foreach (Component component in components)
            {
                if (component is T match)
                    found.Add(match);
            }
            return found.ToArray();
        }

        /// <summary>
        /// Inactive objects are searched too, where Unity's GetComponentInChildren skips them
        /// unless asked to include inactive ones.
        /// </summary>
        public T GetComponentInChildren<T>()
        {
            T found = GetComponent<T>();
            for (int i = 0; found == null && i < transform.childCount; i++)
                found = transform.GetChild(i).gameObject.GetComponentInChildren<T>();
            return found;
        }

        public void SetActive(bool value)
        {
            bool wasActive = activeInHierarchy;
            if (wasActive && !value)
                EngineLoop.Disable(this);
            active = value;
            if (!wasActive && activeInHierarchy)
                EngineLoop.Awaken(this);
        }

        public static GameObject Find(string name)
        {
            foreach (GameObject go in EngineLoop.Live())
            {
                // Names are matched whole, so a path such as "Canvas/Panel" finds nothing, where
                // Unity's Find walks a path written with slashes.
                if (go.name == name)
                    return go;
            }
            return null;
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            GameObject[] found = FindGameObjectsWithTag(tag);
            return found.Length > 0 ? found[0] : null;
        }

        /// <summary>
        /// An unknown tag gives an empty array, and null from FindGameObjectWithTag, where Unity
        /// throws for a tag that is not defined in the project.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            List<GameObject> found = new List<GameObject>();
            foreach (GameObject go in EngineLoop.Live())
            {
                if (go.tag == tag)
                    found.Add(go);
            }
            return found.ToArray();
        }

        // Copies this object, its children and its components (field values copied) under parent.
        internal GameObject Clone(Transform parent)
        {
            GameObject copy = new GameObject(name + (parent == null ? "(Clone)" : ""), transform is RectTransform ? new[] { typeof(RectTransform) } : new Type[0]);
            copy.tag = tag;
            copy.layer = layer;
            copy.active = active;
            copy.transform.parent = parent;
            copy.transform.localPosition = transform.localPosition;
            copy.transform.rotation = transform.rotation;
            copy.transform.localScale = transform.localScale;
            foreach (Component component in components)
            {
                if (component is Transform)
                    continue;
                // A shallow copy: fields pointing at the original's objects or lists still point
                // at them, where Unity's Instantiate re-points references inside the copied
                // hierarchy to the copies.
                Component clone = component.Copy();
                if (clone is MonoBehaviour script)
                    script.awoken = script.started = false;
                copy.Attach(clone);
            }
            foreach (Transform child in transform.children)
                child.gameObject.Clone(copy.transform);
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }

        public override string name { get => gameObject.name; set => gameObject.name = value; }

        internal Component Copy() => (Component)MemberwiseClone();

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
    }

    // Positions are kept relative to the parent; rotation and scale do not carry down.
    public class Transform : Component
    {
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        internal Vector3 localPosition;

        public Quaternion rotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        public Vector3 position
        {
            get => parentTransform == null ? localPosition : parentTransform.position + localPosition;
            set => localPosition = parentTransform == null ? value : value - parentTransform.position;
        }

        public Transform parent
        {
            get => parentTransform;
            set
            {
                Vector3 world = position;
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
                position = world;
            }
        }

        public int childCount => children.Count;

        public Transform GetChild(int index) => children[index];
    }

    public class RectTransform : Transform
    {
    }

    public class MonoBehaviour : Component
    {
        internal bool awoken;
        internal bool started;

        public void StartCoroutine(IEnumerator routine) => EngineLoop.StartCoroutine(this, routine);

        /// <summary>
        /// Stops the routine whichever script started it, where Unity's StopCoroutine only stops
        /// coroutines run by this script.
        /// </summary>
        public void StopCoroutine(IEnumerator routine) => EngineLoop.StopCoroutines(r => r.routine == routine);

        // Coroutine enumerators are named after their method, e.g. "<NextLevel>d__3".
        public void StopCoroutine(string methodName) => EngineLoop.StopCoroutines(r => r.owner == this && r.routine.GetType().Name.StartsWith("<" + methodName + ">"));

        public void Invoke(string methodName, float time) => EngineLoop.Invoke(this, methodName, time);
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ExecuteInEditMode : Attribute
    {
    }
}
