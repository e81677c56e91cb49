// Stand-in for Unity's Transform and RectTransform: the hierarchy (children in sibling order) and plain positions
// (a world position is the parent's plus the local one; no rendering).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        [SerializeField] private Vector3 m_LocalPosition;
        [SerializeField] private Quaternion m_LocalRotation = Quaternion.identity;
        [SerializeField] private Vector3 m_LocalScale = Vector3.one;
        [NonSerialized] private Transform parentValue;
        [NonSerialized] internal readonly List<Transform> children = new List<Transform>();

        public Transform parent
        {
            get { return parentValue; }
            set { SetParent(value); }
        }

        public void SetParent(Transform _parent)
        {
            SetParent(_parent, true);
        }

        public void SetParent(Transform _parent, bool _worldPositionStays)
        {
            Vector3 world = position;
            bool was = gameObject.activeInHierarchy;
            if (parentValue != null)
            {
                parentValue.children.Remove(this);
            }
            else
            {
                Host.RemoveRoot(gameObject);
            }
            parentValue = _parent;
            if (_parent != null)
            {
                _parent.children.Add(this);
            }
            else
            {
                Host.AddRoot(gameObject);
            }
            if (_worldPositionStays)
            {
                position = world;
            }
            Host.ActiveChanged(gameObject, was);
        }

        public Transform root
        {
            get { return parentValue == null ? this : parentValue.root; }
        }

        public int childCount
        {
            get { return children.Count; }
        }

        public int GetChildCount()
        {
            return children.Count;
        }

        public Transform GetChild(int _index)
        {
            return children[_index];
        }

        public void SetSiblingIndex(int _index)
        {
            if (parentValue != null)
            {
                parentValue.children.Remove(this);
                parentValue.children.Insert(Math.Max(0, Math.Min(_index, parentValue.children.Count)), this);
            }
        }

        public void SetAsLastSibling()
        {
            SetSiblingIndex(int.MaxValue);
        }

        public Transform Find(string _name)
        {
            // Only direct children with exactly this name match, whereas Unity's Find also follows
            // a path with '/' separators.
            return children.Find(c => c.name == _name);
        }

        public Vector3 localPosition
        {
            get { return m_LocalPosition; }
            set { m_LocalPosition = value; }
        }

        public Vector3 position
        {
            // Parent rotation and scale do not change the world position here, unlike Unity, which
            // rotates and scales the local position by the parent.
            get { return parentValue == null ? m_LocalPosition : parentValue.position + m_LocalPosition; }
            set { m_LocalPosition = parentValue == null ? value : value - parentValue.position; }
        }

        public Quaternion rotation
        {
            get { return parentValue == null ? m_LocalRotation : parentValue.rotation * m_LocalRotation; }
            set { m_LocalRotation = parentValue == null ? value : Quaternion.Inverse(parentValue.rotation) * value; }
        }

        public Vector3 localScale
        {
            get { return m_LocalScale; }
            set { m_LocalScale = value; }
        }

        public Vector3 right
        {
            get { return rotation * Vector3.right; }
        }

        public void Rotate(Vector3 _eulers)
        {
            m_LocalRotation = m_LocalRotation * Quaternion.Euler(_eulers);
        }

        public void Rotate(float _x, float _y, float _z)
        {
            Rotate(new Vector3(_x, _y, _z));
        }
    }

    public class RectTransform : Transform
    {
        [SerializeField] private Vector2 m_SizeDelta = new Vector2(100, 100);

        public Vector2 sizeDelta
        {
            get { return m_SizeDelta; }
            set { m_SizeDelta = value; }
        }

        public Rect rect
        {
            // rect assumes a centered pivot: a 100 by 100 size gives x and y of -50, where Unity
            // offsets the rect by the pivot.
            get { return new Rect(-m_SizeDelta.x / 2, -m_SizeDelta.y / 2, m_SizeDelta.x, m_SizeDelta.y); }
        }
    }
}
