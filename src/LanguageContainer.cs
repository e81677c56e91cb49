/*
 * Keeps the chosen language in PlayerPrefs, defaulting to Korea. Each SetLanguage raises
 * languageChangeEvent, even if the language is unchanged, so listeners such as LanguageTransText
 * rewrite their text.
 */
using System;
using UnityEngine;

public class LanguageContainer
{
    public static event Action<E_Language> languageChangeEvent;

    public static E_Language NowLanguage
    {
        get { return (E_Language)PlayerPrefs.GetInt("Language", (int)E_Language.Korea); }
    }

    public static bool IsNowKorea()
    {
        return NowLanguage == E_Language.Korea;
    }

    //언어 설정 저장 , 바뀐 언어 알림
    public static void SetLanguage(E_Language _e_Language)
    {
        PlayerPrefs.SetInt("Language", (int)_e_Language);
        PlayerPrefs.Save();
        if (languageChangeEvent != null)
        {
            languageChangeEvent(_e_Language);
        }
    }
}
