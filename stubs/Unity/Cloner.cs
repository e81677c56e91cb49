// Part of the Unity stand-in: Instantiate's copy. The whole hierarchy is cloned; serialized fields (public or
// [SerializeField], not delegates) are copied, arrays, lists and [Serializable] objects deeply, and references into the
// cloned hierarchy are pointed at the clones. The clone's components then wake when it is active.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Cloner
    {
        private const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        internal static Object Clone(Object _original, Transform _parent)
        {
            GameObject source = _original is Component ? ((Component)_original).gameObject : (GameObject)_original;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject clone = CloneObjects(source, map);
            clone.name = source.name + "(Clone)";
            foreach (KeyValuePair<Object, Object> pair in map)
            {
                if (pair.Key is Component)
                {
                    CopyFields(pair.Key, pair.Value, pair.Key.GetType(), map);
                }
            }
            clone.activeSelfValue = false;
            clone.transform.SetParent(_parent, false);
            clone.activeSelfValue = source.activeSelfValue;
            Host.ActiveChanged(clone, false);
            return map[_original];
        }

        private static GameObject CloneObjects(GameObject _source, Dictionary<Object, Object> _map)
        {
            GameObject clone = new GameObject(_source.name);
            clone.activeSelfValue = _source.activeSelfValue;
            _map[_source] = clone;
            foreach (Component component in _source.components)
            {
                if (component is Transform)
                {
                    _map[component] = clone.transform;
                    continue;
                }
                Component copy = (Component)Activator.CreateInstance(component.GetType(), true);
                copy.Attach(clone);
                clone.components.Add(copy);
                _map[component] = copy;
            }
            foreach (Transform child in _source.transform.children)
            {
                GameObject childClone = CloneObjects(child.gameObject, _map);
                childClone.activeSelfValue = false;
                childClone.transform.SetParent(clone.transform, false);
                childClone.activeSelfValue = child.gameObject.activeSelfValue;
            }
            return clone;
        }

        private static void CopyFields(object _from, object _to, Type _type, Dictionary<Object, Object> _map)
        {
            for (Type t = _type; t != null && t != typeof(Object); t = t.BaseType)
            {
                foreach (FieldInfo field in t.GetFields(Flags))
                {
                    if (field.IsInitOnly || field.IsNotSerialized || typeof(Delegate).IsAssignableFrom(field.FieldType)
                        || !(field.IsPublic || field.IsDefined(typeof(SerializeField), false)))
                    {
                        continue;
                    }
                    object value;
                    if (Copy(field.GetValue(_from), _map, out value))
                    {
                        field.SetValue(_to, value);
                    }
                }
            }
        }

        private static bool Copy(object _value, Dictionary<Object, Object> _map, out object _copy)
        {
            _copy = _value;
            // A null array, list or [Serializable] class field stays null here. Unity's serializer
            // does not keep null for these and gives the clone an empty array or list or a new
            // instance.
            if (_value == null || _value is string || _value.GetType().IsValueType)
            {
                return true;
            }
            if (_value is Object)
            {
                Object mapped;
                if (_map.TryGetValue((Object)_value, out mapped))
                {
                    _copy = mapped;
                }
                return true;
            }
            Type type = _value.GetType();
            // Nested arrays and lists are copied here too. Unity's serializer does not serialize
            // such nested containers, so in Unity they would not carry over to the clone.
            if (type.IsArray)
            {
                Array source = (Array)_value;
                Array array = Array.CreateInstance(type.GetElementType(), source.Length);
                for (int i = 0; i < source.Length; i++)
                {
                    object element;
                    Copy(source.GetValue(i), _map, out element);
                    array.SetValue(element, i);
                }
                _copy = array;
                return true;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList list = (IList)Activator.CreateInstance(type);
                foreach (object item in (IList)_value)
                {
                    object element;
                    Copy(item, _map, out element);
                    list.Add(element);
                }
                _copy = list;
                return true;
            }
            if (type.IsDefined(typeof(SerializableAttribute), false))
            {
                _copy = Activator.CreateInstance(type, true);
                CopyFields(_value, _copy, type, _map);
                return true;
            }
            return false;
        }
    }
}
