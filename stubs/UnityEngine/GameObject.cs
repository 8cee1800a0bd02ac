// Stands in for Unity's engine: GameObject, an object in the scene holding components.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Capsule, Plane and Quad are left out, and the kept members have Unity's values.
    /// </summary>
    public enum PrimitiveType { Sphere = 0, Cylinder = 2, Cube = 3 }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool asset, keep;

        public GameObject(string name = "New Game Object", params Type[] types)
        {
            this.name = name;
            Transform t = Array.IndexOf(types, typeof(RectTransform)) >= 0 ? new RectTransform() : new Transform();
            t.gameObject = this;
            components.Add(t);
            Engine.live.Add(this);
            foreach (Type type in types) if (!typeof(Transform).IsAssignableFrom(type)) AddComponent(type);
        }

        public Transform transform { get { return (Transform)components[0]; } }

        public bool activeSelf { get; internal set; } = true;

        public bool activeInHierarchy { get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

        /// <summary>
        /// Activating only runs pending Awakes, and unlike Unity no OnEnable or OnDisable is sent.
        /// </summary>
        public void SetActive(bool value)
        {
            activeSelf = value;
            if (value) foreach (MonoBehaviour b in GetComponentsInChildren<MonoBehaviour>()) b.TryAwake();
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        internal Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            c.gameObject = this;
            components.Add(c);
            if (c is MonoBehaviour b) b.TryAwake();
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components) if (c is T t) return t;
            return default(T);
        }

        public T GetComponentInChildren<T>()
        {
            T[] all = GetComponentsInChildren<T>();
            return all.Length > 0 ? all[0] : default(T);
        }

        // Itself first, then its active children depth first.
        public T[] GetComponentsInChildren<T>()
        {
            var found = new List<T>();
            Collect(found);
            return found.ToArray();
        }

        void Collect<T>(List<T> found)
        {
            foreach (Component c in components) if (c is T t) found.Add(t);
            foreach (Transform child in transform.children) if (child.gameObject.activeSelf) child.gameObject.Collect(found);
        }

        // The first active scene object with this name.
        public static GameObject Find(string name)
        {
            foreach (GameObject go in Engine.live) if (go.name == name && go.activeInHierarchy) return go;
            return null;
        }

        /// <summary>
        /// This gives only a Renderer, while Unity also adds a mesh filter and a collider.
        /// </summary>
        public static GameObject CreatePrimitive(PrimitiveType type)
        {
            return new GameObject(type.ToString(), typeof(Renderer));
        }

        internal void Kill()
        {
            destroyed = true;
            Engine.live.Remove(this);
            foreach (Component c in components.ToArray()) c.Kill();
            foreach (Transform child in transform.children.ToArray()) child.gameObject.Kill();
        }
    }
}
