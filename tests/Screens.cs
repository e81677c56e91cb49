// The screens the tests play, built as Unity loads a scene (SceneBuilder: inactive root, fields set, then active),
// and a new world for each test: the host, PlayerPrefs and the game's statics as at the game's start.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using static SceneBuilder;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

public static class Screens
{
    private static Dictionary<FieldInfo, object> firstStatics;

    // 테스트마다 새 게임: 호스트, 저장값, 게임의 static 값을 처음으로 되돌리고 데이터를 읽는다
    public static void NewWorld(int _seed = 1)
    {
        Host.Reset();
        PlayerPrefs.DeleteAll();
        if (firstStatics == null)
        {
            firstStatics = new Dictionary<FieldInfo, object>();
            foreach (Type type in typeof(DanceSoloControl).Assembly.GetTypes())
            {
                foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!type.IsGenericTypeDefinition && !field.IsLiteral && !field.IsInitOnly)
                    {
                        firstStatics[field] = Copy(field.GetValue(null));
                    }
                }
            }
        }
        foreach (KeyValuePair<FieldInfo, object> pair in firstStatics)
        {
            pair.Key.SetValue(null, Copy(pair.Value));
        }
        UnityEngine.Random.InitState(_seed);
        LoadData();
    }

    private static object Copy(object _value)
    {
        if (_value == null || _value is string || _value is Delegate || _value is UnityEngine.Object || _value.GetType().IsValueType)
        {
            return _value is Delegate ? null : _value;
        }
        if (_value is Array)
        {
            return ((Array)_value).Clone();
        }
        if (_value is IList)
        {
            return Activator.CreateInstance(_value.GetType(), _value);
        }
        return typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(_value, null);
    }
}
