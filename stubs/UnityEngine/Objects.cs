// Stand-in for the Unity engine, written for this project: objects, components and the transform.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;
        internal virtual bool alive => !destroyed;

        public static implicit operator bool(Object o) => (object)o != null && o.alive;

        // Clones original's object with its children under parent and returns the clone's counterpart of original.
        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            GameObject source = original as GameObject ?? (original as Component).gameObject, copy = Clone(source, parent);
            return (original is GameObject ? (Object)copy : copy.components[source.components.IndexOf(original as Component)]) as T;
        }

        static GameObject Clone(GameObject source, Transform parent)
        {
            // The clone keeps the original's name, where Unity adds "(Clone)".
            GameObject go = new GameObject(source.name) { tag = source.tag, layer = source.layer };
            go.SetActive(source.activeSelf);
            go.transform.Attach(parent);
            go.transform.localPosition = source.transform.localPosition;
            go.transform.localScale = source.transform.localScale;
            foreach (Component c in source.components)
            {
                // Built-in components keep their settings; a MonoBehaviour is new, with its public fields copied.
                Component k = c is MonoBehaviour ? (Component)Activator.CreateInstance(c.GetType()) : (Component)c.MemberwiseClone();
                if (c is MonoBehaviour)
                    foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance)) f.SetValue(k, f.GetValue(c));
                k.gameObject = go;
                k.awoken = k.started = false;
                go.components.Add(k);
            }
            foreach (Transform child in source.transform.children) Clone(child.gameObject, go.transform);
            return go;
        }

        // At the end of the frame.
        public static void Destroy(GameObject obj) => Host.doomed.Add(obj);
        public static void DontDestroyOnLoad(GameObject target) => target.kept = true;
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool kept;
        public string tag = "Untagged";
        public int layer;
        public Transform transform { get; }
        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            Host.objects.Add(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            // Awake waits for the next frame here, while Unity calls it during AddComponent on an
            // active object.
            T c = new T { gameObject = this };
            components.Add(c);
            return c;
        }

        /// <summary>
        /// No OnEnable or OnDisable is sent, unlike Unity.
        /// </summary>
        public void SetActive(bool value) => activeSelf = value;
        public bool CompareTag(string tag) => this.tag == tag;
        public T GetComponent<T>() where T : class => components.OfType<T>().FirstOrDefault();
        public T GetComponentInChildren<T>() where T : class => GetComponentsInChildren<T>().FirstOrDefault();
        // Itself and its active descendants.
        public T[] GetComponentsInChildren<T>() where T : class => Tree().SelectMany(g => g.components.OfType<T>()).ToArray();
        public T GetComponentInParent<T>() where T : class => GetComponent<T>() ?? transform.parent?.gameObject.GetComponentInParent<T>();
        IEnumerable<GameObject> Tree() => transform.children.Where(t => t.gameObject.activeSelf).SelectMany(t => t.gameObject.Tree()).Prepend(this);

        public static GameObject FindGameObjectWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();
        /// <summary>
        /// Any tag string is accepted here; Unity throws for a tag that is not defined.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag) => Host.objects.Where(o => o.activeInHierarchy && o.tag == tag).ToArray();
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        internal bool awoken, started;
        internal override bool alive => gameObject;

        public bool CompareTag(string tag) => gameObject.CompareTag(tag);
        public T GetComponent<T>() where T : class => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>() where T : class => gameObject.GetComponentInChildren<T>();
        public T[] GetComponentsInChildren<T>() where T : class => gameObject.GetComponentsInChildren<T>();
        public T GetComponentInParent<T>() where T : class => gameObject.GetComponentInParent<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        // Runs the routine to its first yield; the host resumes it.
        public void StartCoroutine(IEnumerator routine) => Host.Resume(this, routine);
        public static void print(object message) => Console.WriteLine(message);
    }

    // No rotation.
    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        public Transform parent { get; private set; }
        public Vector3 localPosition, localScale = new Vector3(1, 1, 1);
        public Vector3 lossyScale => parent == null ? localScale : Vector3.Scale(parent.lossyScale, localScale);

        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + Vector3.Scale(parent.lossyScale, localPosition);
            set => localPosition = parent == null ? value : Vector3.Unscale(value - parent.position, parent.lossyScale);
        }

        // Keeps the world position and scale.
        public void SetParent(Transform parent)
        {
            Vector3 pos = position, scale = lossyScale;
            Attach(parent);
            position = pos;
            localScale = parent == null ? scale : Vector3.Unscale(scale, parent.lossyScale);
        }

        internal void Attach(Transform parent)
        {
            this.parent?.children.Remove(this);
            (this.parent = parent)?.children.Add(this);
        }
    }
}
