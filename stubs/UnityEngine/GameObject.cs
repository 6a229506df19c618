// Stand-in for UnityEngine.GameObject: components, activation, layer/tag, path Find.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool prefabRoot, keepOnLoad, activeSelfRaw = true;
        public int layer;
        public string tag = "Untagged";

        public GameObject(string name) : this(typeof(Transform), name) { }

        public GameObject(string name, params Type[] components) : this(Array.IndexOf(components, typeof(RectTransform)) >= 0 ? typeof(RectTransform) : typeof(Transform), name)
        {
            foreach (Type t in components)
                if (t != typeof(Transform) && t != typeof(RectTransform))
                    AddComponent(t);
        }

        internal GameObject(Type transformType, string name)
        {
            m_name = name;
            AddRaw(transformType);
            Engine.objects.Add(this);
        }

        public Transform transform { get { return (Transform)components[0]; } }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return activeSelfRaw; } }

        public bool activeInHierarchy
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                    if (!t.gameObject.activeSelfRaw)
                        return false;
                return true;
            }
        }

        // Live: in the running scene (not destroyed, not part of a prefab).
        internal bool IsLive() { return !destroyed && !transform.Root().gameObject.prefabRoot; }
        internal bool IsFindable() { return IsLive() && activeInHierarchy; }

        public void SetActive(bool value)
        {
            if (activeSelfRaw == value)
                return;
            activeSelfRaw = value;
            if (!value)
                foreach (Rigidbody body in GetComponentsInChildren<Rigidbody>(true))
                    body.velocity = Vector3.zero;
            Engine.RefreshTree(this);
        }

        public void SetActiveRecursively(bool state)
        {
            SetFlags(transform, state);
            Engine.RefreshTree(this);
        }

        static void SetFlags(Transform t, bool state)
        {
            t.gameObject.activeSelfRaw = state;
            foreach (Transform c in t)
                SetFlags(c, state);
        }

        internal Component AddRaw(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type, true);
            c.m_gameObject = this;
            components.Add(c);
            if (c is MonoBehaviour b)
                Engine.behaviours.Add(b);
            if (c is Collider col)
                Physics.colliders.Add(col);
            return c;
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type type)
        {
            // Only the first type a RequireComponent names is added here, while Unity also adds
            // its second and third types before the new component.
            foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (r.m_Type0 != null && GetComponent(r.m_Type0) == null)
                    AddComponent(r.m_Type0);
            if (type == typeof(RectTransform))
                return transform is RectTransform ? transform : transform.BecomeRect();
            Component c = AddRaw(type);
            if (c is MonoBehaviour b)
                Engine.Refresh(b);
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
                if (c is T t)
                    return t;
            return default(T);
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in components)
                if (type.IsInstanceOfType(c))
                    return c;
            return null;
        }

        public T[] GetComponents<T>()
        {
            List<T> list = new List<T>();
            foreach (Component c in components)
                if (c is T t)
                    list.Add(t);
            return list.ToArray();
        }

        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            T[] all = GetComponentsInChildren<T>(includeInactive);
            return all.Length > 0 ? all[0] : default(T);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            List<T> list = new List<T>();
            Collect(transform, includeInactive, list);
            return list.ToArray();
        }

        static void Collect<T>(Transform t, bool includeInactive, List<T> list)
        {
            if (!includeInactive && !t.gameObject.activeInHierarchy)
                return;
            foreach (Component c in t.gameObject.components)
                if (c is T x)
                    list.Add(x);
            foreach (Transform child in t)
                Collect(child, includeInactive, list);
        }

        public T GetComponentInParent<T>(bool includeInactive = false)
        {
            for (Transform t = transform; t != null; t = t.parent)
                if (includeInactive || t.gameObject.activeInHierarchy)
                {
                    T x = t.gameObject.GetComponent<T>();
                    if (x != null)
                        return x;
                }
            return default(T);
        }

        public void SendMessage(string methodName, object value = null)
        {
            bool received = false;
            foreach (Component c in components.ToArray())
                if (c is MonoBehaviour b && !b.destroyed)
                    received |= Engine.Send(b, methodName, value == null ? null : value.GetType(), value);
            if (!received)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        // "A/B/C" finds an active C whose parent is B under A; a leading '/' anchors A at the root.
        public static GameObject Find(string name)
        {
            bool anchored = name.StartsWith("/");
            string[] parts = name.Trim('/').Split('/');
            foreach (GameObject go in Engine.objects)
            {
                if (!go.IsFindable() || go.m_name != parts[parts.Length - 1])
                    continue;
                Transform t = go.transform;
                int i = parts.Length - 2;
                for (; i >= 0; i--)
                {
                    t = t.parent;
                    if (t == null || t.gameObject.m_name != parts[i])
                        break;
                }
                if (i < 0 && (!anchored || t.parent == null))
                    return go;
            }
            return null;
        }
    }
}
