// Stands in for Unity's engine: the base of every engine object (destroy, copy, keep across scenes).
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;

        public virtual string name { get; set; }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = (object)a == null || a.destroyed, bNull = (object)b == null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }

        public override bool Equals(object other) { return other is Object o && this == o; }

        public override int GetHashCode() { return base.GetHashCode(); }

        // At once: a GameObject with its children, or one component.
        public static void Destroy(Object obj)
        {
            if (obj == null) return;
            // Unity defers the destruction to the end of the current frame. Any other Object, such
            // as a Material or AudioClip, is left alive here, while Unity destroys it too.
            if (obj is GameObject go) { go.transform.Detach(); go.Kill(); }
            else if (obj is Component c) { c.gameObject.components.Remove(c); c.Kill(); }
        }

        public static void DontDestroyOnLoad(Object target)
        {
            Transform t = target is GameObject go ? go.transform : ((Component)target).transform;
            while (t.parent != null) t = t.parent;
            t.gameObject.keep = true;
        }

        // Copies a GameObject (or a component's GameObject) with its children and components;
        // references into the copied hierarchy point at the copies.
        public static T Instantiate<T>(T original) where T : Object
        {
            GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            var made = new List<Component>();
            GameObject copy = CloneTree(source, null, map, made);
            copy.name = source.name + "(Clone)";
            foreach (Component c in made) CopyFields(c, (Component)map[c], map);
            foreach (Component c in made) if (map[c] is MonoBehaviour b) b.TryAwake();
            return (T)map[original];
        }

        static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map, List<Component> made)
        {
            Transform st = source.transform;
            var go = new GameObject(source.name, st is RectTransform ? new[] { typeof(RectTransform) } : new Type[0]);
            Transform t = go.transform;
            go.activeSelf = source.activeSelf;
            t.CopyLocal(st);
            if (parent != null) t.Attach(parent);
            map[source] = go;
            map[st] = t;
            foreach (Component c in source.components)
            {
                if (c is Transform) continue;
                var n = (Component)Activator.CreateInstance(c.GetType(), true);
                n.gameObject = go;
                go.components.Add(n);
                map[c] = n;
                made.Add(c);
            }
            foreach (Transform child in st.children) CloneTree(child.gameObject, t, map, made);
            return go;
        }

        // Engine types copy their whole state; game scripts their serialized (public) fields, as Unity does.
        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            for (Type t = from.GetType(); t != typeof(Component); t = t.BaseType)
            {
                if (t == typeof(MonoBehaviour)) continue;
                bool engine = t.Assembly == typeof(Object).Assembly;
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    // Unity serializes private fields marked with SerializeField and copies them
                    // into the clone, but this stub skips them.
                    if (!engine && (!f.IsPublic || f.IsDefined(typeof(NonSerializedAttribute)) || f.IsInitOnly)) continue;
                    object v = f.GetValue(from);
                    if (v is Object o && map.TryGetValue(o, out Object n)) v = n;
                    else if (v is Events.UnityEventBase) v = Activator.CreateInstance(v.GetType());
                    f.SetValue(to, v);
                }
            }
        }
    }
}
