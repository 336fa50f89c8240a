// A stand-in for Unity's scene and player loop, not the real engine: the scene's registries,
// Instantiate/Destroy/Find, and the frame (Start, Update, FixedUpdate, one physics step, pending
// destroys). Host is not a Unity API: it is the handle of the host program that runs the game.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        // Empties the scene and all static state of the stand-in.
        public static void Reset()
        {
            Scene.Reset();
            Physics.Reset();
            Input.Reset();
            Time.timeScale = 1f;
            QualitySettings.level = 0;
            PlayerPrefs.Clear();
            Resources.Reset();
        }

        public static void Seed(int seed) => Random.Seed(seed);

        public static void Frame() => Scene.Frame();

        // The touches of the next frame only; Input.mousePosition goes to the last one.
        public static void SetTouches(params Touch[] touches)
        {
            Input.touches.Clear();
            Input.touches.AddRange(touches);
            if (touches.Length > 0) Input.mousePosition = touches[touches.Length - 1].position;
        }

        // GetKeyDown / GetKeyUp answer true during the next frame.
        public static void PressKey(KeyCode key) => Input.down.Add(key);

        public static void ReleaseKey(KeyCode key) => Input.up.Add(key);

        // Live scene objects, in creation order.
        public static IEnumerable<GameObject> Objects => Scene.objects.ToArray();

        // Objects that GameObject.Find has returned, distinct, in order.
        public static IEnumerable<GameObject> Found => Scene.found.ToArray();

        // The components of an object, without the blank ones that GetComponent adds to objects made by Find.
        public static IEnumerable<Component> Components(GameObject go) => go.components.ToArray();

        public static bool IsActive(GameObject go) => go != null && !go.destroyed && go.activeInHierarchy;

        public static void LoadPrefs(string path) => PlayerPrefs.Load(path);

        public static void SavePrefs() => PlayerPrefs.Save();
    }

    internal static class Scene
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Collider> colliders = new List<Collider>();
        internal static readonly List<Rigidbody> bodies = new List<Rigidbody>();
        internal static readonly List<HingeJoint> joints = new List<HingeJoint>();
        internal static readonly List<GameObject> found = new List<GameObject>();
        static readonly HashSet<GameObject> foundSet = new HashSet<GameObject>();
        static readonly List<Object> pending = new List<Object>();
        static readonly HashSet<Object> pendingSet = new HashSet<Object>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static bool removed;

        internal static void Reset()
        {
            foreach (GameObject g in objects)
            {
                g.destroyed = true;
                g.inScene = false;
            }
            objects.Clear();
            behaviours.Clear();
            colliders.Clear();
            bodies.Clear();
            joints.Clear();
            found.Clear();
            foundSet.Clear();
            pending.Clear();
            pendingSet.Clear();
        }

        internal static void AddObject(GameObject g)
        {
            g.inScene = true;
            objects.Add(g);
        }

        internal static void Register(Component c)
        {
            switch (c)
            {
                case MonoBehaviour m: behaviours.Add(m); break;
                case Collider col: colliders.Add(col); break;
                case Rigidbody body: bodies.Add(body); break;
                case HingeJoint joint: joints.Add(joint); break;
            }
        }

        // The active object of that name, else a new blank one that answers GetComponent with blank components.
        internal static GameObject Find(string name)
        {
            GameObject result = null;
            foreach (GameObject g in objects)
                if (!g.destroyed && g.name == name && g.activeInHierarchy) { result = g; break; }
            // Unity returns null when no active object has the name; this stub makes a new active
            // scene object instead, marked so that GetComponent answers with blank components, and
            // later Finds of that name return it.
            if (result == null) result = new GameObject(name) { madeByFind = true };
            if (foundSet.Add(result)) found.Add(result);
            return result;
        }

        internal static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            // Unity can also clone a component or another asset; this stub throws for anything but
            // a GameObject, null included.
            if (original is not GameObject source)
                throw new ArgumentException("Instantiate: only GameObjects can be cloned here, not " + (original?.GetType().Name ?? "null"));
            GameObject copy = CloneTree(source, null);
            copy.name = source.name + "(Clone)";
            copy.transform.localPosition = position;
            copy.transform.localRotation = rotation;
            Bring(copy);
            return copy;
        }

        static GameObject CloneTree(GameObject source, GameObject parent)
        {
            var g = new GameObject(source.name, false) { activeSelf = source.activeSelf, isStatic = source.isStatic };
            g.transform.CopyFrom(source.transform);
            foreach (Component c in source.components)
                if (!(c is Transform) && !c.destroyed) g.components.Add(c.CloneFor(g));
            if (parent != null)
            {
                g.transform.parentT = parent.transform;
                parent.transform.children.Add(g.transform);
            }
            foreach (Transform child in source.transform.children) CloneTree(child.go, g);
            return g;
        }

        static void Bring(GameObject g)
        {
            AddObject(g);
            foreach (Component c in g.components) Register(c);
            foreach (Transform child in g.transform.children) Bring(child.go);
        }

        internal static void QueueDestroy(Object obj)
        {
            if (!obj.destroyed && pendingSet.Add(obj)) pending.Add(obj);
        }

        static void DestroyPending()
        {
            Object[] list = pending.ToArray();
            pending.Clear();
            pendingSet.Clear();
            foreach (Object obj in list)
            {
                switch (obj)
                {
                    case GameObject g:
                        if (g.destroyed) break;
                        g.transform.parentT?.children.Remove(g.transform);
                        MarkTree(g);
                        removed = true;
                        break;
                    case Transform _:
                        break; // Unity does not destroy a transform on its own
                    case Component c:
                        RemoveComponent(c);
                        break;
                    default:
                        obj.destroyed = true;
                        break;
                }
            }
            if (!removed) return;
            removed = false;
            objects.RemoveAll(o => o.destroyed);
            behaviours.RemoveAll(o => o.destroyed);
            colliders.RemoveAll(o => o.destroyed);
            bodies.RemoveAll(o => o.destroyed);
            joints.RemoveAll(o => o.destroyed);
        }

        static void MarkTree(GameObject g)
        {
            g.destroyed = true;
            foreach (Component c in g.components) c.destroyed = true;
            foreach (Transform child in g.transform.children) MarkTree(child.go);
        }

        internal static void RemoveComponent(Component c)
        {
            if (c.destroyed) return;
            c.destroyed = true;
            c.go?.components.Remove(c);
            removed = true;
        }

        static bool Live(MonoBehaviour b) =>
            !b.destroyed && b.enabled && b.go != null && !b.go.destroyed && b.go.activeInHierarchy;

        internal static void Frame()
        {
            var snapshot = new List<MonoBehaviour>();
            foreach (MonoBehaviour b in behaviours)
                if (Live(b)) snapshot.Add(b);
            foreach (MonoBehaviour b in snapshot)
                if (!b.started && Live(b))
                {
                    b.started = true;
                    Call(b, "Start", null);
                }
            foreach (MonoBehaviour b in snapshot)
                if (Live(b)) Call(b, "Update", null);
            // FixedUpdate runs once per frame, after Update, and is followed by one physics step
            // of deltaTime; in Unity FixedUpdate comes before Update, on a fixed timestep that can
            // run it zero or several times a frame.
            foreach (MonoBehaviour b in snapshot)
                if (Live(b)) Call(b, "FixedUpdate", null);
            Physics.Step(Time.deltaTime);
            DestroyPending();
            Input.EndFrame();
        }

        // Collision, trigger and joint messages go to every behaviour of the object, enabled or not (as in Unity).
        internal static void Send(GameObject g, string message, object arg)
        {
            foreach (Component c in g.components.ToArray())
                if (c is MonoBehaviour b && !b.destroyed) Call(b, message, arg);
        }

        // Calls the (usually private) message method of that name; an exception is printed and the frame goes on.
        static void Call(MonoBehaviour b, string message, object arg)
        {
            MethodInfo method = Lookup(b.GetType(), message, arg?.GetType());
            if (method == null) return;
            object[] args = method.GetParameters().Length == 0 ? null : new[] { arg };
            try
            {
                method.Invoke(b, BindingFlags.DoNotWrapExceptions, null, args, null);
            }
            catch (Exception e)
            {
                string first = (e.StackTrace ?? "").Split('\n')[0].Trim();
                if (first.StartsWith("at ")) first = first.Substring(3);
                Console.Out.WriteLine($"Exception in {b.GetType().Name}.{message}: {e.GetType().Name}: {e.Message.Replace('\n', ' ').Replace("\r", "")} at {first}");
            }
        }

        static MethodInfo Lookup(Type type, string message, Type argType)
        {
            if (methods.TryGetValue((type, message), out MethodInfo cached)) return cached;
            MethodInfo found = null;
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && found == null; t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(flags))
                {
                    if (m.Name != message || m.IsGenericMethodDefinition) continue;
                    ParameterInfo[] p = m.GetParameters();
                    if (p.Length == 0 || (p.Length == 1 && argType != null && p[0].ParameterType.IsAssignableFrom(argType)))
                    {
                        found = m;
                        break;
                    }
                }
            methods[(type, message)] = found;
            return found;
        }
    }
}
