// Stand-in for the Anti-Cheat Toolkit's ObscuredPrefs (not served by any registry): saved ints and bools kept in
// PlayerPrefs with the key and the value obscured (xor, then base64), so they cannot be read or edited as plain prefs.
using System;
using System.Text;
using UnityEngine;

namespace CodeStage.AntiCheat.ObscuredTypes
{
    public static class ObscuredPrefs
    {
        private const string cryptoKey = "Lepie_ACTk";

        public static int GetInt(string _key, int _defaultValue = 0)
        {
            string key = ObscureKey(_key);
            if (!PlayerPrefs.HasKey(key))
            {
                return _defaultValue;
            }
            return int.Parse(Encoding.UTF8.GetString(Xor(Convert.FromBase64String(PlayerPrefs.GetString(key)), _key + cryptoKey)));
        }

        public static void SetInt(string _key, int _value)
        {
            PlayerPrefs.SetString(ObscureKey(_key), Convert.ToBase64String(Xor(Encoding.UTF8.GetBytes(_value.ToString()), _key + cryptoKey)));
        }

        public static bool GetBool(string _key, bool _defaultValue = false)
        {
            return GetInt(_key, _defaultValue ? 1 : 0) == 1;
        }

        public static void SetBool(string _key, bool _value)
        {
            SetInt(_key, _value ? 1 : 0);
        }

        public static void Save()
        {
            PlayerPrefs.Save();
        }

        // 값은 PlayerPrefs 안에 있고 PlayerPrefs는 키 목록을 주지 않으니, 전부 지운다
        public static void DeleteAll()
        {
            PlayerPrefs.DeleteAll();
        }

        private static string ObscureKey(string _key)
        {
            return Convert.ToBase64String(Xor(Encoding.UTF8.GetBytes(_key), cryptoKey));
        }

        private static byte[] Xor(byte[] _bytes, string _cryptoKey)
        {
            byte[] result = new byte[_bytes.Length];
            for (int i = 0; i < _bytes.Length; i++)
            {
                result[i] = (byte)(_bytes[i] ^ _cryptoKey[i % _cryptoKey.Length]);
            }
            return result;
        }
    }
}
