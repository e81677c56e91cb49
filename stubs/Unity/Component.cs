// Stand-in for Unity's Component and Behaviour: a part of a GameObject; Behaviour can be enabled and disabled.
using System;

namespace UnityEngine
{
    public class Component : Object
    {
        [NonSerialized] private GameObject owner;

        internal void Attach(GameObject _owner)
        {
            owner = _owner;
        }

        public GameObject gameObject
        {
            get { return owner; }
        }

        public Transform transform
        {
            get { return owner.transform; }
        }

        public override string name
        {
            get { return owner.name; }
            set { owner.name = value; }
        }

        public T GetComponent<T>()
        {
            return owner.GetComponent<T>();
        }

        public T[] GetComponents<T>()
        {
            return owner.GetComponents<T>();
        }

        public T GetComponentInChildren<T>()
        {
            return owner.GetComponentInChildren<T>(false);
        }

        public T GetComponentInChildren<T>(bool _includeInactive)
        {
            return owner.GetComponentInChildren<T>(_includeInactive);
        }

        public T[] GetComponentsInChildren<T>()
        {
            return owner.GetComponentsInChildren<T>(false);
        }

        public T[] GetComponentsInChildren<T>(bool _includeInactive)
        {
            return owner.GetComponentsInChildren<T>(_includeInactive);
        }

        public T GetComponentInParent<T>()
        {
            return owner.GetComponentInParent<T>();
        }
    }

    public class Behaviour : Component
    {
        [SerializeField] private bool m_Enabled = true;

        public bool enabled
        {
            get { return m_Enabled; }
            set
            {
                if (m_Enabled == value)
                {
                    return;
                }
                m_Enabled = value;
                if (gameObject != null && gameObject.activeInHierarchy)
                {
                    Host.EnabledChanged(this);
                }
            }
        }

        public bool isActiveAndEnabled
        {
            get { return m_Enabled && gameObject.activeInHierarchy; }
        }
    }
}
