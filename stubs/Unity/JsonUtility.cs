// Stand-in for Unity's JsonUtility: FromJson fills public and [SerializeField] fields (not [NonSerialized]) of a new object,
// arrays, List<T> and nested [Serializable] objects; enums are numbers; fields the json lacks keep their initial value.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    public static class JsonUtility
    {
        public static T FromJson<T>(string _json)
        {
            using (JsonDocument document = JsonDocument.Parse(_json))
            {
                // Any type is accepted at the top level, including arrays and primitives, while
                // Unity's JsonUtility does not support a top-level array.
                return (T)ReadValue(document.RootElement, typeof(T));
            }
        }

        private static object ReadObject(JsonElement _element, Type _type)
        {
            object result = Activator.CreateInstance(_type);
            for (Type type = _type; type != null && type != typeof(object); type = type.BaseType)
            {
                foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    JsonElement value;
                    if (IsSerialized(field) && _element.TryGetProperty(field.Name, out value))
                    {
                        field.SetValue(result, ReadValue(value, field.FieldType));
                    }
                }
            }
            return result;
        }

        private static bool IsSerialized(FieldInfo _field)
        {
            return !_field.IsNotSerialized && !_field.IsInitOnly
                && (_field.IsPublic || _field.IsDefined(typeof(SerializeField), false));
        }

        private static object ReadValue(JsonElement _element, Type _type)
        {
            if (_type == typeof(string))
            {
                return _element.ValueKind == JsonValueKind.Null ? null : _element.GetString();
            }
            if (_type == typeof(bool))
            {
                return _element.GetBoolean();
            }
            if (_type.IsEnum)
            {
                return Enum.ToObject(_type, _element.GetInt64());
            }
            if (_type.IsPrimitive)
            {
                return Convert.ChangeType(_element.GetDouble(), _type, CultureInfo.InvariantCulture);
            }
            if (_type.IsArray)
            {
                IList items = ReadList(_element, _type.GetElementType());
                Array array = Array.CreateInstance(_type.GetElementType(), items.Count);
                items.CopyTo(array, 0);
                return array;
            }
            if (_type.IsGenericType && _type.GetGenericTypeDefinition() == typeof(List<>))
            {
                return ReadList(_element, _type.GetGenericArguments()[0]);
            }
            // Any other type is read as a nested object whether or not it is marked
            // [Serializable], where Unity skips such fields.
            return ReadObject(_element, _type);
        }

        private static IList ReadList(JsonElement _element, Type _itemType)
        {
            IList list = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(_itemType));
            foreach (JsonElement item in _element.EnumerateArray())
            {
                list.Add(ReadValue(item, _itemType));
            }
            return list;
        }
    }
}
