// Stand-in for Unity's Object, GameObject, Component, Behaviour, Transform and RectTransform:
// the scene hierarchy, components, activation, fake null after Destroy, and Instantiate.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        internal bool markedForDestroy;
        string objectName = "";

        public virtual string name { get { return objectName; } set { objectName = value; } }

        static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
        public static bool operator ==(Object a, Object b)
        {
            bool an = IsNull(a), bn = IsNull(b);
            if (an || bn) return an && bn;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return !IsNull(o); }
        public override bool Equals(object o) { return o is Object ? this == (Object)o : o == null && destroyed; }
        public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }
        public override string ToString() { return name + " (" + GetType().FullName + ")"; }

        public static void Destroy(Object o)
        {
            if (IsNull(o)) return;
            Engine.MarkForDestroy(o);
        }

        public static void DontDestroyOnLoad(Object o)
        {
            var go = o as GameObject ?? (o as Component)?.gameObject;
            if (go != null) go.transform.Root.gameObject.keep = true;
        }

        /// <summary>
        /// Only components are searched, so asking for GameObject gives null here, whereas Unity's
        /// FindObjectOfType can return a GameObject.
        /// </summary>
        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (var go in Engine.Live())
            {
                if (!go.activeInHierarchy) continue;
                foreach (var c in go.components)
                    if (c is T && !c.destroyed) return (T)(object)c;
            }
            return null;
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            var found = new List<T>();
            foreach (var go in Engine.Live())
                if (go.activeInHierarchy)
                    foreach (var c in go.components)
                        if (c is T && !c.destroyed) found.Add((T)(object)c);
            return found.ToArray();
        }

        public static T Instantiate<T>(T original) where T : Object { return (T)Instantiate((Object)original); }

        /// <summary>
        /// This throws for anything but a GameObject, unlike Unity, which also clones a Component
        /// by copying its GameObject and returns the matching copy.
        /// </summary>
        public static Object Instantiate(Object original)
        {
            var go = original as GameObject;
            if (go == null) throw new ArgumentException("only GameObjects are instantiated here");
            return Cloner.Clone(go);
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        readonly Transform ownTransform;
        internal bool selfActive = true;
        internal bool keep;
        internal bool isAsset;
        public int layer;

        public GameObject(string name)
        {
            this.name = name;
            ownTransform = new RectTransform();
            ownTransform.Attach(this);
            components.Add(ownTransform);
            Engine.Add(this);
        }

        public Transform transform { get { return ownTransform; } }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return selfActive; } }

        public bool activeInHierarchy
        {
            get
            {
                if (destroyed || !selfActive) return false;
                var p = ownTransform.parent;
                return p == null ? !isAsset : p.gameObject.activeInHierarchy;
            }
        }

        public void SetActive(bool value)
        {
            if (selfActive == value) return;
            bool was = activeInHierarchy;
            selfActive = value;
            if (was != activeInHierarchy) Engine.ActivationChanged(this, !was);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            c.Attach(this);
            components.Add(c);
            if (activeInHierarchy) Engine.Wake(c);
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (var c in components)
                if (c is T && !c.destroyed) return (T)(object)c;
            return default(T);
        }

        public Component GetComponent(Type type)
        {
            foreach (var c in components)
                if (type.IsInstanceOfType(c) && !c.destroyed) return c;
            return null;
        }

        public T[] GetComponentsInChildren<T>()
        {
            var found = new List<T>();
            Collect(ownTransform, found);
            return found.ToArray();
        }

        static void Collect<T>(Transform t, List<T> found)
        {
            if (!t.gameObject.activeInHierarchy) return;
            foreach (var c in t.gameObject.components)
                if (c is T && !c.destroyed) found.Add((T)(object)c);
            foreach (var child in t.children) Collect(child, found);
        }

        /// <summary>
        /// Matches whole names only, so a path with slashes is compared as a single name, unlike
        /// Unity, which follows slash-separated paths.
        /// </summary>
        public static GameObject Find(string name)
        {
            foreach (var go in Engine.Live())
                if (go.name == name && go.activeInHierarchy) return go;
            return null;
        }
    }

    public class Component : Object
    {
        GameObject owner;
        internal void Attach(GameObject go) { owner = go; }
        public GameObject gameObject { get { return owner; } }
        public Transform transform { get { return owner.transform; } }
        public override string name { get { return owner.name; } set { owner.name = value; } }
        public T GetComponent<T>() { return owner.GetComponent<T>(); }
        public Component GetComponent(Type type) { return owner.GetComponent(type); }
        public T[] GetComponentsInChildren<T>() { return owner.GetComponentsInChildren<T>(); }
    }

    public class Behaviour : Component
    {
        internal bool isEnabled = true;
        public bool enabled
        {
            get { return isEnabled; }
            set
            {
                if (isEnabled == value) return;
                isEnabled = value;
                var mb = this as MonoBehaviour;
                if (mb != null && mb.awoken && gameObject.activeInHierarchy) Engine.Send(mb, value ? "OnEnable" : "OnDisable");
            }
        }
    }

    public class Transform : Component
    {
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        public Vector3 localEulerAngles;

        public Quaternion localRotation { get { return Quaternion.Euler(localEulerAngles); } set { localEulerAngles = value.euler; } }

        /// <summary>
        /// World position is the sum of local positions up the parent chain and ignores the
        /// parents' rotation and scale, which Unity applies.
        /// </summary>
        public Vector3 position
        {
            get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
            set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
        }

        public Transform parent { get { return parentTransform; } set { SetParent(value, true); } }
        internal Transform Root { get { return parentTransform == null ? this : parentTransform.Root; } }
        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }

        /// <summary>
        /// Only position is preserved when worldPositionStays is true, whereas Unity also keeps
        /// world rotation and scale.
        /// </summary>
        public void SetParent(Transform p, bool worldPositionStays = true)
        {
            Vector3 world = position;
            bool was = gameObject.activeInHierarchy;
            if (parentTransform != null) parentTransform.children.Remove(this);
            parentTransform = p;
            if (p != null) p.children.Add(this);
            if (worldPositionStays) position = world;
            if (was != gameObject.activeInHierarchy) Engine.ActivationChanged(gameObject, !was);
        }

        public Transform Find(string path)
        {
            Transform t = this;
            foreach (var part in path.Split('/'))
            {
                Transform next = null;
                foreach (var c in t.children) if (c.name == part) { next = c; break; }
                if (next == null) return null;
                t = next;
            }
            return t;
        }

        /// <summary>
        /// Adds the angles to the stored Euler angles and ignores relativeTo, unlike Unity, which
        /// composes rotations in the given space.
        /// </summary>
        public void Rotate(Vector3 eulers, Space relativeTo = Space.Self) { localEulerAngles = localEulerAngles + eulers; }
    }

    /// <summary>Every GameObject's transform: anchoredPosition is its local x and y.</summary>
    public class RectTransform : Transform
    {
        public Vector2 anchoredPosition
        {
            get { return new Vector2(localPosition.x, localPosition.y); }
            set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
        }
    }

    /// <summary>Instantiate: copies a hierarchy with its components and every field, pointing
    /// references inside the original at their copies.</summary>
    static class Cloner
    {
        internal static GameObject Clone(GameObject original)
        {
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            var pairs = new List<KeyValuePair<Component, Component>>();
            GameObject copy;
            using (Engine.HoldWake())
            {
                copy = Shell(original, null, map, pairs);
                copy.name = original.name + "(Clone)";
                foreach (var p in pairs) CopyFields(p.Key, p.Value, map);
            }
            if (copy.activeInHierarchy) Engine.ActivationChanged(copy, true);
            return copy;
        }

        static GameObject Shell(GameObject src, Transform parent, Dictionary<object, object> map, List<KeyValuePair<Component, Component>> pairs)
        {
            var dst = new GameObject(src.name) { layer = src.layer };
            dst.selfActive = src.selfActive;
            map[src] = dst;
            map[src.transform] = dst.transform;
            if (parent != null) dst.transform.SetParent(parent, false);
            dst.transform.localPosition = src.transform.localPosition;
            dst.transform.localScale = src.transform.localScale;
            dst.transform.localEulerAngles = src.transform.localEulerAngles;
            foreach (var c in src.components)
            {
                if (c is Transform) continue;
                var d = (Component)Activator.CreateInstance(c.GetType(), true);
                d.Attach(dst);
                dst.components.Add(d);
                map[c] = d;
                pairs.Add(new KeyValuePair<Component, Component>(c, d));
            }
            foreach (var child in src.transform.children) Shell(child.gameObject, dst.transform, map, pairs);
            return dst;
        }

        /// <summary>
        /// Copies every instance field, public or private, declared below MonoBehaviour, Behaviour
        /// or Component, whereas Unity's Instantiate copies only serialized fields and leaves the
        /// others at their defaults.
        /// </summary>
        static void CopyFields(Component src, Component dst, Dictionary<object, object> map)
        {
            if (src is Behaviour) ((Behaviour)dst).isEnabled = ((Behaviour)src).isEnabled;
            for (var t = src.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    f.SetValue(dst, Remap(f.GetValue(src), map));
        }

        static object Remap(object value, Dictionary<object, object> map)
        {
            if (value == null) return null;
            object mapped;
            if (map.TryGetValue(value, out mapped)) return mapped;
            var array = value as Array;
            if (array != null)
            {
                var copy = (Array)array.Clone();
                if (!array.GetType().GetElementType().IsValueType)
                    for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(array.GetValue(i), map), i);
                return copy;
            }
            var type = value.GetType();
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                var list = (IList)Activator.CreateInstance(type);
                foreach (var item in (IList)value) list.Add(Remap(item, map));
                return list;
            }
            var action = value as Action;
            if (action != null && action.Target != null && map.ContainsKey(action.Target))
                return Delegate.CreateDelegate(typeof(Action), map[action.Target], action.Method);
            var clicks = value as UI.Button.ButtonClickedEvent;
            if (clicks != null) return clicks.Copy(a => (Action)Remap(a, map));
            // Any other reference, including instances of plain serializable classes, is shared
            // with the original rather than copied, unlike Unity, which copies serializable class
            // fields by value.
            return value;
        }
    }
}
