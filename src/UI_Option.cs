using UnityEngine;

public class UI_Option : MonoBehaviour
{
    [SerializeField] private UI_Toggle musicToggle;
    [SerializeField] private UI_Toggle soundEffectToggle;
    [SerializeField] private UI_Toggle languageToggle;

    [SerializeField] private bool onGame;

    
    [SerializeField] private string moreGameIOSLink = "https://games.example/more-ios";
    [SerializeField] private string moreGameAOSLink = "https://games.example/more-android";
    
    
    [SerializeField] private string faceBookLink = "https://social.example/studio";
    [SerializeField] private string youtubeLink = "https://video.example/studio";


    public void OnEnable()
    {
        if(onGame) Time.timeScale = 0;

        Init();
    }


    public void OnDisable()
    {
        if(onGame) Time.timeScale = 1;

        musicToggle.ToggleEvent -= SoundControl.SetMusicMute;
        soundEffectToggle.ToggleEvent -= SoundControl.SetSoundEffectMute;
        languageToggle.ToggleEvent -= SetLanguage;
    }

    public void Init()
    {
        musicToggle.ToggleEvent += SoundControl.SetMusicMute;
        soundEffectToggle.ToggleEvent += SoundControl.SetSoundEffectMute;
        languageToggle.ToggleEvent += SetLanguage;

        if(musicToggle.IsOn == SoundControl.GetMusicMute()) musicToggle.Toggle();
        if(soundEffectToggle.IsOn == SoundControl.GetSoundEffectMute()) soundEffectToggle.Toggle();
        if(languageToggle.IsOn != (LanguageContainer.NowLanguage == E_Language.English)) languageToggle.Toggle();
    }


    public void OpenMoreGame()
    {
#if UNITY_IOS
        Application.OpenURL(moreGameIOSLink);
#else
        Application.OpenURL(moreGameAOSLink);
#endif
    }
    

    public void OpenFaceBook()
    {
        Application.OpenURL(faceBookLink);
    }

    public void OpenYoutube()
    {
        Application.OpenURL(youtubeLink);
    }

    public void ToHome()
    {
        SceneMove.SceneChange_s("Main");
    }

    public void SetLanguage(bool _isEng)
    {

        if(_isEng) LanguageContainer.SetLanguage(E_Language.English);
        else LanguageContainer.SetLanguage(E_Language.Korea);
    }
}
