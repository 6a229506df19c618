// Stand-in for UnityEngine.Object: identity, destroyed-as-null, Instantiate (hierarchy clone), Destroy, DontDestroyOnLoad, Find.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    /// <summary>
    /// Objects count as null once destroyed, and Instantiate clones a whole GameObject hierarchy,
    /// copying component fields through reflection and pointing references inside the hierarchy at
    /// their clones.
    /// </summary>
    public class Object
    {
        static int nextId;
        readonly int id = ++nextId;
        internal bool destroyed;
        internal string m_name;

        public string name
        {
            get { return this is Component c ? c.gameObject.m_name : m_name; }
            set
            {
                if (this is Component c)
                    c.gameObject.m_name = value;
                else
                    m_name = value;
            }
        }

        public int GetInstanceID() { return id; }

        public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }

        public static bool operator ==(Object a, Object b)
        {
            bool an = !a, bn = !b;
            if (an || bn)
                return an && bn;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object other) { return (other == null || other is Object) && this == (Object)other; }
        public override int GetHashCode() { return id; }
        public override string ToString() { return name + " (" + GetType().FullName + ")"; }

        public static void Destroy(Object obj) { Engine.QueueDestroy(obj); }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            // For a child object this marks its root; Unity instead warns that DontDestroyOnLoad
            // only works for root GameObjects.
            if (go)
                go.transform.Root().gameObject.keepOnLoad = true;
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            // Only components are searched, so asking for GameObject finds nothing here in either
            // Find method, while Unity also returns GameObjects.
            foreach (GameObject go in Engine.objects)
                if (go.IsFindable())
                    foreach (Component c in go.components)
                        if (c is T t && !c.destroyed)
                            return t;
            return null;
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            List<T> found = new List<T>();
            foreach (GameObject go in Engine.objects)
                if (go.IsFindable())
                    foreach (Component c in go.components)
                        if (c is T t && !c.destroyed)
                            found.Add(t);
            return found.ToArray();
        }

        public static T Instantiate<T>(T original) where T : Object { return (T)Clone(original, null, false, Vector3.zero, Quaternion.identity); }
        public static T Instantiate<T>(T original, Transform parent) where T : Object { return (T)Clone(original, parent, false, Vector3.zero, Quaternion.identity); }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object { return (T)Clone(original, null, true, position, rotation); }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object { return (T)Clone(original, parent, true, position, rotation); }

        // Clones the whole hierarchy of the original's GameObject, then runs Awake/OnEnable for the live clones.
        static Object Clone(Object original, Transform parent, bool placed, Vector3 position, Quaternion rotation)
        {
            GameObject src = original as GameObject ?? (original as Component)?.gameObject;
            if (!src)
                throw new ArgumentException("The Object you want to instantiate is null.");
            Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            List<Component> pairs = new List<Component>();
            GameObject root = CloneTree(src, map, pairs);
            for (int i = 0; i < pairs.Count; i += 2)
                CopyFields(pairs[i], pairs[i + 1], map);
            root.m_name = src.m_name + "(Clone)";
            Transform t = root.transform, st = src.transform;
            if (parent != null)
                t.Attach(parent);
            if (placed)
            {
                t.position = position;
                t.rotation = rotation;
            }
            else if (parent == null)
            {
                t.localPosition = st.position;
                t.localRotation = st.rotation;
            }
            Engine.AwakeTree(root);
            return (Object)map[original];
        }

        static GameObject CloneTree(GameObject s, Dictionary<object, object> map, List<Component> pairs)
        {
            GameObject d = new GameObject(s.transform.GetType(), s.m_name);
            d.activeSelfRaw = s.activeSelf;
            d.layer = s.layer;
            d.tag = s.tag;
            map[s] = d;
            Transform st = s.transform, dt = d.transform;
            dt.localPosition = st.localPosition;
            dt.localRotation = st.localRotation;
            dt.localScale = st.localScale;
            map[st] = dt;
            pairs.Add(st);
            pairs.Add(dt);
            for (int i = 1; i < s.components.Count; i++)
            {
                Component sc = s.components[i];
                if (sc.destroyed)
                    continue;
                Component dc = d.AddRaw(sc.GetType());
                if (sc is Behaviour sb)
                    ((Behaviour)dc).m_enabled = sb.m_enabled;
                map[sc] = dc;
                pairs.Add(sc);
                pairs.Add(dc);
            }
            foreach (Transform child in st)
                CloneTree(child.gameObject, map, pairs).transform.Attach(dt);
            return d;
        }

        static bool IsEngineBase(Type t)
        {
            return t == typeof(Object) || t == typeof(Component) || t == typeof(Behaviour) || t == typeof(MonoBehaviour) || t == typeof(Transform);
        }

        static void CopyFields(object s, object d, Dictionary<object, object> map)
        {
            // Every instance field below the engine base types is copied, including private,
            // readonly and [NonSerialized] ones; Unity copies only serialized fields and leaves
            // the rest at their initial values.
            for (Type t = s.GetType(); t != null && !IsEngineBase(t); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    f.SetValue(d, Remap(f.GetValue(s), map));
        }

        // Engine objects inside the cloned hierarchy point to their clones; arrays, lists and
        // [Serializable] data of the project are copied; anything else is shared.
        static object Remap(object v, Dictionary<object, object> map)
        {
            if (v == null)
                return null;
            if (v is Object o)
                return map.TryGetValue(o, out object c) ? c : o;
            Type t = v.GetType();
            if (t.IsPrimitive || t.IsEnum || v is string || v is Delegate)
                return v;
            if (!t.IsValueType && map.TryGetValue(v, out object done))
                return done;
            if (v is Array a)
            {
                Array copy = (Array)a.Clone();
                map[v] = copy;
                // Arrays of rank above one are copied without remapping their elements here; Unity
                // does not serialize such arrays at all.
                if (a.Rank == 1)
                    for (int i = 0; i < a.Length; i++)
                        copy.SetValue(Remap(a.GetValue(i), map), i);
                return copy;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList list = (IList)Activator.CreateInstance(t);
                map[v] = list;
                foreach (object e in (IList)v)
                    list.Add(Remap(e, map));
                return list;
            }
            if (!t.IsDefined(typeof(SerializableAttribute), false) || (t.Namespace ?? "").StartsWith("System"))
                return v;
            object dup = t.IsValueType ? RuntimeHelpers.GetObjectValue(v) : RuntimeHelpers.GetUninitializedObject(t);
            // Registering the copy keeps shared references shared, so two fields pointing at one
            // [Serializable] object still share its single copy; Unity serializes such plain
            // classes inline, giving each field its own copy.
            if (!t.IsValueType)
                map[v] = dup;
            for (Type k = t; k != null && k != typeof(object) && k != typeof(ValueType); k = k.BaseType)
                foreach (FieldInfo f in k.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    f.SetValue(dup, Remap(f.GetValue(v), map));
            return dup;
        }
    }
}
