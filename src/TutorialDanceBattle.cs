/*
 * Runs the tutorial dance contest for stage 1. Start loads the first enemy entry, resets the
 * static contest score, wires rhythm score events into it and sets up the score bar. DanceChoice
 * shows the round notice. StartRhythmGame replaces any running coroutine with Rhythmgame, which
 * plays two sets, keeps the better set score and replays each fully completed dance. Rhythmgame
 * then ends through LastDance, SetChoice, SetResult and CheckClear. The cameraAnimator's
 * CameraMode value follows the phase: 3 for choosing, 1 for the rhythm game and 2 for the result.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;
using DanceBattle;

public class TutorialDanceBattle : MonoBehaviour
{
    // 춤 데이터 선언
    static EnemyData stageData;
    static int stage;
    /// <summary>
    /// Static, so every instance shares it and it outlives this component; Start calls Reset before
    /// any set is scored.
    /// </summary>
    public static DanceContestScore danceContestScore = new DanceContestScore();
    public static EnemyData StageData { get => stageData; set => stageData = value; }
    // 득룩 점수
    int nowScore = 0;
    /// <summary>
    /// Write-only. Start assigns stage = 1, so a value set before Start is overwritten.
    /// </summary>
    public static int Stage { set => stage = value; }

    #region UI
    [Header("UI/Control")]
    [SerializeField]
    private DanceChoiceControl danceChoiceControl;
    [SerializeField]
    private NewRhythmControl rhytymGameControl;
    [SerializeField]
    private ContestScoreBar contestScoreBar;
    [Header("Notice")]
    [SerializeField]
    private Text noticeText = null;
    [SerializeField]
    private UI_Notice ui_notice;

    [Header("UIAnimator")]
    [SerializeField]
    private DanceBattleUI danceBattleUI = null;

    [Header("UI/Result")]
    #region Result
    [SerializeField]
    private DanceBattleResult winResult = null;
    [SerializeField]
    private DanceBattleResult loseResult = null;
    #endregion
    // CameraSet
    [Header("World Object")]
    [SerializeField]
    private ContestBackground background;
    [SerializeField]
    private ContestRanker contestRanker;
    [SerializeField]
    Animator cameraAnimator = null;

    [Header("있어도 되는거 없어도 된느거")]
    [SerializeField]
    UI_Fade fade = null;
    #endregion
    /// <summary>
    /// Round 1 skips SetChoice in DanceChoice and sets the idle repeat; Rhythmgame increments this
    /// after both sets.
    /// </summary>
    private int round = 1;

    // Start is called before the first frame update
    void Start()
    {
        HomeBeforeSceneControl.soloGetDance = 0;
        stage = 1;
        // Always uses the first enemy entry, whatever Stage was set to.
        stageData = StageDataContainer.enemyData.Items[0];
        StartCoroutine(DanceChoice());
        //점수초기화
        danceContestScore.Reset();
        // Each normal and skill score the rhythm score singleton reports is forwarded to
        // danceContestScore.
        NewRhythmScore.Instance.AddNormalScoreEvent += danceContestScore.AddNormalScore;
        NewRhythmScore.Instance.AddSkillScoreEvent += danceContestScore.AddSkillScore;
        contestRanker.SetName(stageData);
        contestRanker.LepieDance(0);

        int[] stagescore = StageDataContainer.GetStageScore(stage);
        for(int i=0; i<stagescore.Length; i++)
        {
            Debug.Log(stagescore[i]);
        }
        // GetStageScore must return at least three values, because indices 0 to 2 feed the score
        // bar's three thresholds; a shorter array throws here.
        contestScoreBar.Init(stagescore[0], stagescore[1], stagescore[2]);
    }

    //-----------------------DanceChoice

    public IEnumerator DanceChoice()
    {
        if(round != 1)
        SetChoice();
        danceChoiceControl.ResetChoice();
        if (round == 1) contestRanker.Me.SetRepeat(0);
        noticeText.text = "round " + round;

        if (LanguageContainer.NowLanguage == E_Language.Korea) ui_notice.SetText("춤을 3개 선택하세요!", 0, 60);
        else ui_notice.SetText("Pick Three dances!", 0, 60);
        // The notice slides in from (0,-1500) to (0,200), stays for 1.5 s, then slides back the
        // same way.
        ui_notice.StartCoroutine(ui_notice.Move(new Vector3(0, -1500), Vector2.zero + Vector2.up * 200));
        yield return new WaitForSeconds(1.5f);
        ui_notice.StartCoroutine(ui_notice.Move(Vector2.zero + Vector2.up * 200, new Vector3(0, -1500)));
    }


    //-----------------------Battle

    public void StartRhythmGame()
    {
        // Stops a DanceChoice that is still waiting, so its slide-out is skipped, and stops any
        // earlier Rhythmgame before the new one starts.
        StopAllCoroutines();
        StartCoroutine(Rhythmgame());
    }

    public void SetChoice()
    {
        background.SetBackground(true);
        contestScoreBar.ToChoice();

        danceBattleUI.SetDanceChoiceAnimator(true);
        danceBattleUI.SetRhythmGameAniamtor(false);

        CameraSet(3);
        // The banner is hidden while dances are chosen and shown again in SetRhythmgame.
        MoPubAdManager.Instance.HideBanner();
    }
    public void SetRhythmgame()
    {
        contestScoreBar.ToRhythmGame();
        danceBattleUI.SetDanceChoiceAnimator(false);
        danceBattleUI.SetRhythmGameAniamtor(true);
        CameraSet(1);
        MoPubAdManager.Instance.ShowBanner();
    }
    /// <summary>
    /// Turns off all three UI animators but leaves the camera as it is; CheckClear then switches it
    /// to mode 2.
    /// </summary>
    public void SetResult()
    {
        danceBattleUI.SetDanceChoiceAnimator(false);
        danceBattleUI.SetRhythmGameAniamtor(false);
        danceBattleUI.SetRhythmGameScoreBarAniamtor(false);
        MoPubAdManager.Instance.HideBanner();
    }

    public IEnumerator Rhythmgame()
    {
        //-----리듬게임 시작 전

        // 플레이어가 선택한 춤을 리듬게임 순서에 맞게 세팅
        danceChoiceControl.Lock(danceChoiceControl.ChoiceDanceNums);

        // 화면을 리듬게임화면으로 전환
        SetRhythmgame();
        // Waits 1.5 s for the switch to the rhythm game screen before the player's idle repeat
        // stops.
        yield return new WaitForSeconds(1.5f);
        contestRanker.Me.StopRepeat();

        //------리듬게임 2번

        int turnScore = 0;

        // Plays two sets, and only the higher one counts: scores of 800 and 950 leave turnScore at
        // 950, which is added to nowScore once.
        for (int i = 0; i < 2; ++i)
        {
            // The notice slides in only before the first set. Before the second set it is already
            // showing, because it slid in at the end of set one.
            if (i == 0) ui_notice.StartCoroutine(ui_notice.Move(new Vector3(0, -1500), Vector2.zero));
            ui_notice.SetText("3", 0, 120);
            // fade is optional. The countdown passes it 0.3, 0.5 and then 0.7.
            if (fade != null) fade.SetFade(0.3f);
            yield return new WaitForSeconds(1);

            ui_notice.SetText("2", 0, 120);
            if (fade != null) fade.SetFade(0.5f);
            yield return new WaitForSeconds(1);

            ui_notice.SetText("1", 0, 120);
            if (fade != null) fade.SetFade(0.7f);
            yield return new WaitForSeconds(1);

            ui_notice.StartCoroutine(ui_notice.Move(Vector2.zero, 
                new Vector3(0, -1500)));

            //리듬게임의 점수를 클리어
            NewRhythmScore.Instance.Resetting();

            //리듬게임 끝나기 전까지 기다림
            {
                rhytymGameControl.StartCoroutine(rhytymGameControl.DanceRoutine(danceChoiceControl.ChoiceDanceNums));
                // DanceRoutine runs on the rhythm control itself, and this coroutine waits until
                // that control reports it is no longer playing.
                yield return new WaitWhile(() => rhytymGameControl.IsPlaying);
            }
            // 매 판마다 최종점수 비교, 가장 높은 점수 turnScore에 대입
            if (turnScore < NewRhythmScore.Instance.Score) turnScore = NewRhythmScore.Instance.Score;

            //점수가 결정된 이후 UI 로직 시작
            ui_notice.StartCoroutine(ui_notice.Move(
                new Vector3(0, -1500), Vector2.zero));
            // The stage-finish text appears only after the second set of round 2; every other set
            // shows the set-finish text with its 1-based number.
            if (round == 2 && i == 1) {
                if (LanguageContainer.NowLanguage == E_Language.Korea) ui_notice.SetText("스테이지 " + stage + " 종료!", 0, 60);
                else ui_notice.SetText("STAGE " + stage + " Finish!", 0, 60);
            }
            else {
                if (LanguageContainer.NowLanguage == E_Language.Korea) ui_notice.SetText((i+1) + "세트 종료!", 0, 60);
                else ui_notice.SetText((i+1) + " Set Finish!", 0, 60);
            }
            yield return new WaitForSeconds(1f);

            if (i == 0) contestScoreBar.SetFirstSetScoreFill();
            // Called once per set, so twice per Rhythmgame.
            danceContestScore.AddSet();
        }
        ui_notice.StartCoroutine(ui_notice.Move(
                Vector2.zero, new Vector3(0, -1500)));
        contestScoreBar.DisableFirstSetScorllFill();
        nowScore += turnScore;
        Debug.Log(nowScore);

        float[] progress = rhytymGameControl.GetPatternPogress();
        for(int i = 0; i < progress.Length; i++)
        {
            // Only a progress of exactly 1 replays that dance. The wait below runs for every entry
            // and returns at once when no animation is playing.
            if (progress[i] == 1)
            {
                contestRanker.Me.Dance(danceChoiceControl.ChoiceDanceNums[i], 1);
            }
            yield return new WaitWhile(() => contestRanker.Me.IsAnimating);
        }
        yield return new WaitForSeconds(2);

        // Order matters here. SetResult runs after SetChoice, so every UI animator ends up off,
        // and CheckClear's CameraSet(2) replaces the mode 3 that SetChoice set.
        round++;
        noticeText.text = string.Empty;
        LastDance();
        SetChoice();
        SetResult();
        CheckClear(nowScore);
    }

    public void CheckClear(int _score)
    {
        EnemyData stagedata = StageDataContainer.GetStageData(stage);
        // resultNum is fixed at 1, so the Gold and Try quest counts both go up and the win branch
        // always runs with nowScore.
        int resultNum = 1;

        if (resultNum == 1) QuestDataContainer.AddQuestCount(E_QuestType.Contest_Gold);

        QuestDataContainer.AddQuestCount(E_QuestType.Contest_Try);


        // Results below 4 count as a win; 4 or more show the lose screen.
        if (resultNum < 4)
        {
            contestRanker.MeWin(resultNum);
            winResult.gameObject.SetActive(true);
            winResult.Init(nowScore, stage, resultNum, true);
            SoundControl.PlaySound(E_SoundType.Win);
        }
        else
        {
            contestRanker.MeLose();
            loseResult.gameObject.SetActive(true);
            loseResult.Init(nowScore, stage, resultNum, false);
            SoundControl.PlaySound(E_SoundType.Lose);
        }
        CameraSet(2);

    }


    //------카메라
    public void CameraSet(int _type)
    {
        cameraAnimator.SetInteger("CameraMode", _type);
    }


    /// <summary>
    /// Repeats the dance at the first index whose next pattern's progress is not exactly 1, or the
    /// last dance if every later entry is 1. For example, [1,1,0.5] picks index 1, and [0.3,1,1]
    /// picks index 2. An empty array repeats nothing.
    /// </summary>
    public void RepeatLastDance()
    {
        float[] patternProgress = rhytymGameControl.GetPatternPogress();
        for (int i = 0; i < patternProgress.Length; i++)
        {
            if (i + 1 == patternProgress.Length)
            {
                contestRanker.Me.SetRepeat(danceChoiceControl.ChoiceDanceNums[i]);
                break;
            }
            else if (patternProgress[i + 1] != 1)
            {
                contestRanker.Me.SetRepeat(danceChoiceControl.ChoiceDanceNums[i]);
                break;
            }
        }
    }
    /// <summary>
    /// Uses the same index choice as RepeatLastDance but plays that dance once instead of looping
    /// it.
    /// </summary>
    public void LastDance()
    {
        float[] patternProgress = rhytymGameControl.GetPatternPogress();
        for (int i = 0; i < patternProgress.Length; i++)
        {
            if (i + 1 == patternProgress.Length)
            {
                contestRanker.Me.Dance(danceChoiceControl.ChoiceDanceNums[i], 1);
                break;
            }
            else if (patternProgress[i + 1] != 1)
            {
                contestRanker.Me.Dance(danceChoiceControl.ChoiceDanceNums[i], 1);
                break;
            }
        }
    }
    public void StopRepeatLastDance()
    {
        contestRanker.Me.StopRepeat();
    }
}
