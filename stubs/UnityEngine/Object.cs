// Stand-in for Unity: objects, game objects, components and transforms, enough for the game's
// scripts to run on the frame loop in Host.cs. No real engine is behind it.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = !a, bNull = !b;
            if (aNull || bNull) return aNull && bNull;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object o) { return o is Object other && this == other; }
        public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }
        public override string ToString() { return name; }

        public static Object Instantiate(Object original) { return Instantiate(original, null, null); }
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Instantiate(original, (Vector3?)position, rotation); }

        static Object Instantiate(Object original, Vector3? position, Quaternion? rotation)
        {
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            // Any other kind of Object comes back as the same reference, where Unity would clone
            // it.
            if (source == null) return original;
            var map = new Dictionary<Object, Object>();
            GameObject clone = source.CloneTree(null, map);
            clone.name = source.name + "(Clone)";
            foreach (var pair in map) if (pair.Value is MonoBehaviour mb) mb.RemapFields((MonoBehaviour)pair.Key, map);
            if (position.HasValue) clone.transform.position = position.Value;
            if (rotation.HasValue) clone.transform.rotation = rotation.Value;
            clone.Activate();
            return original is Component ? map[original] : clone;
        }

        public static void Destroy(Object obj) { if (obj) Host.pendingDestroy.Add(obj); }
        public static void DontDestroyOnLoad(Object obj)
        {
            GameObject go = obj as GameObject ?? (obj as Component)?.gameObject;
            if (go) go.transform.root.gameObject.keep = true;
        }
    }

    public sealed class GameObject : Object
    {
        public string tag = "Untagged";
        internal bool isPrefab, keep;
        internal readonly List<Component> components = new List<Component>();
        public Transform transform { get; private set; }

        public GameObject(string name)
        {
            this.name = name;
            isPrefab = Host.makingPrefab;
            transform = AddComponent<Transform>();
            if (!isPrefab) Host.objects.Add(this);
        }

        internal bool activeInHierarchy { get { return !destroyed && !isPrefab; } }
        public Renderer renderer { get { return GetComponent<Renderer>(); } }
        public Rigidbody2D rigidbody2D { get { return GetComponent<Rigidbody2D>(); } }
        public GameObject gameObject { get { return this; } }

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T();
            Attach(c);
            if (c is TextMesh && !GetComponent<Renderer>()) AddComponent<MeshRenderer>();
            if (!isPrefab && !Host.building && c is MonoBehaviour mb) mb.Awaken();
            return c;
        }

        void Attach(Component c) { c.gameObject = this; c.createdFrame = Host.frame; components.Add(c); }

        public T GetComponent<T>() where T : class
        {
            foreach (var c in components) if (c is T t && !c.destroyed) return t;
            return null;
        }

        public T GetComponentInChildren<T>() where T : class
        {
            T mine = GetComponent<T>();
            if (mine != null) return mine;
            foreach (var child in transform.children) { T t = child.gameObject.GetComponentInChildren<T>(); if (t != null) return t; }
            return null;
        }

        public T[] GetComponentsInChildren<T>() where T : class
        {
            var list = new List<T>();
            foreach (var go in transform.Tree()) foreach (var c in go.components) if (c is T t && !c.destroyed) list.Add(t);
            return list.ToArray();
        }

        public bool CompareTag(string t) { return tag == t; }

        /// <summary>
        /// A tag that is not defined gives null in this stub, unlike Unity, which throws.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string t)
        {
            foreach (var go in Host.objects) if (go && go.tag == t) return go;
            return null;
        }

        public static GameObject[] FindGameObjectsWithTag(string t)
        {
            return Host.objects.FindAll(go => go && go.tag == t).ToArray();
        }

        /// <summary>
        /// Only an exact name matches; Unity also reads a name containing '/' as a path through the
        /// hierarchy.
        /// </summary>
        public static GameObject Find(string name)
        {
            foreach (var go in Host.objects) if (go && go.name == name) return go;
            return null;
        }

        internal GameObject CloneTree(Transform parent, Dictionary<Object, Object> map)
        {
            bool was = Host.makingPrefab;
            Host.makingPrefab = true;
            var clone = new GameObject(name) { tag = tag };
            Host.makingPrefab = was;
            map[this] = clone;
            map[transform] = clone.transform;
            clone.transform.localPosition = transform.localPosition;
            clone.transform.localRotation = transform.localRotation;
            foreach (var c in components)
            {
                if (c is Transform) continue;
                Component copy = c.CloneComponent();
                clone.Attach(copy);
                map[c] = copy;
            }
            if (parent != null) clone.transform.SetParentLocal(parent);
            foreach (var child in transform.children.ToArray()) child.gameObject.CloneTree(clone.transform, map);
            return clone;
        }

        internal void Activate()
        {
            var tree = transform.Tree();
            foreach (var go in tree) { go.isPrefab = false; Host.objects.Add(go); foreach (var c in go.components) c.createdFrame = Host.frame; }
            if (Host.building) return;
            foreach (var go in tree) foreach (var c in go.components.ToArray()) if (c is MonoBehaviour mb) mb.Awaken();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        internal int createdFrame;
        public Transform transform { get { return gameObject.transform; } }
        public Renderer renderer { get { return gameObject.renderer; } }
        public Rigidbody2D rigidbody2D { get { return gameObject.rigidbody2D; } }
        public T GetComponent<T>() where T : class { return gameObject.GetComponent<T>(); }

        /// <summary>Engine components copy all their state; scripts copy their public fields.</summary>
        internal virtual Component CloneComponent() { return (Component)MemberwiseClone(); }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        /// <summary>
        /// Copies every public, non-readonly instance field of any type and no private one. Unity
        /// instead copies serialized fields, including private ones marked SerializeField, and
        /// leaves out public fields of types it cannot serialize.
        /// </summary>
        internal override Component CloneComponent()
        {
            var copy = (MonoBehaviour)Activator.CreateInstance(GetType());
            foreach (var f in PublicFields(GetType())) f.SetValue(copy, f.GetValue(this));
            return copy;
        }

        static IEnumerable<FieldInfo> PublicFields(Type t)
        {
            foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public))
                if (!f.IsInitOnly && f.DeclaringType != typeof(Object)) yield return f;
        }

        /// <summary>References into the cloned hierarchy point at the clone's objects, as in Unity.</summary>
        internal void RemapFields(MonoBehaviour original, Dictionary<Object, Object> map)
        {
            foreach (var f in PublicFields(GetType()))
            {
                object v = f.GetValue(original);
                if (v is Object o && map.TryGetValue(o, out Object mapped)) f.SetValue(this, mapped);
                else if (v is Array a && typeof(Object).IsAssignableFrom(a.GetType().GetElementType()))
                {
                    var copy = (Array)a.Clone();
                    for (int i = 0; i < copy.Length; i++)
                        if (copy.GetValue(i) is Object e && map.TryGetValue(e, out Object m)) copy.SetValue(m, i);
                    f.SetValue(this, copy);
                }
            }
        }

        internal void Awaken()
        {
            if (awoken) return;
            awoken = true;
            Host.Call(this, "Awake");
        }
    }

    public class Transform : Component
    {
        internal Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;

        /// <summary>
        /// World position is the parent's position plus localPosition, ignoring the parent's
        /// rotation and scale, which Unity applies to localPosition; the setter undoes only that
        /// sum.
        /// </summary>
        public Vector3 position
        {
            get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
            set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
        }

        public Quaternion rotation
        {
            get { return parentTransform == null ? localRotation : parentTransform.rotation * localRotation; }
            set { localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
        }

        public Vector3 up { get { return rotation * Vector3.up; } }

        public Transform parent
        {
            get { return parentTransform; }
            set { Vector3 p = position; Quaternion r = rotation; SetParentLocal(value); position = p; rotation = r; }
        }

        public Transform root { get { return parentTransform == null ? this : parentTransform.root; } }

        internal void SetParentLocal(Transform p)
        {
            parentTransform?.children.Remove(this);
            parentTransform = p;
            p?.children.Add(this);
            if (p != null && p.gameObject.isPrefab && !gameObject.isPrefab) Host.MakePrefab(gameObject);
        }

        public void Translate(Vector3 v) { position = position + rotation * v; }

        /// <summary>
        /// Matches direct children by name only, where Unity also accepts a path such as "a/b".
        /// </summary>
        public Transform FindChild(string childName)
        {
            foreach (var c in children) if (c.gameObject.name == childName && !c.destroyed) return c;
            return null;
        }

        internal List<GameObject> Tree()
        {
            var list = new List<GameObject> { gameObject };
            foreach (var c in children) list.AddRange(c.Tree());
            return list;
        }

        internal override Component CloneComponent() { throw new InvalidOperationException("transforms are cloned with their object"); }
    }
}
