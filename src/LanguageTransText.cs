using UnityEngine.UI;

//Text 에 지금 언어의 글을 쓰고 , 언어가 바뀔 때마다 다시 씀
public class LanguageTransText
{
    private Text text;
    private string kor;
    private string eng;

    public LanguageTransText(Text _text, string _kor, string _eng)
    {
        text = _text;
        kor = _kor;
        eng = _eng;
        TranslateLanguage(LanguageContainer.NowLanguage);
        LanguageContainer.languageChangeEvent += TranslateLanguage;
    }

    private void TranslateLanguage(E_Language _e_Language)
    {
        //Text 가 파괴되면 더 이상 듣지 않음
        if (text == null)
        {
            LanguageContainer.languageChangeEvent -= TranslateLanguage;
            return;
        }
        if (_e_Language == E_Language.Korea)
        {
            text.text = kor;
        }
        else
        {
            text.text = eng;
        }
    }
}
