// Stand-in for Unity's PlayerPrefs: saved values kept in memory for the life of the process.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        private static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public static int GetInt(string _key, int _defaultValue = 0)
        {
            object value;
            return values.TryGetValue(_key, out value) && value is int ? (int)value : _defaultValue;
        }

        public static void SetInt(string _key, int _value)
        {
            values[_key] = _value;
        }

        public static string GetString(string _key, string _defaultValue = "")
        {
            object value;
            return values.TryGetValue(_key, out value) && value is string ? (string)value : _defaultValue;
        }

        public static void SetString(string _key, string _value)
        {
            values[_key] = _value;
        }

        public static bool HasKey(string _key)
        {
            return values.ContainsKey(_key);
        }

        public static void DeleteAll()
        {
            values.Clear();
        }

        // 메모리에만 있으니 디스크에 쓸 것이 없다
        public static void Save()
        {
        }
    }
}
