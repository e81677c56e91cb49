/*
 * Drives the contest score bar: a fill whose width tracks the running total against the gold goal,
 * three medal markers placed along it, and a translucent second fill that previews scores. Scores
 * arrive through events hooked in Start, from the rhythm-score singleton and the dance-choice
 * control. Each score is stored per round in a two-slot array and summed into nowScore, and then
 * the fill is redrawn. The state field picks the scale: in choice mode widths are fractions of the
 * bar width cached in Awake, and in rhythm mode they are fractions of a fixed 812 units. ToChoice
 * and ToRhythmGame switch the state, the animator trigger, the preview colour and the medal
 * layout.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DanceBattle;

public class ContestScoreBar : MonoBehaviour {
    /// <summary>
    /// Full bar length used in rhythm-game mode, in place of the width cached in Awake.
    /// </summary>
    static readonly float gameFillRect = 812.0f;
    [SerializeField] RectTransform fillRect;
    [SerializeField] Image bronzeMedal;
    [SerializeField] Image silverMedal;
    [SerializeField] Image goldMedal;
    /// <summary>
    /// Translucent preview bar: shows a pending choice total, or holds the first set's fill while
    /// the second set is played.
    /// </summary>
    [SerializeField] Image fakeFillRect;
    [SerializeField] Animator animator;
    /// <summary>
    /// Init fills these labels in gold, silver, bronze order, so at least three entries are needed.
    /// </summary>
    [SerializeField] Text[] goalScore;

    [SerializeField] DanceChoiceControl danceChoiceControl;

    int state = 0;//0 = Choice,1=RhythmGame

    /// <summary>
    /// Score of each of the two rounds, indexed by nowRound; SetScore and the set handlers sum both
    /// slots into nowScore.
    /// </summary>
    int[] score = new int[2];

    int bronzeScore;
    int silverScore;
    int goldScore;

    /// <summary>
    /// Bronze, silver and gold flags, so each medal pops only the first time its goal is passed.
    /// </summary>
    bool[] medalClear = new bool[3];

    int nowRound;
    int nowScore;
    /// <summary>
    /// Score of the first set, held aside while the second set of the same round is played.
    /// </summary>
    int firstScore;
    int choiceScore;

    /// <summary>
    /// Choice-mode full width, taken before any resizing so later fills keep a fixed scale.
    /// </summary>
    float fillRectOriginWidth;

    float FillRectLeft { get { return fillRect.localPosition.x; } }
    float FillRectRight { get { return fillRect.localPosition.x + fillRectOriginWidth; } }
    float FillRectRightToRhythmGame { get { return fillRect.localPosition.x + gameFillRect; } }

    /// <summary>
    /// Fraction of the gold goal reached; it is not clamped, so it exceeds 1 once the total passes
    /// gold.
    /// </summary>
    public float Progress { get { return (float)nowScore / (float)goldScore; } }
    void Awake() {
        fillRectOriginWidth = fillRect.rect.width;
    }
    public void Start() {
        // Both handlers are removed in Destroy, and the pair must stay matched so no stale handler
        // is left on the singleton.
        NewRhythmScore.Instance.AddScoreEvent += SetScore;
        danceChoiceControl.ChangeChoiceDanceNumEvent += SetChoieFill;
    }
    public void Destroy() {
        NewRhythmScore.Instance.AddScoreEvent -= SetScore;
        danceChoiceControl.ChangeChoiceDanceNumEvent -= SetChoieFill;
    }
    /// <summary>
    /// Only the width changes; the height is kept from the current rect.
    /// </summary>
    public void SetFillWidth(float _width) {
        fillRect.sizeDelta = new Vector2(_width, fillRect.rect.height);
    }

    /// <summary>
    /// Must run before any fill or medal code, because every width divides by goldScore.
    /// </summary>
    public void Init(int _goldScore, int _silverScore, int _bronzeScore) {

        goldScore = _goldScore;
        silverScore = _silverScore;
        bronzeScore = _bronzeScore;

        goalScore[0].text = _goldScore.ToString();
        goalScore[1].text = _silverScore.ToString();
        goalScore[2].text = _bronzeScore.ToString();

        nowScore = 0;

        SetMedalPosition();
        SetFill();
    }
    /// <summary>
    /// Gold sits at the bar's right end, and silver and bronze sit at their goal as a fraction of
    /// gold. For example, left 0, width 400, silver 300 and gold 600 give 0.5, so 200; all three
    /// markers are then shifted right by half the cached width.
    /// </summary>
    public void SetMedalPosition() {
        goldMedal.transform.localPosition = new Vector2(FillRectRight + (fillRectOriginWidth / 2.0f), goldMedal.transform.localPosition.y);

        float silver = (float)silverScore / (float)goldScore;
        float bronze = (float)bronzeScore / (float)goldScore;

        silverMedal.transform.localPosition = new Vector2(Mathf.Lerp(FillRectLeft, FillRectRight, silver), silverMedal.transform.localPosition.y) + Vector2.right * fillRectOriginWidth / 2.0f;

        bronzeMedal.transform.localPosition = new Vector2(Mathf.Lerp(FillRectLeft, FillRectRight, bronze), bronzeMedal.transform.localPosition.y) + Vector2.right * fillRectOriginWidth / 2.0f;
    }
    /// <summary>
    /// Same layout on the 812-unit rhythm scale, shifted by the full 812 instead of half a width.
    /// </summary>
    public void SetMedalPositionToRhythmGame() {
        float FixScale = gameFillRect;
        goldMedal.transform.localPosition = new Vector2(FillRectRightToRhythmGame + FixScale, goldMedal.transform.localPosition.y);

        float silver = (float)silverScore / (float)goldScore;
        float bronze = (float)bronzeScore / (float)goldScore;

        silverMedal.transform.localPosition = new Vector2(Mathf.Lerp(FillRectLeft, FillRectRightToRhythmGame, silver), silverMedal.transform.localPosition.y) + Vector2.right * FixScale;

        bronzeMedal.transform.localPosition = new Vector2(Mathf.Lerp(FillRectLeft, FillRectRightToRhythmGame, bronze), bronzeMedal.transform.localPosition.y) + Vector2.right * FixScale;
    }
    public void SetFill() {
        // Clamped proportion: width 400, score 300 and gold 600 give 200, while a score of 900
        // would give 600 and is capped at 400.
        float width = fillRectOriginWidth * nowScore / (float)goldScore > fillRectOriginWidth ? fillRectOriginWidth : fillRectOriginWidth * nowScore / (float)goldScore;
        StartCoroutine(SetFillRoutine(width));
    }

    public void SetFakeFill()
    {
        float width = fillRectOriginWidth * nowScore / (float)goldScore > fillRectOriginWidth ? fillRectOriginWidth : fillRectOriginWidth * nowScore / (float)goldScore;

    }
    /// <summary>
    /// Moves the preview width 60% of the remaining gap each frame for about one second of frame
    /// time. This eases toward the goal but never lands exactly on it.
    /// </summary>
    public IEnumerator SetFakeFillRoutine(float _goalWidth) {
        float t = 0;
        Vector2 goalVector = new Vector2(_goalWidth, fillRect.rect.height);

        while (t < 1.0f) {
            fakeFillRect.rectTransform.sizeDelta = new Vector2(Mathf.Lerp(fakeFillRect.rectTransform.rect.width, goalVector.x, 0.6f), fakeFillRect.rectTransform.rect.height);

            t += Time.deltaTime;

            yield return null;
        }
    }
    /// <summary>
    /// Called after the first set. The preview freezes the current fill, and the round's score is
    /// saved to firstScore and zeroed, so the bar shows only the other round while the second set
    /// adds up live.
    /// </summary>
    public void SetFirstSetScoreFill() {
        fakeFillRect.gameObject.SetActive(true);
        fakeFillRect.rectTransform.sizeDelta = fillRect.sizeDelta;

        firstScore = score[nowRound];
        score[nowRound] = 0;
        nowScore = score[0] + score[1];

        if (state == 0) SetFill();
        if (state == 1) SetFillResizing();
    }
    /// <summary>
    /// Entries of -1 are empty slots and are skipped; the rest add each dance's listed score. The
    /// preview then shows the current total plus that sum, capped at full width.
    /// </summary>
    public void SetChoieFill(int[] _choice) {
        int choiceTotalScore = 0;

        for (int i = 0; i < _choice.Length; ++i) {

            if (_choice[i] == -1) continue;

            choiceTotalScore += DanceDataContainer.SearchDance(_choice[i]).score;
        }

        fakeFillRect.gameObject.SetActive(true);
        fakeFillRect.rectTransform.sizeDelta = fillRect.sizeDelta;

        float width = fillRectOriginWidth * (nowScore + choiceTotalScore) / (float)goldScore > fillRectOriginWidth ? fillRectOriginWidth : fillRectOriginWidth * (nowScore + choiceTotalScore) / (float)goldScore;

        StartCoroutine(SetFakeFillRoutine(width));
    }

    /// <summary>
    /// Ends the two-set phase: the round keeps the higher of the two sets, matching the turn score
    /// the contest control keeps.
    /// </summary>
    public void DisableFirstSetScorllFill() {
        fakeFillRect.gameObject.SetActive(false);

        if (firstScore >= score[nowRound]) score[nowRound] = firstScore;

        nowScore = score[0] + score[1];

        if (state == 0) SetFill();
        if (state == 1) SetFillResizing();

        fakeFillRect.gameObject.SetActive(false);
    }


    public void SetNowScore(int _score) {
        nowScore = _score;

        if (state == 0) SetFill();
        if (state == 1) SetFillResizing();
    }
    public void SetScore(int _score) {

        // Once the second set overtakes the saved first set, the frozen preview is no longer the
        // higher mark and is hidden.
        if (firstScore < _score && fakeFillRect.gameObject.activeSelf) {
            fakeFillRect.gameObject.SetActive(false);
        }

        // Overwrites rather than adds, since the event carries the running score of the current
        // set.
        score[nowRound] = _score;
        nowScore = score[0] + score[1];

        CheckMedal();

        if (state == 0) SetFill();
        if (state == 1) SetFillResizing();
    }

    /// <summary>
    /// A goal counts as passed only when strictly exceeded, so a total equal to the silver goal
    /// does not pop silver.
    /// </summary>
    public void CheckMedal() {
        if (!medalClear[0] && bronzeScore < nowScore) {
            bronzeMedal.GetComponent<UI_BBoing>().Bboing();
            medalClear[0] = true;
        }
        if (!medalClear[1] && silverScore < nowScore) {
            silverMedal.GetComponent<UI_BBoing>().Bboing();
            medalClear[1] = true;
        }
        if (!medalClear[2] && goldScore < nowScore) {
            goldMedal.GetComponent<UI_BBoing>().Bboing();
            medalClear[2] = true;
        }
    }

    public void AddRound() {
        fakeFillRect.gameObject.SetActive(false);
        // The round index selects the score slot, and with two slots it must stay at 0 or 1.
        nowRound++;
    }

    public void Resetting() {
        nowRound = 0;
        score[0] = 0;
        score[1] = 0;
        nowScore = 0;

        if (state == 0) SetFill();
        if (state == 1) SetFillResizing();
    }


    /// <summary>
    /// Same 60% per-frame easing as the preview: going from 0 toward 200 gives 120, 168, 187.2.
    /// Each call starts a new coroutine, so several can run at once, each pulling toward its own
    /// goal.
    /// </summary>
    public IEnumerator SetFillRoutine(float _goalWidth) {
        float t = 0;
        Vector2 goalVector = new Vector2(_goalWidth, fillRect.rect.height);

        while (t < 1.0f) {
            SetFillWidth(Mathf.Lerp(fillRect.rect.width, goalVector.x, 0.6f));

            t += Time.deltaTime;

            yield return null;
        }
    }


    public void SetFillResizing() {
        RectTransform rt = fillRect.parent.GetComponent<RectTransform>();

        // Same clamped proportion on the 812-unit scale.
        float width = gameFillRect * nowScore / (float)goldScore > gameFillRect ? gameFillRect : gameFillRect * nowScore / (float)goldScore;

        StartCoroutine(SetFillRoutine(width));
    }

    public void ToChoice() {
        state = 0;
        animator.SetTrigger("ToChoice");

        fakeFillRect.color = new Color(0, 69.0f / 255.0f, 1.0f, 119.0f / 255.0f);

        // Invoke looks methods up by name, so renaming SetMedalPosition or SetFill breaks these
        // delayed calls without a compile error. The fill redraws after 0.3 s and the medals move
        // after 0.52 s.
        Invoke("SetMedalPosition", 0.52f);
        Invoke("SetFill", 0.3f);
    }
    public void ToRhythmGame() {
        fakeFillRect.color = new Color(41.0f / 255.0f, 186.0f / 255.0f, 1, 119.0f / 255.0f);
        fakeFillRect.gameObject.SetActive(false);

        state = 1;
        animator.SetTrigger("ToRhythmgame");

        // Here the medals move at once, while the fill is rescaled after 0.3 s.
        SetMedalPositionToRhythmGame();
        Invoke("SetFillResizing", 0.3f);
    }
}
