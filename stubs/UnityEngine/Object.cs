// Stands in for Unity's engine, not the engine itself: a plain hierarchy of GameObjects and their components,
// with Unity's life cycle (Awake, OnEnable, Start, OnDisable) and Instantiate, and only the members this project uses.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }

        public static T Instantiate<T>(T original) where T : Object => Instantiate(original, null);

        // Copies the whole hierarchy; a public field that points into it points at the copy.
        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            var copies = new Dictionary<Object, Object>();
            // Only a GameObject can be copied here, unlike Unity, which also accepts a component
            // and returns the copy's matching component.
            var copy = ((GameObject)(Object)original).Copy(copies);
            copy.name = original.name + "(Clone)";
            // Only public fields are carried over, and a field holding a plain class, such as
            // LevelList, stays shared with the original; Unity also copies serialized private
            // fields and gives serializable classes their own copy.
            foreach (var (from, to) in copies)
                if (from is Component && !(from is Transform))
                    foreach (var field in from.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
                    {
                        var value = field.GetValue(from);
                        field.SetValue(to, value is Object o && copies.TryGetValue(o, out var c) ? c : value);
                    }
            copy.transform.parent = parent;
            copy.Wake();
            return (T)(Object)copy;
        }
    }

    public class GameObject : Object
    {
        bool active = true;
        readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = Attach(new RectTransform());
        }

        public Transform transform { get; }
        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (value == active) return;
            active = value;
            if (value)
            {
                Wake();
                return;
            }
            foreach (var behaviour in Behaviours(true).Where(b => b.live))
            {
                behaviour.live = false;
                behaviour.Send("OnDisable");
            }
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var component = Attach(new T());
            Wake();
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();
        public T GetComponentInChildren<T>() => GetComponentsInChildren<T>().FirstOrDefault();
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) =>
            Walk(includeInactive).SelectMany(g => g.components.OfType<T>()).ToArray();

        T Attach<T>(T component) where T : Component
        {
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        IEnumerable<GameObject> Walk(bool includeInactive)
        {
            if (!includeInactive && !activeInHierarchy) yield break;
            yield return this;
            foreach (var child in transform.children.ToList())
                foreach (var g in child.gameObject.Walk(includeInactive))
                    yield return g;
        }

        List<MonoBehaviour> Behaviours(bool includeInactive) => GetComponentsInChildren<MonoBehaviour>(includeInactive).ToList();

        // Awake once and OnEnable for what has just become active in the hierarchy, parents first; then Start once.
        internal void Wake()
        {
            var behaviours = Behaviours(false);
            foreach (var behaviour in behaviours.Where(b => !b.live && b.gameObject.activeInHierarchy))
            {
                behaviour.live = true;
                if (!behaviour.awake)
                {
                    behaviour.awake = true;
                    behaviour.Send("Awake");
                }
                behaviour.Send("OnEnable");
            }
            // Start runs here, in the same call as Awake and OnEnable, unlike Unity, which waits
            // until just before the behaviour's first frame update.
            foreach (var behaviour in behaviours.Where(b => b.live && !b.started))
            {
                behaviour.started = true;
                behaviour.Send("Start");
            }
        }

        internal GameObject Copy(Dictionary<Object, Object> copies)
        {
            var copy = new GameObject(name) { active = active };
            copies[transform] = copy.transform;
            foreach (var component in components.Skip(1))
                copies[component] = copy.Attach((Component)Activator.CreateInstance(component.GetType()));
            foreach (var child in transform.children)
                child.gameObject.Copy(copies).transform.parent = copy.transform;
            copies[this] = copy;
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }

        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => gameObject.GetComponentsInChildren<T>(includeInactive);
    }

    public class Transform : Component
    {
        Transform up;
        internal readonly List<Transform> children = new List<Transform>();

        public Transform parent
        {
            get => up;
            set
            {
                up?.children.Remove(this);
                up = value;
                value?.children.Add(this);
            }
        }
    }

    public class RectTransform : Transform { }

    public class MonoBehaviour : Component
    {
        internal bool awake, live, started;

        // Unity calls its messages by name, private ones included.
        internal void Send(string message) =>
            GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes)?.Invoke(this, null);
    }

    public class ScriptableObject : Object { }
    public class Sprite : Object { }
    public class Mesh : Object { }
    public class Material : Object { }
    public class MeshFilter : Component { public Mesh mesh; }
    public class MeshRenderer : Component { public Material material; }
    public class CanvasGroup : Component { public bool interactable; }
}
