// Stands in for UnityEngine.Transform and RectTransform: the hierarchy and local/world position, rotation, scale.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        internal Vector3 m_localPosition;
        internal Quaternion m_localRotation = Quaternion.identity;
        internal Vector3 m_localScale = Vector3.one;
        internal Transform m_parent;
        internal readonly List<Transform> m_children = new List<Transform>();

        internal Transform() { }

        public Vector3 localPosition { get => m_localPosition; set => m_localPosition = value; }
        public Quaternion localRotation { get => m_localRotation; set => m_localRotation = value.Sane; }
        public Vector3 localScale { get => m_localScale; set => m_localScale = value; }

        public Vector3 position
        {
            get => m_parent == null ? m_localPosition : m_parent.TransformPoint(m_localPosition);
            set => m_localPosition = m_parent == null ? value : m_parent.InverseTransformPoint(value);
        }

        public Quaternion rotation
        {
            get => m_parent == null ? m_localRotation : m_parent.rotation * m_localRotation;
            set => m_localRotation = m_parent == null ? value.Sane : Quaternion.Inverse(m_parent.rotation) * value.Sane;
        }

        // Unity's lossy scale: the scales multiplied up the chain, rotation ignored.
        internal Vector3 lossyScale => m_parent == null ? m_localScale : Vector3.Scale(m_parent.lossyScale, m_localScale);

        public Vector3 right => rotation * Vector3.right;
        public Vector3 forward => rotation * Vector3.forward;

        // Local point -> world point through the chain of parent matrices (translation, rotation, scale).
        internal Vector3 TransformPoint(Vector3 p)
        {
            Vector3 q = m_localPosition + m_localRotation * Vector3.Scale(m_localScale, p);
            return m_parent == null ? q : m_parent.TransformPoint(q);
        }

        internal Vector3 InverseTransformPoint(Vector3 p)
        {
            if (m_parent != null) p = m_parent.InverseTransformPoint(p);
            Vector3 q = Quaternion.Inverse(m_localRotation) * (p - m_localPosition);
            return new Vector3(Div(q.x, m_localScale.x), Div(q.y, m_localScale.y), Div(q.z, m_localScale.z));
        }

        static float Div(float a, float b) => b == 0 ? 0 : a / b;

        public void Translate(Vector3 translation) => position += rotation * translation;
        public void Translate(float x, float y, float z) => Translate(new Vector3(x, y, z));
        public void Rotate(float xAngle, float yAngle, float zAngle) => m_localRotation = m_localRotation * Quaternion.Euler(xAngle, yAngle, zAngle);

        public Transform parent { get => m_parent; set => SetParent(value); }
        public int childCount => m_children.Count;
        /// <summary>
        /// An index out of range throws the list's ArgumentOutOfRangeException. Unity throws a
        /// UnityException saying the child is out of bounds.
        /// </summary>
        public Transform GetChild(int index) => m_children[index];
        /// <summary>
        /// This enumerates a copy of the child list, so reparenting children inside a foreach still
        /// visits each one. Unity enumerates the live list, where that skips children.
        /// </summary>
        public IEnumerator GetEnumerator() => m_children.ToArray().GetEnumerator();

        public void SetParent(Transform parent) => SetParent(parent, true);

        public void SetParent(Transform parent, bool worldPositionStays)
        {
            if (parent == m_parent) return;
            for (Transform t = parent; t != null; t = t.m_parent) if (t == this) return;
            bool wasActive = gameObject.activeInHierarchy;
            Vector3 pos = position, scale = lossyScale;
            Quaternion rot = rotation;
            m_parent?.m_children.Remove(this);
            m_parent = parent;
            parent?.m_children.Add(this);
            if (worldPositionStays)
            {
                position = pos;
                rotation = rot;
                Vector3 ps = parent == null ? Vector3.one : parent.lossyScale;
                m_localScale = new Vector3(Div(scale.x, ps.x), Div(scale.y, ps.y), Div(scale.z, ps.z));
            }
            Runtime.ActiveChanged(gameObject, wasActive);
        }

        // AddComponent<RectTransform>() on an object with a plain Transform replaces it, as in Unity.
        internal RectTransform ReplaceWithRect()
        {
            var rt = new RectTransform { m_localPosition = m_localPosition, m_localRotation = m_localRotation, m_localScale = m_localScale, m_parent = m_parent };
            if (m_parent != null) m_parent.m_children[m_parent.m_children.IndexOf(this)] = rt;
            rt.m_children.AddRange(m_children);
            foreach (Transform c in m_children) c.m_parent = rt;
            GameObject go = gameObject;
            go.m_components.Remove(this);
            m_destroyed = true;
            go.m_components.Insert(0, rt);
            rt.m_gameObject = go;
            go.m_transform = rt;
            Runtime.Register(rt);
            return rt;
        }
    }

    // Anchors and pivot at the parent's origin (the bottom left): the anchored position is the local position, the
    // offsets are the rectangle's corners (offsetMin the lower left, offsetMax = offsetMin + sizeDelta).
    public sealed class RectTransform : Transform
    {
        internal RectTransform() { }
        public Vector2 sizeDelta { get; set; }
        public Vector2 anchoredPosition { get => m_localPosition; set => m_localPosition = new Vector3(value.x, value.y, m_localPosition.z); }

        public Vector2 offsetMin
        {
            get => anchoredPosition;
            set { sizeDelta = new Vector2(sizeDelta.x + anchoredPosition.x - value.x, sizeDelta.y + anchoredPosition.y - value.y); anchoredPosition = value; }
        }

        public Vector2 offsetMax
        {
            get => new Vector2(anchoredPosition.x + sizeDelta.x, anchoredPosition.y + sizeDelta.y);
            set => sizeDelta = new Vector2(value.x - anchoredPosition.x, value.y - anchoredPosition.y);
        }

        internal void CopyFrom(RectTransform o) { sizeDelta = o.sizeDelta; }
    }
}
