/*
 * Drives the home screens through the Screens builders and SceneBuilder taps. It covers choosing
 * and practicing a dance; wearing, buying and ad-unlocking hats; and reopening Main with the saved
 * choices. It also covers the option popup's sound and language toggles, the Escape quit popup
 * with the data reset, and the home widgets for stage, level, speech bubble and plaza. Every test
 * starts with Screens.NewWorld and ends by asserting that Host.Errors is empty, so any error
 * collected by Host fails the test. Pick and Grey read the buttons that Screens.ChoiceButton
 * builds.
 */
using System;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static SceneBuilder;

// 홈 화면 : 춤 , 옷 , 옵션과 언어 , 종료와 초기화 , 홈의 부품들
public class HomeTests
{
    /// <summary>
    /// Finds a choice button by its object name, which ChoiceButton sets to the dance or dress
    /// number. A number that was not passed to the screen builder has no child, and the chained
    /// GetComponent call then fails.
    /// </summary>
    private static T Pick<T>(Component _container, int _num) where T : Component
    {
        return _container.transform.Find(_num.ToString()).GetComponent<T>();
    }

    /// <summary>
    /// A red channel below 1 means a dimmed outline. The tests expect that state for an item that
    /// is not owned yet, such as an unbought hat or an ad hat with too few ads.
    /// </summary>
    private static bool Grey(Home.ChoiceButton _button)
    {
        return ((Image)Get(_button, "outLine")).color.r < 1f;
    }

    [Fact]
    public void HomeDanceIsChosenShownAndPracticed()
    {
        Screens.NewWorld();
        // Only 101 is owned. Dance 102 stays dimmed, and tapping it leaves the home dance at 0.
        DanceBoughtData.SetHadDance(101, true);
        Home.ToInApp toInApp;
        Home.DanceChoiceButtonContainer container = Screens.DanceScreen(out toInApp, 0, 101, 102, 1001);
        Button practice = (Button)Get(container, "practiceButton");
        // Practice stays disabled until a home dance is chosen.
        Assert.False(practice.interactable);

        Tap(Pick<Home.DanceChoiceButton>(container, 102));
        Assert.True(Grey(Pick<Home.DanceChoiceButton>(container, 102)));
        Assert.Equal(0, LepieDanceTest.GetHomeDanceValue);
        Tap(Pick<Home.DanceChoiceButton>(container, 1001));
        // A dance numbered above 1000 opens the shop on tab 3, the dance tab.
        Assert.True(Screens.ShopTabOpen(toInApp, 3));

        Tap(Pick<Home.DanceChoiceButton>(container, 101));
        Assert.Equal(101, LepieDanceTest.GetHomeDanceValue);
        // The home Lepie's Animator plays the state named by the dance number plus _a.
        Assert.Equal("101_a", ((LepieDanceTest)Get(container, "lepieDance")).GetComponent<Animator>().playingState);
        container.ShowDanceIndex();
        // ShowDanceIndex fills the card from the data. Dance 101 has two stars, matching
        // DataTests.
        DanceIndexPopup card = (DanceIndexPopup)Get(container, "danceIndexPopup");
        Assert.True(card.gameObject.activeSelf);
        Assert.Equal("춤 101", ((Text)Get(card, "nameText")).text);
        Assert.Equal("Dance_101", ((Image)Get(card, "icon")).sprite.name);
        Assert.Equal(2, ((UI_Stars)Get(card, "stars")).StarCount);

        // Practice is tapped after one second of simulated time. The scene name shows
        // DancePractice one frame later.
        Host.Run(1);
        Tap(practice);
        Host.Frame();
        Assert.Equal("DancePractice", SceneManager.GetActiveScene().name);
        // The practice scene's objects are built once the scene has switched, and then the rhythm
        // game is awaited.
        DancePracticeControl control = Screens.Practice();
        NewRhythmControl rhythm = (NewRhythmControl)Get(control, "rhythmControl");
        Assert.True(Host.RunUntil(() => rhythm.IsPlaying, 2));
        Assert.Equal(101, NewRhythmControl.NowPatternNum);
        // Tapping the smallest rings until the game stops is expected to give the dance's full
        // data score. RunUntil returns whether the condition was met within its limit.
        Assert.True(Host.RunUntil(() =>
        {
            SoloScene.TapSmallestRings(rhythm);
            return !rhythm.IsPlaying;
        }, 30));
        Assert.Equal(DanceDataContainer.SearchDance(101).score, NewRhythmScore.Instance.Score);
        // After the game ends, the scene goes back to Main without any input.
        Assert.True(Host.RunUntil(() => SceneManager.GetActiveScene().name == "Main", 2));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void HomeDressIsWornBoughtOrUnlockedByAds()
    {
        Screens.NewWorld();
        // Hat 2 is already bought. Hat 3 is the ads hat, given as DressScreen's first argument,
        // and needs two ads.
        DressBoughtData.SetBoughtDress(2, true);
        Home.ToInApp toInApp;
        Home.DressChoiceButtonContainer container = Screens.DressScreen(out toInApp, 3, 0, 1, 2, 3, 4, 5, 1001);
        // Index 0 is the hat spawner, because Costumes builds the parts from E_LepieParts value 1
        // upward.
        LepieCostumeSpawner hat = ((LepieCostumeSpawner[])Get(container, "lepieCostumeSpawners"))[0];

        Tap(Pick<Home.DressChoiceButton>(container, 2));
        // The worn hat's clone appears after a frame, and the choice is saved under the Hat key.
        Host.Frame();
        Assert.Equal("Hat_002(Clone)", hat.transform.GetChild(0).name);
        Assert.Equal(2, PlayerPrefs.GetInt("Hat"));

        // Buying hat 1 at 300 takes the pears from 1000 to 700. It also closes the popup, undims
        // the button and adds one to the Buy_Hat quest count.
        int bought = QuestDataContainer.QuestCount[(int)E_QuestType.Buy_Hat];
        Home.DressChoiceButton one = Pick<Home.DressChoiceButton>(container, 1);
        Tap(one);
        DressBuyPopup popup = (DressBuyPopup)Get(one, "dressBuyPopup");
        Assert.True(popup.gameObject.activeSelf);
        Assert.Equal("300", ((Text)Get(popup, "costText")).text);
        popup.Buy();
        Assert.Equal(700, MoneyData.Pear);
        Assert.False(popup.gameObject.activeSelf);
        Assert.False(Grey(one));
        Assert.Equal(bought + 1, QuestDataContainer.QuestCount[(int)E_QuestType.Buy_Hat]);

        // At 700 pears the purchase of hat 4 is expected to fail: the balance is unchanged and the
        // popup stays open. ClosePopup clears it before the next steps.
        Tap(Pick<Home.DressChoiceButton>(container, 4));
        popup.Buy();
        Assert.Equal(700, MoneyData.Pear);
        Assert.False(DressBoughtData.GetBoughtDress(4));
        Assert.True(popup.gameObject.activeSelf);
        popup.ClosePopup();

        Home.DressChoiceButton ads = Pick<Home.DressChoiceButton>(container, 3);
        Text left = (Text)Get(ads, "leftAdsText");
        // The ads counter starts at (0/2). After one ad the hat is still dimmed, and after the
        // second it is unlocked.
        Assert.Equal("(0/2)", left.text);
        ads.ShowAds();
        Assert.Equal("(1/2)", left.text);
        Assert.True(Grey(ads));
        ads.ShowAds();
        Assert.False(Grey(ads));
        // Hat 0 takes the hat off, so after a frame the spawner has no child.
        Tap(Pick<Home.DressChoiceButton>(container, 0));
        Host.Frame();
        Assert.Equal(0, hat.transform.childCount);

        // With a fresh save, hat 5's button shows its stage object.
        Assert.True(((GameObject)Get(Pick<Home.DressChoiceButton>(container, 5), "stageObject")).activeSelf);
        Tap(Pick<Home.DressChoiceButton>(container, 1001));
        // 1001 leads to the shop on tab 4, the dress tab.
        Assert.True(Screens.ShopTabOpen(toInApp, 4));
        Assert.Empty(Host.Errors);
    }

    // 다시 연 홈 : 저장된 춤의 버튼과 별 탭 , 입은 옷 , 광고로 연 옷이 그대로
    [Fact]
    public void HomeReopensWithWhatWasChosenAndUnlocked()
    {
        Screens.NewWorld();
        DanceBoughtData.SetHadDance(101, true);
        Home.ToInApp toInApp;
        // Choosing dance 101 saves it as the home dance before the reload.
        Tap(Pick<Home.DanceChoiceButton>(Screens.DanceScreen(out toInApp, 0, 101), 101));
        Home.DressChoiceButtonContainer dress = Screens.DressScreen(out toInApp, 3, 0, 3);
        Pick<Home.DressChoiceButton>(dress, 3).ShowAds();
        Pick<Home.DressChoiceButton>(dress, 3).ShowAds();
        // Hat 3 is unlocked with two ads and then worn, so the reopened screen checks both the
        // unlock and the worn hat.
        Tap(Pick<Home.DressChoiceButton>(dress, 3));
        // The screens are built again after the reload, so what they show has to come from the
        // saved values.
        SceneManager.LoadScene("Main");
        Host.Frame();

        Home.DanceChoiceButtonContainer dance = Screens.DanceScreen(out toInApp, 0, 101);
        Assert.True(((Button)Get(dance, "practiceButton")).interactable);
        // Dance 101 has two stars, so the star tab at index 1 is expected to be the selected,
        // non-interactable one.
        UI_ScrollTag[] stars = (UI_ScrollTag[])Get(Get(dance, "uI_ScrollTagList"), "ui_Tags");
        Assert.False(((Button)Get(stars[1], "tagButton")).interactable);
        Assert.True(((Image)Get(Pick<Home.DanceChoiceButton>(dance, 101), "choicedImage")).gameObject.activeSelf);
        dress = Screens.DressScreen(out toInApp, 3, 0, 3);
        Assert.Equal("Hat_003(Clone)", ((LepieCostumeSpawner[])Get(dress, "lepieCostumeSpawners"))[0].transform.GetChild(0).name);
        Assert.False(Grey(Pick<Home.DressChoiceButton>(dress, 3)));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void OptionsMuteSoundsAndSwitchTheLanguage()
    {
        Screens.NewWorld();
        // Sound effects start muted from the save, while music starts unmuted.
        PlayerPrefs.SetInt("SoundEffectMute", 1);
        UI_PopupSpawner home = Screens.OptionHome();
        Text label = Text(home.gameObject, "Label");
        new LanguageTransText(label, "춤", "Dance");
        // The scene title is the UI_LanguageTransText that OptionHome built, and it follows the
        // language.
        Text title = (Text)Get(home.transform.parent.GetComponentInChildren<UI_LanguageTransText>(), "transText");
        AudioSource music = home.transform.parent.Find("Music").GetComponent<AudioSource>();
        AudioSource touch = home.transform.parent.Find("ButtonTouch").GetComponent<AudioSource>();

        home.SpawnPopup(UI_PopupSpawner.E_PopupType.Setting);
        UI_Option option = home.GetComponentInChildren<UI_Option>();
        Assert.False(SoundControl.GetMusicMute());
        Assert.True(SoundControl.GetSoundEffectMute());
        UI_Toggle musicToggle = (UI_Toggle)Get(option, "musicToggle");
        UI_Toggle effectToggle = (UI_Toggle)Get(option, "soundEffectToggle");
        musicToggle.Toggle();
        Assert.True(music.mute);
        musicToggle.Toggle();
        Assert.False(music.mute);
        // While effects are muted, PlaySound does not play the touch source. After the toggle, it
        // plays once.
        SoundControl.PlaySound(E_SoundType.ButtonTouch);
        Assert.Equal(0, touch.playCount);
        effectToggle.Toggle();
        SoundControl.PlaySound(E_SoundType.ButtonTouch);
        Assert.Equal(1, touch.playCount);

        ((UI_Toggle)Get(option, "languageToggle")).Toggle();
        // One language toggle switches both the label registered here and the scene title to
        // English.
        Assert.Equal("Dance", label.text);
        Assert.Equal("Option", title.text);
        // Closing and reopening the popup checks that the toggles are set from the saved state,
        // not left at their defaults.
        option.GetComponent<Popup>().ClosePopup();
        Host.Frame();
        home.SpawnPopup(UI_PopupSpawner.E_PopupType.Setting);
        option = home.GetComponentInChildren<UI_Option>();
        Assert.True(((UI_Toggle)Get(option, "languageToggle")).IsOn);
        Assert.True(((UI_Toggle)Get(option, "soundEffectToggle")).IsOn);
        Assert.Equal(E_Language.English, LanguageContainer.NowLanguage);
        Assert.Equal("Option", title.text);
        Assert.False(SoundControl.GetSoundEffectMute());

        // 같은 창을 다시 열어도 영어 그대로
        option.gameObject.SetActive(false);
        option.gameObject.SetActive(true);
        Assert.True(((UI_Toggle)Get(option, "languageToggle")).IsOn);
        Assert.Equal(E_Language.English, LanguageContainer.NowLanguage);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void EscapeOpensTheQuitPopupAndResetWipesTheSave()
    {
        Screens.NewWorld();
        UI_EndGamePopup end = Screens.EndGame();
        AnimationPopup popup = (AnimationPopup)Get(end, "endPopup");
        // Escape toggles the quit popup: the first press opens it and the second closes it, each
        // after a frame.
        Host.KeyDown(KeyCode.Escape);
        Host.Frame();
        Assert.True(popup.gameObject.activeSelf);
        Host.KeyDown(KeyCode.Escape);
        Host.Frame();
        Assert.False(popup.gameObject.activeSelf);

        // ExitGame is observed through Application.quitting. The handler is removed right away so
        // it cannot fire during later tests.
        bool quit = false;
        Action onQuit = () => quit = true;
        Application.quitting += onQuit;
        end.ExitGame();
        Application.quitting -= onQuit;
        Assert.True(quit);

        // The reset is expected to clear both PlayerPrefs and ObscuredPrefs values.
        PlayerPrefs.SetInt("HomeDance", 101);
        ObscuredPrefs.SetInt("Pear", 5000);
        end.GetComponent<ResetData>().DataResetting();
        Assert.Equal(0, LepieDanceTest.GetHomeDanceValue);
        // With 1000 as the fallback, Pear reads 1000, so the reset either deleted it or set it to
        // that amount.
        Assert.Equal(1000, ObscuredPrefs.GetInt("Pear", 1000));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void HomePartsShowStageLevelLinesAndPlaza()
    {
        Screens.NewWorld();
        // The save has current stage 3 and level 3 with 150 xp. Then 1.6 seconds of time pass
        // before the widgets are read.
        StageDataContainer.SetNowStage(3);
        ObscuredPrefs.SetInt("LepieLevel", 3);
        ObscuredPrefs.SetInt("LepieXp", 150);
        GameObject home = Screens.HomeParts();
        Host.Run(1.6f);

        Home.StageInfo stage = home.GetComponentInChildren<Home.StageInfo>();
        // With current stage 3, the info shows STAGE 2 and (2/50). The fill is 2/50 of its 300
        // width, which is 12.
        Assert.Equal("STAGE 2", ((Text)Get(stage, "stageText")).text);
        Assert.Equal("(2/50)", ((Text)Get(stage, "progressText")).text);
        Assert.Equal(12f, ((Image)Get(stage, "progressFill")).rectTransform.sizeDelta.x, 1);
        GameObject[] backgrounds = (GameObject[])Get(home.GetComponentInChildren<DanceBattle.ContestBackground>(), "stageBackgrounds");
        // Of the four home backgrounds, only the third is active.
        Assert.Equal(new[] { false, false, true, false }, Array.ConvertAll(backgrounds, b => b.activeSelf));
        Assert.Equal("3", ((Text)Get(home.GetComponentInChildren<UI_Level>(), "level")).text);
        Assert.Equal("50%", ((Text)Get(home.GetComponentInChildren<UI_XpBar>(), "percentageText")).text);

        Home.LepieScriptBubble bubble = home.GetComponentInChildren<Home.LepieScriptBubble>();
        Text line = (Text)Get(bubble, "scriptText");
        // ShowScript picks a Korean line from the data. After the switch to English, a call 1.9
        // seconds later keeps the same line, and one 0.2 seconds after that shows an English line.
        // The test therefore expects a wait of between 1.9 and 2.1 seconds before a new line
        // appears.
        bubble.ShowScript();
        string first = line.text;
        Assert.NotNull(Array.Find(LepieScriptDataContainer.scriptData.Items, s => s.script_k == first));
        LanguageContainer.SetLanguage(E_Language.English);
        Host.Run(1.9f);
        bubble.ShowScript();
        Assert.Equal(first, line.text);
        Host.Run(0.2f);
        bubble.ShowScript();
        Assert.NotNull(Array.Find(LepieScriptDataContainer.scriptData.Items, s => s.script_e == line.text));

        // With the plaza's danceValue of 7, each costume spawner wears one piece playing 007_a,
        // and so does the Lepie.
        PlazaLepie plaza = home.GetComponentInChildren<PlazaLepie>();
        LepieDanceTest lepie = (LepieDanceTest)Get(plaza, "lepieDance");
        foreach (LepieCostumeSpawner spawner in (LepieCostumeSpawner[])Get(plaza, "lepieCostumeSpawners"))
        {
            Assert.Equal(1, spawner.transform.childCount);
            Assert.Equal("007_a", spawner.GetComponentInChildren<Animator>().playingState);
        }
        Assert.Equal("007_a", lepie.GetComponent<Animator>().playingState);
        Assert.Empty(Host.Errors);
    }
}
