// Stand-in for the Unity engine's object model (not rebuilt): objects, game objects, components and
// transforms, with Unity's null for destroyed objects.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public enum HideFlags { DontSave = 52 }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max) { }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        public RequireComponent(Type type) { }
    }

    public class Object
    {
        internal bool destroyed;

        public virtual string name { get; set; }

        public HideFlags hideFlags { get; set; }

        /// <summary>A destroyed object equals null, as in Unity.</summary>
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);

        public static implicit operator bool(Object o) => o != null;

        public override bool Equals(object other) => ReferenceEquals(this, other);

        public override int GetHashCode() => RuntimeHelpers.GetHashCode(this);

        public static void Destroy(Object obj, float t = 0) => Engine.DestroyAfter(obj, t);

        /// <summary>The components of that type on active scene objects.</summary>
        public static T[] FindObjectsOfType<T>() where T : Object =>
            Engine.components.FindAll(c => c is T && !c.destroyed && c.gameObject.activeInHierarchy).ConvertAll(c => (T)(object)c).ToArray();

        public static void DontDestroyOnLoad(Object obj)
        {
            GameObject go = obj as GameObject ?? (obj as Component)?.gameObject;
            while (go.transform.parent is not null) go = go.transform.parent.gameObject;
            go.kept = true;
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            GameObject source = original as GameObject ?? ((Component)(object)original).gameObject;
            var map = new Dictionary<Object, Object>();
            GameObject copy = Engine.Clone(source, map);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            return (T)map[original];
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true, prefab, kept;

        public string tag = "Untagged";

        public Transform transform { get; private set; }

        public GameObject(string name = "New Game Object", params Type[] components)
        {
            this.name = name;
            transform = (Transform)Attach(Array.IndexOf(components, typeof(RectTransform)) >= 0 ? new RectTransform() : new Transform());
            Engine.objects.Add(this);
            foreach (Type type in components)
                if (!typeof(Transform).IsAssignableFrom(type)) AddComponent(type);
        }

        public bool activeSelf => active;

        /// <summary>Active itself and every parent up, and not a prefab.</summary>
        public bool activeInHierarchy => active && !destroyed && (transform.parent is null ? !prefab : transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value) => active = value;

        public T GetComponent<T>()
        {
            foreach (Component c in components)
                if (c is T t) return t;
            return default;
        }

        public T[] GetComponentsInChildren<T>()
        {
            var found = new List<T>();
            Collect(found);
            return found.ToArray();
        }

        void Collect<T>(List<T> found)
        {
            foreach (Component c in components)
                if (c is T t) found.Add(t);
            foreach (Transform child in transform)
                if (child.gameObject.activeSelf) child.gameObject.Collect(found);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type) => Attach((Component)Activator.CreateInstance(type, true));

        internal Component Attach(Component c)
        {
            c.gameObject = this;
            components.Add(c);
            Engine.Register(c);
            return c;
        }

        public static GameObject Find(string name) => Engine.objects.Find(o => o.activeInHierarchy && o.name == name);

        public static GameObject FindGameObjectWithTag(string tag) => Engine.objects.Find(o => o.activeInHierarchy && o.tag == tag);

        public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.objects.FindAll(o => o.activeInHierarchy && o.tag == tag).ToArray();
    }

    public class Component : Object
    {
        internal bool awoken, started;

        public GameObject gameObject { get; internal set; }

        public Transform transform => gameObject.transform;

        public string tag => gameObject.tag;

        public override string name { get => gameObject.name; set => gameObject.name = value; }

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        public T[] GetComponentsInChildren<T>() => gameObject.GetComponentsInChildren<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);

        public void Invoke(string methodName, float time) => Engine.AddTimer(this, methodName, time, -1);

        public void InvokeRepeating(string methodName, float time, float repeatRate) => Engine.AddTimer(this, methodName, time, repeatRate);

        public void CancelInvoke(string methodName) => Engine.timers.RemoveAll(c => c.owner == this && c.method == methodName);
    }

    /// <summary>Position, rotation and scale; children are placed relative to their parent by position only.</summary>
    public class Transform : Component, IEnumerable
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform parentTransform;

        public Vector3 localPosition;
        public Quaternion rotation = Quaternion.identity;
        public Vector3 localScale = new Vector3(1, 1, 1);

        public Vector3 position
        {
            get => parentTransform is null ? localPosition : parentTransform.position + localPosition;
            set => localPosition = parentTransform is null ? value : value - parentTransform.position;
        }

        public Vector3 right => rotation * new Vector3(1, 0, 0);

        /// <summary>Setting the parent keeps the world position.</summary>
        public Transform parent { get => parentTransform; set => SetParent(value); }

        public void SetParent(Transform newParent)
        {
            Vector3 world = position;
            parentTransform?.children.Remove(this);
            parentTransform = newParent;
            newParent?.children.Add(this);
            position = world;
        }

        public IEnumerator GetEnumerator() => children.ToArray().GetEnumerator();
    }

    public class RectTransform : Transform { }
}
