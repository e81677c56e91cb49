/*
 * Swaps one Text between Korean and English strings when the shared language changes.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_LanguageTransText : MonoBehaviour
{
    [SerializeField] private Text transText;
    [SerializeField, TextArea] private string kor;
    [SerializeField, TextArea] private string eng;


    private void Awake()
    {
        // Subscribes to the static language event and applies the current language at once;
        // OnDestroy unsubscribes.
        LanguageContainer.languageChangeEvent += TranslateLaguage;
        TranslateLaguage(LanguageContainer.NowLanguage);
    }

    private void OnDestroy()
    {
        LanguageContainer.languageChangeEvent -= TranslateLaguage;
    }

    public void TranslateLaguage(E_Language _e_Language)
    {
        switch (_e_Language)
        {
            case E_Language.Korea:
                transText.text = kor;
                break;
            case E_Language.English:
                transText.text = eng;
                break;
            // Any other language leaves the text unchanged.
            default:
                break;
        }
    }
}
