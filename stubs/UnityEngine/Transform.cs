// Stand-in for UnityEngine.Transform and RectTransform: hierarchy and local/world position, rotation, scale.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        Vector3 lp;
        Quaternion lr = Quaternion.identity;
        Vector3 ls = Vector3.one;
        Transform m_parent;
        List<Transform> children = new List<Transform>();

        public Vector3 localPosition { get { return lp; } set { lp = value; } }
        public Quaternion localRotation { get { return lr; } set { lr = value; } }
        public Vector3 localScale { get { return ls; } set { ls = value; } }
        public Transform parent { get { return m_parent; } set { SetParent(value, true); } }
        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }
        public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }

        internal Transform Root()
        {
            Transform t = this;
            while (t.m_parent != null)
                t = t.m_parent;
            return t;
        }

        public Vector3 position
        {
            get { return m_parent == null ? lp : m_parent.TransformPoint(lp); }
            set { lp = m_parent == null ? value : m_parent.InverseTransformPoint(value); }
        }

        public Quaternion rotation
        {
            get { return m_parent == null ? lr : m_parent.rotation * lr; }
            set { lr = m_parent == null ? value : Quaternion.Inverse(m_parent.rotation) * value; }
        }

        public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
        public Vector3 localEulerAngles { get { return lr.eulerAngles; } set { lr = Quaternion.Euler(value); } }
        public Vector3 forward { get { return rotation * Vector3.forward; } set { rotation = Quaternion.LookRotation(value); } }
        public Vector3 right { get { return rotation * Vector3.right; } }
        public Vector3 up { get { return rotation * Vector3.up; } }

        internal Vector3 LossyScale()
        {
            return m_parent == null ? ls : Vector3.Scale(m_parent.LossyScale(), ls);
        }

        public Vector3 TransformPoint(Vector3 p)
        {
            for (Transform t = this; t != null; t = t.m_parent)
                p = t.lr * Vector3.Scale(t.ls, p) + t.lp;
            return p;
        }

        public Vector3 InverseTransformPoint(Vector3 p)
        {
            if (m_parent != null)
                p = m_parent.InverseTransformPoint(p);
            p = Quaternion.Inverse(lr) * (p - lp);
            return new Vector3(p.x / ls.x, p.y / ls.y, p.z / ls.z);
        }

        public Vector3 TransformDirection(Vector3 d) { return rotation * d; }

        // Local axes, as the engine's default Space.Self.
        public void Rotate(float xAngle, float yAngle, float zAngle) { lr = lr * Quaternion.Euler(xAngle, yAngle, zAngle); }
        public void Rotate(Vector3 axis, float angle) { lr = lr * Quaternion.AngleAxis(angle, axis); }
        public void Translate(Vector3 translation) { position += TransformDirection(translation); }

        public Transform Find(string path)
        {
            Transform t = this;
            foreach (string part in path.Split('/'))
            {
                Transform next = null;
                foreach (Transform c in t.children)
                    if (c.gameObject.m_name == part)
                    {
                        next = c;
                        break;
                    }
                if (next == null)
                    return null;
                t = next;
            }
            return t;
        }

        public void SetParent(Transform p, bool worldPositionStays = true)
        {
            if (p == m_parent)
                return;
            for (Transform a = p; a != null; a = a.m_parent)
                if (a == this)
                    return;
            Vector3 wp = position, ws = LossyScale();
            Quaternion wr = rotation;
            Attach(p);
            if (worldPositionStays)
            {
                position = wp;
                rotation = wr;
                Vector3 ps = p == null ? Vector3.one : p.LossyScale();
                ls = new Vector3(ws.x / ps.x, ws.y / ps.y, ws.z / ps.z);
            }
            Engine.RefreshTree(gameObject);
        }

        // Re-links parent and child lists only; no lifecycle.
        internal void Attach(Transform p)
        {
            if (m_parent != null)
                m_parent.children.RemoveAt(m_parent.IndexOf(this));
            m_parent = p;
            if (p != null)
                p.children.Add(this);
        }

        int IndexOf(Transform child) { return children.FindIndex(c => ReferenceEquals(c, child)); }

        // AddComponent<RectTransform>: the object's Transform is swapped for a RectTransform in place.
        internal RectTransform BecomeRect()
        {
            RectTransform r = new RectTransform { m_gameObject = m_gameObject, lp = lp, lr = lr, ls = ls, m_parent = m_parent, children = children };
            if (m_parent != null)
                m_parent.children[m_parent.IndexOf(this)] = r;
            foreach (Transform c in children)
                c.m_parent = r;
            m_gameObject.components[0] = r;
            destroyed = true;
            return r;
        }
    }

    public class RectTransform : Transform
    {
        /// <summary>
        /// Here sizeDelta is the whole size and the rect is always centred. In Unity the rect size
        /// is sizeDelta plus the anchor span times the parent size, and the pivot sets where the
        /// rect sits.
        /// </summary>
        public Vector2 sizeDelta = new Vector2(100f, 100f);

        // Centre pivot.
        public Rect rect { get { return new Rect(-sizeDelta.x / 2f, -sizeDelta.y / 2f, sizeDelta.x, sizeDelta.y); } }
    }
}
