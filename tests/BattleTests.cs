/*
 * Exercises the one-on-one dance battle, the fish-bar rhythm game and the tutorials from start to
 * finish. Each test resets the world with Screens.NewWorld, builds one screen, reads the screen's
 * fields by name through Get, and moves simulated time on with Host.Frame, Run and RunUntil. It
 * then asserts on shown texts, active objects and saved data. Shown and IsOn are the two readers
 * used for labels and for on/off objects. Most tests end by requiring Host.Errors to be empty, so
 * any exception recorded from a called lifecycle message fails them.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static SceneBuilder;

// 1:1 배틀 , 물고기 바 리듬게임 , 튜토리얼
public class BattleTests
{
    /// <summary>
    /// Casts the named field to Text, so a field holding anything else throws InvalidCastException
    /// instead of returning a value.
    /// </summary>
    private static string Shown(object _target, string _field)
    {
        return ((Text)Get(_target, _field)).text;
    }

    /// <summary>
    /// Accepts a field holding either a GameObject or a Component and reports that object's own
    /// activeSelf, not activeInHierarchy, so a child switched on under a hidden parent still counts
    /// as on.
    /// </summary>
    private static bool IsOn(object _target, string _field)
    {
        object value = Get(_target, _field);
        return (value is GameObject ? (GameObject)value : ((Component)value).gameObject).activeSelf;
    }

    [Fact]
    public void BattleRoundsStartWhenBothAreReadyOrTheTimerEndsAndTheHigherScoreWins()
    {
        Screens.NewWorld();
        DanceBattle.DanceBattleControl battle = Screens.Battle();
        NewRhythmControl rhythm = (NewRhythmControl)Get(battle, "rhytymGameControl");
        // Slot 1 is the side whose score the test expects to rise with the taps made by
        // Screens.TapUntilDone.
        BattleLepieState me = ((BattleLepieState[])Get(battle, "battleLepieStates"))[1];
        Host.Frame();
        Assert.Equal("round 1", Shown(battle, "noticeText"));

        // 둘 다 준비하면 타이머를 기다리지 않는다
        battle.DanceReady(false, new[] { 202, 203, 201 });
        // Three seconds pass between the two ready calls, so the round can only start because of
        // the second call, long before the 30-second countdown ends.
        Host.Run(3);
        battle.DanceReady(true, new[] { 201, 202, 203 });
        // The 2-second limit is what shows the round began on readiness and not on the timer.
        Assert.True(Host.RunUntil(() => rhythm.IsPlaying, 2));
        Screens.TapUntilDone(rhythm);
        Host.Frame();
        // One fully tapped round is worth 1000 points; three such rounds give the 3000 checked at
        // the end.
        Assert.Equal(1000, me.Score);
        Assert.Equal("1000", Shown(me, "scoreText"));

        // 아무도 준비하지 않으면 30 초를 센 뒤 고른 춤으로
        for (int i = 2; i <= 3; i++)
        {
            // Rounds 2 and 3 must each be announced within 3 seconds of the previous round ending.
            Assert.True(Host.RunUntil(() => Shown(battle, "noticeText") == "round " + i, 3));
            // After 29 of the 30 counted seconds, nobody has readied, so the rhythm game is still
            // idle and the timer reads 1.
            Host.Run(29);
            Assert.False(rhythm.IsPlaying);
            Assert.Equal("1", Shown(Get(battle, "timer"), "timeText"));
            Screens.TapUntilDone(rhythm);
        }
        // With 3 × 1000 = 3000 points the player side wins: the win screen shows and the lose
        // screen stays hidden.
        Assert.True(Host.RunUntil(() => IsOn(battle, "winResult"), 5));
        Assert.Equal(3000, me.Score);
        Assert.False(IsOn(battle, "loseResult"));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void BattleWithNoDanceConfirmedAndNoNoteHitIsLost()
    {
        Screens.NewWorld();
        // Only two dances are saved in the deck, and no one readies during this test.
        Screens.SaveDeck(201, 202);
        DanceBattle.DanceBattleControl battle = Screens.Battle();
        NewRhythmControl rhythm = (NewRhythmControl)Get(battle, "rhytymGameControl");

        // 아무도 고르지 않고 시간이 다 되면 덱의 춤을 춘다
        Assert.True(Host.RunUntil(() => rhythm.IsPlaying, 35));
        // No note is ever tapped, so the rounds run out unplayed; the 300-second limit leaves room
        // for all of them before the lose screen.
        Assert.True(Host.RunUntil(() => IsOn(battle, "loseResult"), 300));
        Assert.False(IsOn(battle, "winResult"));
    }

    [Fact]
    public void FishBarGameJudgesEachNoteAndClearsAllPatterns()
    {
        Screens.NewWorld();
        // The false argument gives the plain-note layout; the long-note test passes true.
        RhytymGameControl game = Screens.FishBarGame(false);
        RhythmGameScore score = (RhythmGameScore)Get(game, "rhythmGameScore");

        // 첫 패턴 : 첫 노트는 퍼펙트 창 , 둘째 노트는 넓은 굿 창에서 누른다
        Screens.FishBarPress(game, 0, 0.245f);
        // Each hit adds 100 whether it lands in the perfect or the good window: 100 after the
        // first note, 200 after the second.
        Assert.Equal("100", Shown(score, "scoreText"));
        Screens.FishBarPress(game, 0, 0.685f);
        Assert.Equal("200", Shown(score, "scoreText"));

        // 둘째 패턴 : 지나친 두 노트는 미스 , 점수를 빼고 풀의 글자가 보인다
        Screens.FishBarPress(game, 1, 0.82f, false);
        // Two skipped notes cost 100 each: 200 − 2 × 100 = 0.
        Assert.Equal("0", Shown(score, "scoreText"));
        Assert.Contains(game.GetComponentsInChildren<RhythmGameText>(), t => Shown(t, "text") == "-100");

        Screens.FishBarPress(game, 2, 0.245f);
        Screens.FishBarPress(game, 2, 0.745f);
        // The last pattern has up to 10 seconds to finish before the game must report clear.
        Assert.True(Host.RunUntil(() => game.IsClear, 10));
        Assert.False(game.IsPlaying);
        // Final score 200 = 4 hits × 100 − 2 misses × 100.
        Assert.Equal("200", Shown(score, "scoreText"));
        // Only the order perfect, good, miss fits these counts: the hits at 0.245 (twice) and
        // 0.745 are perfect, 0.685 is good, and the two skipped notes are misses.
        Assert.Equal(new[] { 3, 1, 2 }, score.Judgement);
        // Passing true also searches inactive children, so cleared patterns must be gone entirely,
        // not just hidden.
        Assert.Empty(game.GetComponentsInChildren<RhytymGamePattern>(true));
        Assert.False(IsOn(game, "fishBar"));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void FishBarLongNoteIsJudgedAsOnePair()
    {
        Screens.NewWorld();
        RhytymGameControl game = Screens.FishBarGame(true);
        RhythmGameScore score = (RhythmGameScore)Get(game, "rhythmGameScore");
        // Each long note is one component holding a press note and a release note; IsGood has one
        // entry per note.
        RhythmGameLongNote[] longNotes = game.GetComponentsInChildren<RhythmGameLongNote>();

        // 누르는 노트를 맞히면 떼는 노트까지 한 번에 , 점수도 한 번
        Screens.FishBarPress(game, 0, 0.245f);
        Assert.Equal(new[] { true, true }, longNotes[0].IsGood);
        Assert.Equal("100", Shown(score, "scoreText"));

        // 둘 다 지나치면 미스 표시 , 점수는 한 번만 뺀다
        Screens.FishBarPress(game, 1, 1, false);
        Assert.True(IsOn(longNotes[1], "missImage"));
        // 100 − 100 = 0, even though two notes were missed.
        Assert.Equal("0", Shown(score, "scoreText"));
        // One perfect and one miss: each long-note pair counts once in the judgement totals, and
        // there is no good.
        Assert.Equal(new[] { 1, 0, 1 }, score.Judgement);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void TutorialSoloWaitsForEachNoteAndItsCardGivesDanceTwo()
    {
        Screens.NewWorld();
        TutorialSolo solo = Screens.TutorialSolo();
        GameObject[] bubbles = (GameObject[])Get(solo, "bubble");
        // Up to 10 seconds are allowed for the first speech bubble to appear.
        Host.RunUntil(() => bubbles[0].activeSelf, 10);

        // 시간이 멈추고 , 노트를 칠 때까지 기다린다
        Host.Run(5);
        Assert.Equal(0, Time.timeScale);
        Tap((NewNote)Get(solo, "normalNote"));
        Host.Frame();
        // One frame after the tap, time runs again and the first bubble is hidden.
        Assert.Equal(1, Time.timeScale);
        Assert.False(bubbles[0].activeSelf);
        foreach (NewNote note in (NewNote[])Get(solo, "doubleNote"))
        {
            // Each double note is tapped only once time has frozen again for it.
            Host.RunUntil(() => Time.timeScale == 0, 5);
            Tap(note);
            Host.Frame();
        }
        Host.RunUntil(() => bubbles[2].activeSelf, 5);
        NewDragNote drag = (NewDragNote)Get(solo, "dragNote");
        // The drag note is driven by hand: begin the drag with no event data, set the slider to
        // its end, then call Slide.
        drag.OnBeginDrag(null);
        ((Slider)Get(drag, "slider")).value = 1;
        drag.Slide();
        Host.RunUntil(() => bubbles[3].activeSelf, 5);
        Press(((Component)Get(solo, "longNote")).gameObject);

        TutorialSoloResult result = (TutorialSoloResult)Get(solo, "soloResult_Clear");
        Assert.True(Host.RunUntil(() => result.gameObject.activeInHierarchy, 5));
        // The second card (index 1) is the one expected to hold dance 2, which is then recorded as
        // owned.
        Card card = ((Card[])Get(result, "cards"))[1];
        Tap(card);
        Assert.Equal(2, card.CardNum);
        Assert.True(DanceBoughtData.GetHadDance(2));

        // 광고를 보고 다시 섞으면 다른 카드도 뒤집힌다
        result.ShowRV();
        Card other = ((Card[])Get(result, "cards"))[0];
        Tap(other);
        // backFace being hidden means this card was turned face up after the reshuffle.
        Assert.False(IsOn(other, "backFace"));
        Host.RunUntil(() => IsOn(result, "endButton"), 3);
        Tap(((GameObject)Get(result, "endButton")).GetComponent<Button>());
        // The scene change from the end button is only visible after a frame.
        Host.Frame();
        Assert.Equal("TutorialMain_2", SceneManager.GetActiveScene().name);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void TutorialBattlePlaysStageOneAndIsAlwaysWon()
    {
        Screens.NewWorld();
        for (int i = 0; i < 6; i++)
        {
            // Fills deck slots DanceDeck_0 to DanceDeck_5 with dances 1 to 6.
            PlayerPrefs.SetInt("DanceDeck_" + i, i + 1);
        }
        TutorialDanceBattle tutorial = Screens.TutorialBattle();
        Host.Frame();
        Component choice = (Component)Get(tutorial, "danceChoiceControl");
        DanceBattle.UI_DanceChoice[] dances = choice.GetComponentsInChildren<DanceBattle.UI_DanceChoice>();
        // All six saved dances appear as choices.
        Assert.Equal(6, dances.Length);
        for (int i = 0; i < 3; i++)
        {
            dances[i].Choice();
        }
        // The first three choices (dances 1, 2 and 3) are confirmed with the dance button.
        Tap((Button)Get(choice, "danceButton"));

        NewRhythmControl rhythm = (NewRhythmControl)Get(tutorial, "rhytymGameControl");
        // TapSmallestRings is called on every check, so the loop plays the whole tutorial battle;
        // it stops once the call returns a negative value or the win screen shows.
        Assert.True(Host.RunUntil(() => SoloScene.TapSmallestRings(rhythm) < 0 || IsOn(tutorial, "winResult"), 60));
        Host.Frame();
        // The shown score is the sum of the catalogue scores of dances 1, 2 and 3, the three
        // chosen.
        int score = DanceDataContainer.SearchDance(1).score + DanceDataContainer.SearchDance(2).score + DanceDataContainer.SearchDance(3).score;
        Assert.Equal(score.ToString(), Shown(Get(tutorial, "winResult"), "myScoreText"));
        Assert.False(IsOn(tutorial, "loseResult"));
        // Winning the tutorial battle adds one to the gold-contest quest count.
        Assert.Equal(1, QuestDataContainer.QuestCount[(int)E_QuestType.Contest_Gold]);

        // 튜토리얼은 스테이지 고르기를 거치지 않아 ContestBackground 가 비어 있는 DanceContestControl.StageData 를 읽는다 (Unity 도 남기는 오류)
        Assert.All(Host.Errors, e => Assert.Contains("ContestBackground.Start", e.StackTrace));
    }

    [Fact]
    public void TutorialObjectsFollowTheSavedStateAndThePickedDanceTurnsToPractice()
    {
        Screens.NewWorld();
        // Owning dance 2 before the screen is built lets the dance button pick it.
        DanceBoughtData.SetHadDance(2, true);
        Home.DanceChoiceButton danceButton;
        Tutorial4 tutorial = Screens.Tutorial4(out danceButton);
        Host.Frame();
        // Picking the dance switches the tutorial from its pick object to its practice object and
        // makes 2 the home dance.
        Tap(danceButton);
        Assert.False(IsOn(tutorial, "pick"));
        Assert.True(IsOn(tutorial, "prac"));
        Assert.Equal(2, LepieDanceTest.GetHomeDanceValue);

        // 1 성 춤 여섯 , 2 성 춤 하나가 있고 튜토리얼을 아직 안 봤을 때만 보인다
        Assert.False(Screens.TutorialObjShown());
        for (int i = 1; i <= 6; i++)
        {
            DanceBoughtData.SetHadDance(i, true);
        }
        // Owning dance 2 alone, or dances 1 to 6, still leaves the tutorial object hidden.
        Assert.False(Screens.TutorialObjShown());
        DanceBoughtData.SetHadDance(101, true);
        // Adding dance 101 completes the condition, so the object shows.
        Assert.True(Screens.TutorialObjShown());
        CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetBool("HadTutorial_1", true);
        // Once HadTutorial_1 is saved as true, the object hides again even though the dances are
        // still owned.
        Assert.False(Screens.TutorialObjShown());
        Assert.Empty(Host.Errors);
    }
}
