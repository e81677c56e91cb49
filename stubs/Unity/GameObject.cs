// Stand-in for Unity's GameObject: active state with the lifecycle it starts and stops, and its components.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        [NonSerialized] internal bool activeSelfValue = true;
        [NonSerialized] internal bool keepOnLoad;
        [NonSerialized] internal readonly List<Component> components = new List<Component>();
        [NonSerialized] private readonly Transform transformValue;

        public GameObject(string _name)
        {
            name = _name;
            // Every object here gets a RectTransform, while Unity gives a new GameObject a plain
            // Transform.
            transformValue = new RectTransform();
            transformValue.Attach(this);
            components.Add(transformValue);
            Host.AddRoot(this);
        }

        public Transform transform
        {
            get { return transformValue; }
        }

        public GameObject gameObject
        {
            get { return this; }
        }

        public bool activeSelf
        {
            get { return activeSelfValue; }
        }

        public bool activeInHierarchy
        {
            get
            {
                return activeSelfValue && !destroyed
                    && (transformValue.parent == null || transformValue.parent.gameObject.activeInHierarchy);
            }
        }

        public bool active
        {
            get { return activeInHierarchy; }
            set { SetActive(value); }
        }

        public void SetActive(bool _value)
        {
            if (activeSelfValue == _value || destroyed)
            {
                return;
            }
            bool was = activeInHierarchy;
            activeSelfValue = _value;
            Host.ActiveChanged(this, was);
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type _type)
        {
            foreach (RequireComponent require in _type.GetCustomAttributes(typeof(RequireComponent), true))
            {
                // Only the first two types of a RequireComponent are added here; Unity also adds
                // the third.
                foreach (Type needed in new[] { require.m_Type0, require.m_Type1 })
                {
                    if (needed != null && GetComponent(needed) == null)
                    {
                        AddComponent(needed);
                    }
                }
            }
            Component component = (Component)Activator.CreateInstance(_type, true);
            component.Attach(this);
            components.Add(component);
            if (activeInHierarchy)
            {
                Host.Wake(component);
            }
            return component;
        }

        public T GetComponent<T>()
        {
            return (T)(object)GetComponent(typeof(T));
        }

        public Component GetComponent(Type _type)
        {
            foreach (Component component in components)
            {
                if (_type.IsInstanceOfType(component) && !component.destroyed)
                {
                    return component;
                }
            }
            return null;
        }

        public T[] GetComponents<T>()
        {
            List<T> found = new List<T>();
            foreach (Component component in components)
            {
                if (component is T && !component.destroyed)
                {
                    found.Add((T)(object)component);
                }
            }
            return found.ToArray();
        }

        public T GetComponentInChildren<T>()
        {
            return GetComponentInChildren<T>(false);
        }

        public T GetComponentInChildren<T>(bool _includeInactive)
        {
            T[] found = GetComponentsInChildren<T>(_includeInactive);
            return found.Length > 0 ? found[0] : default(T);
        }

        public T[] GetComponentsInChildren<T>()
        {
            return GetComponentsInChildren<T>(false);
        }

        public T[] GetComponentsInChildren<T>(bool _includeInactive)
        {
            List<T> found = new List<T>();
            Collect(this, _includeInactive, found);
            return found.ToArray();
        }

        private static void Collect<T>(GameObject _go, bool _includeInactive, List<T> _found)
        {
            if (!_includeInactive && !_go.activeInHierarchy)
            {
                return;
            }
            _found.AddRange(_go.GetComponents<T>());
            foreach (Transform child in _go.transform.children)
            {
                Collect(child.gameObject, _includeInactive, _found);
            }
        }

        /// <summary>
        /// This stub checks inactive objects as well. Unity's parameterless GetComponentInParent
        /// finds components only on active GameObjects.
        /// </summary>
        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                T found = t.gameObject.GetComponent<T>();
                if (found != null)
                {
                    return found;
                }
            }
            return default(T);
        }
    }
}
