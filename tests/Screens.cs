// The screens the tests play, built as Unity loads a scene (SceneBuilder: inactive root, fields set, then active),
// and a new world for each test: the host, PlayerPrefs and the game's statics as at the game's start.
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using static SceneBuilder;

public static class Screens
{
    // 테스트마다 새 게임: 호스트, 저장값, 게임의 static 값을 처음으로 되돌리고 데이터를 읽는다
    public static void NewWorld(int _seed = 1)
    {
        Host.Reset();
        PlayerPrefs.DeleteAll();
        foreach (Type type in typeof(DanceSoloControl).Assembly.GetTypes())
        {
            if (type.IsGenericTypeDefinition)
            {
                continue;
            }
            foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
                if (!field.IsLiteral && !field.IsInitOnly)
                {
                    field.SetValue(null, null);
                }
            }
            if (type.TypeInitializer != null)
            {
                type.TypeInitializer.Invoke(null, null);
            }
        }
        UnityEngine.Random.InitState(_seed);
        LoadData();
    }

    public static void Click(Button _button)
    {
        _button.OnPointerClick(null);
    }
}
