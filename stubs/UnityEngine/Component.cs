// Stands in for Unity's engine: Component, Behaviour and MonoBehaviour (the scripts' base).
namespace UnityEngine
{
    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform { get { return gameObject.transform; } }

        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }

        public T GetComponentInChildren<T>() { return gameObject.GetComponentInChildren<T>(); }

        public T[] GetComponentsInChildren<T>() { return gameObject.GetComponentsInChildren<T>(); }

        internal void Kill()
        {
            if (this is MonoBehaviour b && b.awoken) Engine.Send(b, "OnDestroy");
            destroyed = true;
        }
    }

    public class Behaviour : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        // Awake once, when its object is active (after the scene builder returns while a scene loads).
        internal void TryAwake()
        {
            if (awoken || destroyed) return;
            if (Engine.deferred != null) { if (!Engine.deferred.Contains(this)) Engine.deferred.Add(this); return; }
            if (!gameObject.activeInHierarchy || gameObject.asset) return;
            awoken = true;
            Engine.Send(this, "Awake");
        }
    }
}
