/*
 * Plays the solo lesson and the touch rhythm game. The lesson facts follow a ticket from the home
 * screen into the Solo scene, through a card reward, and back to Main, where pending rewards
 * appear as popups. The rhythm facts build a standalone game with one Screens.MixedPattern(7)
 * pattern and collect the judgement texts shown through Play. They check clear state, lives and
 * score, with skill levels set in PlayerPrefs. The last fact checks RhythmGameLife by itself.
 */
using System.Collections.Generic;
using System.Linq;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static SceneBuilder;

// 솔로 레슨과 터치 리듬게임
public class SoloTests
{
    /// <summary>
    /// Runs with HadTutorial_1 both set and unset; either way, entering Solo spends a ticket and
    /// leaves four.
    /// </summary>
    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void SoloLessonSpendsATicketAndGivesTheTurnedCard(bool _hadTutorial)
    {
        Screens.NewWorld(4);
        ObscuredPrefs.SetBool("HadTutorial_1", _hadTutorial);
        SoloButton soloButton;
        Home.ToInApp toInApp;
        Screens.Home(out soloButton, out toInApp);
        soloButton.ToSolo();
        Host.Run(1.1f);
        Assert.Equal("Solo", SceneManager.GetActiveScene().name);
        Assert.Equal(4, TicketData.Instance.Ticket);

        DanceSoloControl solo = SoloScene.Build();
        NewRhythmControl rhythm = (NewRhythmControl)Get(solo, "rhythmControl");
        SoloResult_Clear clear = (SoloResult_Clear)Get(solo, "soloResult_Clear");
        // Taps the smallest rings on each step until the clear screen is active.
        Assert.True(Host.RunUntil(() => SoloScene.TapSmallestRings(rhythm) >= 0 && clear.gameObject.activeInHierarchy));
        Host.Frame();
        // The lesson picks three distinct dances, each numbered from 7 to 30, and the clear screen
        // offers 150 shells.
        Assert.Equal(3, solo.SoloDanceNum.Distinct().Count());
        Assert.All(solo.SoloDanceNum, d => Assert.InRange(d, 7, 30));
        Assert.Equal("150", ((Text)Get(clear, "pearText")).text);

        // Turns card 1; after about two seconds the end button appears, and the card's dance is
        // one of the lesson's three.
        clear.OpenCardSetting(1);
        Host.Run(2.1f);
        Assert.True(((GameObject)Get(clear, "endButton")).activeSelf);
        int card = ((Card[])Get(clear, "cards"))[1].CardNum;
        Assert.Contains(card, solo.SoloDanceNum);
        clear.ToHome();
        Host.Frame();
        Assert.Equal("Main", SceneManager.GetActiveScene().name);
        // Back on Main the 150 shells are already in the balance of 1150, and the lesson and the
        // new dance each count once toward their quests.
        Assert.Equal(1150, MoneyData.Pear);
        Assert.Equal(1, QuestDataContainer.QuestCount[(int)E_QuestType.Lesson_Success]);
        Assert.Equal(1, QuestDataContainer.QuestCount[(int)E_QuestType.Get_Dance]);

        // Rebuilding the home screen shows the get-dance popup with the card's Korean name, keeps
        // the owned-dance popup hidden and pays nothing more.
        HomeBeforeSceneControl home = Screens.Home(out soloButton, out toInApp);
        SoloGetDancePopup popup = (SoloGetDancePopup)Get(home, "soloGetDancePopup");
        Assert.True(DanceBoughtData.GetHadDance(card));
        Assert.True(popup.gameObject.activeSelf);
        Assert.Equal(DanceDataContainer.SearchDance(card).name_k, ((Text)Get(popup, "tittleText")).text);
        Assert.False(((SoloGetHadDancePopup)Get(home, "soloGetHadDancePopup")).gameObject.activeSelf);
        Assert.Equal(1150, MoneyData.Pear);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void AMissCardGivesNoDance()
    {
        Screens.NewWorld();
        DanceSoloControl solo = SoloScene.Build();
        NewRhythmControl rhythm = (NewRhythmControl)Get(solo, "rhythmControl");
        SoloResult_Clear clear = (SoloResult_Clear)Get(solo, "soloResult_Clear");
        Assert.True(Host.RunUntil(() => SoloScene.TapSmallestRings(rhythm) >= 0 && clear.gameObject.activeInHierarchy));
        Host.Frame();

        // 이 씨앗에서 첫 카드는 꽝
        Random.InitState(4);
        clear.OpenCardSetting(0);
        // Card number 0 is the miss card: it adds no Get_Dance count and leaves soloGetDance at 0.
        Assert.Equal(0, ((Card[])Get(clear, "cards"))[0].CardNum);
        clear.ToHome();
        Assert.Equal(0, QuestDataContainer.QuestCount[(int)E_QuestType.Get_Dance]);
        Assert.Equal(0, HomeBeforeSceneControl.soloGetDance);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void NoTicketOpensTheTicketShopAndAnOwnedCardPaysShells()
    {
        Screens.NewWorld();
        ObscuredPrefs.SetBool("HadTutorial_1", true);
        ObscuredPrefs.SetInt("Ticket", 0);
        DanceBoughtData.SetHadDance(101, true);
        // Setting soloGetDance to dance 101, already owned, makes the home screen show the
        // owned-dance popup paying 310 shells, which brings the balance to 1310.
        HomeBeforeSceneControl.soloGetDance = 101;
        SoloButton soloButton;
        Home.ToInApp toInApp;
        HomeBeforeSceneControl home = Screens.Home(out soloButton, out toInApp);
        SoloGetHadDancePopup popup = (SoloGetHadDancePopup)Get(home, "soloGetHadDancePopup");
        Assert.True(popup.gameObject.activeSelf);
        Assert.Equal("310", ((Text)Get(popup, "pearText")).text);
        Assert.Equal(1310, MoneyData.Pear);

        // With zero tickets, ToSolo opens shop tab 1 instead of loading Solo.
        soloButton.ToSolo();
        Host.Run(1.1f);
        Assert.True(Screens.ShopTabOpen(toInApp, 1));
        Assert.NotEqual("Solo", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void FailedLessonShowsEachDanceProgress()
    {
        Screens.NewWorld();
        DanceSoloControl solo = SoloScene.Build();
        // 없어도 되는 페이드 없이
        Set(solo, "fade", null);
        SoloResult_Fail fail = (SoloResult_Fail)Get(solo, "soloResult_Fail");
        // Without any taps the fail screen appears; the clear screen stays hidden, progress reads
        // 0%, and every dance line reads FAIL.
        Assert.True(Host.RunUntil(() => fail.gameObject.activeInHierarchy));
        Host.Run(2);
        Assert.False(((SoloResult_Clear)Get(solo, "soloResult_Clear")).gameObject.activeSelf);
        Assert.Equal("0%", ((Text)Get(fail, "percentageText")).text);
        Assert.All((Text[])Get(fail, "clearText"), t => Assert.Equal("FAIL", t.text));
        Text[] names = (Text[])Get(fail, "danceName");
        // The fail screen lists the Korean names of the lesson's dances in lesson order.
        Assert.Equal(solo.SoloDanceNum.Select(d => DanceDataContainer.SearchDance(d).name_k), names.Select(t => t.text));
    }

    /// <summary>
    /// Builds a standalone rhythm game with a Lepie and one mixed pattern, activates its root and
    /// runs a frame so it has started before play.
    /// </summary>
    private static NewRhythmControl MixedRhythmGame()
    {
        GameObject root = Root("Rhythm");
        NewRhythmControl control = SoloScene.RhythmGame(root, SoloScene.Lepie(root), new[] { Screens.MixedPattern(7) });
        root.SetActive(true);
        Host.Frame();
        return control;
    }

    /// <summary>
    /// Starts DanceRoutine for the given dances and steps frames until IsPlaying turns false. Each
    /// step taps notes early or on time when _early has a value, or not at all when it is null.
    /// Sorting the collected judgements makes the result independent of the order they appeared on
    /// screen.
    /// </summary>
    private static List<string> Play(NewRhythmControl _control, bool? _early, params int[] _dances)
    {
        List<string> judgements = new List<string>();
        // Passed to NewJudgements so a judgement text still on screen across frames is collected
        // only once.
        HashSet<Text> shown = new HashSet<Text>();
        _control.StartCoroutine(_control.DanceRoutine(_dances));
        Host.RunUntil(() =>
        {
            if (_early.HasValue)
            {
                Screens.PlayNotes(_control, _early.Value);
            }
            judgements.AddRange(SoloScene.NewJudgements(_control, shown));
            return !_control.IsPlaying;
        });
        judgements.Sort();
        return judgements;
    }

    [Fact]
    public void TouchRhythmGameJudgesEachNoteAndMissesCostLives()
    {
        Screens.NewWorld();
        NewRhythmControl control = MixedRhythmGame();
        // On-time taps give five PERFECTs, and the score equals dance 7's listed score.
        Assert.Equal(Enumerable.Repeat("PERFECT", 5), Play(control, false, 7));
        Assert.True(control.IsClear);
        Assert.Equal(DanceDataContainer.SearchDance(7).score, NewRhythmScore.Instance.Score);

        RhythmGameLife life = control.transform.parent.GetComponentInChildren<RhythmGameLife>();
        List<int> lives = new List<int>();
        life.MinusLifeEvent += lives.Add;
        // With no taps over two dances the game is not cleared, and each life change is recorded
        // through MinusLifeEvent.
        Assert.Equal(Enumerable.Repeat("MISS", 6), Play(control, null, 7, 7));
        Assert.False(control.IsClear);
        Assert.Equal(new[] { 6, 5, 4, 3, 2, 1, 0, 6 }, lives);
    }

    [Fact]
    public void EarlyTapsAreGoodAndSkillsAddPoints()
    {
        Screens.NewWorld();
        PlayerPrefs.SetInt("SkillLevel_0", 50);
        PlayerPrefs.SetInt("SkillLevel_1", 50);
        PlayerPrefs.SetInt("SkillLevel_7", 10);
        PlayerPrefs.SetInt("SkillLevel_2", 100);
        PlayerPrefs.SetInt("SkillLevel_3", 30);
        NewRhythmControl control = MixedRhythmGame();
        // Early taps turn four notes into GOOD; only the long note stays PERFECT.
        Assert.Equal(new[] { "GOOD", "GOOD", "GOOD", "GOOD", "PERFECT" }, Play(control, true, 7));
        Assert.True(control.IsClear);
        // 탭 30% : 세 굿(3)과 긴 노트의 퍼펙트(6) , 드래그 100% : 드래그 노트의 굿(10)
        Assert.Equal(4 * (10 + 5) + 20 + 10 + (3 * 3 + 6) + 10, NewRhythmScore.Instance.Score);

        control = MixedRhythmGame();
        // NewRhythmScore.Instance keeps the previous game's score, so the expected total builds on
        // it. For example, 115 from the early game plus 150 + 24 + 20 gives 309. Then 309 × 1.1 ≈
        // 339.9, which the int cast truncates to 339.
        int before = NewRhythmScore.Instance.Score;
        Play(control, false, 7);
        Assert.Equal((int)((before + 150 + 4 * 6 + 20) * 1.1f), NewRhythmScore.Instance.Score);
    }

    [Fact]
    public void MissGuardAndRevivalActByTheirPercentages()
    {
        Screens.NewWorld();
        GameObject root = Root("Life");
        // Builds a lone RhythmGameLife with six fill images under its own root.
        RhythmGameLife life = Set(Add<RhythmGameLife>(root, "Life"), "fillImages", Images(root, "Fill", 6));
        root.SetActive(true);
        int died = 0;
        life.DieEvent += () => died++;
        // With SkillLevel_4 at 100, six misses leave all six fills active.
        PlayerPrefs.SetInt("SkillLevel_4", 100);
        for (int i = 0; i < 6; i++)
        {
            life.MinusLife();
        }
        Image[] fills = (Image[])Get(life, "fillImages");
        Assert.Equal(6, fills.Count(f => f.gameObject.activeSelf));

        // With SkillLevel_4 at 0 and SkillLevel_5 at 100, six misses end with three fills active.
        // Three more misses raise DieEvent exactly once.
        PlayerPrefs.SetInt("SkillLevel_4", 0);
        PlayerPrefs.SetInt("SkillLevel_5", 100);
        for (int i = 0; i < 6; i++)
        {
            life.MinusLife();
        }
        Assert.Equal(3, fills.Count(f => f.gameObject.activeSelf));
        for (int i = 0; i < 3; i++)
        {
            life.MinusLife();
        }
        Assert.Equal(1, died);
    }
}
