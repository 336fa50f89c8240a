// A stand-in for Unity's object model (UnityEngine.Object, GameObject, Component, Behaviour,
// MonoBehaviour), not the real engine: written from the calls the game makes. The scene that
// holds the objects, and the frames that run them, are in Host.cs.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        static int lastId;
        internal int id = ++lastId;
        internal bool destroyed;
        string objectName = "";

        public string name { get => GetName(); set => SetName(value); }

        internal virtual string GetName() => objectName;
        internal virtual void SetName(string value) => objectName = value;
        internal void NewId() => id = ++lastId;

        // Clones a GameObject with its children and components; name + "(Clone)".
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) =>
            Scene.Instantiate(original, position, rotation);

        // Carried out at the end of the frame; null is ignored.
        public static void Destroy(Object obj)
        {
            if (obj is not null) Scene.QueueDestroy(obj);
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal readonly Transform transformComponent;
        internal bool activeSelf = true;
        internal bool inScene;
        internal bool madeByFind;

        public GameObject() : this("New Game Object") { }

        public GameObject(string name) : this(name, true) { }

        // inScene false: a prefab that only Instantiate brings into the scene.
        internal GameObject(string name, bool inScene)
        {
            this.name = name;
            transformComponent = new RectTransform();
            transformComponent.go = this;
            components.Add(transformComponent);
            if (inScene) Scene.AddObject(this);
        }

        public Transform transform => transformComponent;

        public bool isStatic { get; set; }

        public void SetActive(bool value) => activeSelf = value;

        internal bool activeInHierarchy
        {
            get
            {
                for (Transform t = transformComponent; t != null; t = t.parentT)
                    if (!t.go.activeSelf) return false;
                return true;
            }
        }

        public T AddComponent<T>() where T : Component, new() => (T)Attach(new T());

        internal Component Attach(Component c)
        {
            c.go = this;
            components.Add(c);
            if (inScene) Scene.Register(c);
            return c;
        }

        public T GetComponent<T>()
        {
            T found = Own<T>();
            return found == null && madeByFind ? Blank<T>() : found;
        }

        // Self first, then the children depth-first.
        public T GetComponentInChildren<T>()
        {
            T found = InChildren<T>(this);
            return found == null && madeByFind ? Blank<T>() : found;
        }

        // Depth-first, self first, inactive objects included.
        public T[] GetComponentsInChildren<T>()
        {
            var list = new List<T>();
            Collect(this, list);
            return list.ToArray();
        }

        public static GameObject Find(string name) => Scene.Find(name);

        internal T Own<T>()
        {
            foreach (Component c in components)
                if (c is T t) return t;
            return default;
        }

        static T InChildren<T>(GameObject g)
        {
            T found = g.Own<T>();
            if (found != null) return found;
            foreach (Transform child in g.transformComponent.children)
            {
                found = InChildren<T>(child.go);
                if (found != null) return found;
            }
            return default;
        }

        static void Collect<T>(GameObject g, List<T> list)
        {
            foreach (Component c in g.components)
                if (c is T t) list.Add(t);
            foreach (Transform child in g.transformComponent.children) Collect(child.go, list);
        }

        // An object made by Find stands for a scene object we do not have: it answers with a blank component.
        T Blank<T>()
        {
            Type type = typeof(T);
            if (!typeof(Component).IsAssignableFrom(type) || type.IsAbstract || type == typeof(Transform) || type == typeof(RectTransform))
                return default;
            return (T)(object)Attach((Component)Activator.CreateInstance(type));
        }
    }

    public class Component : Object
    {
        internal GameObject go;

        public GameObject gameObject => go;

        public Transform transform => go?.transformComponent;

        internal override string GetName() => go != null ? go.name : base.GetName();

        internal override void SetName(string value)
        {
            if (go != null) go.name = value;
            else base.SetName(value);
        }

        public T GetComponent<T>() => go != null ? go.GetComponent<T>() : default;

        public T GetComponentInChildren<T>() => go != null ? go.GetComponentInChildren<T>() : default;

        public T[] GetComponentsInChildren<T>() => go != null ? go.GetComponentsInChildren<T>() : new T[0];

        // A memberwise copy that belongs to `owner` (used by Instantiate).
        internal virtual Component CloneFor(GameObject owner)
        {
            var c = (Component)MemberwiseClone();
            c.NewId();
            c.go = owner;
            c.destroyed = false;
            return c;
        }
    }

    public class Behaviour : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        public static void print(object message) => Debug.Log(message);

        internal override Component CloneFor(GameObject owner)
        {
            var c = (MonoBehaviour)base.CloneFor(owner);
            c.started = false;
            return c;
        }
    }
}
