/*
 * Keeps the touch rhythm game's running score as a singleton. Notes call Perfect, Good or Miss
 * with their share of the dance score. AddScore splits each gain into a base part and a skill part
 * taken from SkillData's bonuses, updates the text and raises the three events. Miss costs a life
 * instead of points. The pattern sets IsDragNote just before a perfect, so GetNoteBonus can pick
 * the drag or tap bonus.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

// 터치 리듬게임의 점수 : 노트 판정마다 점수(스킬 보너스 포함)와 판정 글자 , 미스는 라이프 하나
public class NewRhythmScore : MonoBehaviour
{
    private static NewRhythmScore instance;
    public static NewRhythmScore Instance
    {
        get { return instance; }
    }

    [SerializeField] private Text scoreText;
    [SerializeField] private ObjectPool judgementTextPool;
    [SerializeField] private RhythmGameLife rhythmGameLife;

    private int score;
    private int perfectCount;
    private int goodCount;
    private int missCount;
    private bool isDragNote;

    public int Score
    {
        get { return score; }
    }

    // 패턴이 알려주는 , 다음에 점수를 받을 노트가 드래그 노트인지
    public bool IsDragNote
    {
        set { isDragNote = value; }
    }

    // 총 점수 , 기본 점수 , 스킬 점수
    public event Action<int> AddScoreEvent;
    public event Action<int> AddNormalScoreEvent;
    public event Action<int> AddSkillScoreEvent;

    private void Awake()
    {
        // The last object to wake becomes the instance. OnDestroy clears it only if no newer
        // instance has replaced it.
        instance = this;
    }

    private void OnDestroy()
    {
        if (instance == this)
        {
            instance = null;
        }
    }

    public void Perfect(int _score, Vector3 _position)
    {
        perfectCount++;
        // For example, a score of 100 with a perfect bonus of 0.1 and a tap bonus of 0.2 gives 100
        // base plus 10 + 20 = 30 skill, so 130 in all. The casts truncate the fractions.
        AddScore(_score, (int)(_score * SkillData.Instance.GetPerfectBonus()) + GetNoteBonus(_score));

        ShowJudgement(E_RhythmGameJudgement.Perfect, _position);
    }

    // 굿은 절반
    public void Good(int _score, Vector3 _position)
    {
        goodCount++;
        // This is integer halving, so 101 gives 50, and that halved value is also the base for
        // both bonuses.
        int normalScore = _score / 2;
        AddScore(normalScore, (int)(normalScore * SkillData.Instance.GetGoodBonus()) + GetNoteBonus(normalScore));

        ShowJudgement(E_RhythmGameJudgement.Good, _position);
    }

    public void Miss(int _score, Vector3 _position)
    {
        // A miss only counts, shows its text and takes a life; no points are added.
        missCount++;

        ShowJudgement(E_RhythmGameJudgement.Miss, _position);

        if (rhythmGameLife != null)
        {
            rhythmGameLife.MinusLife();
        }
    }

    // 굿 , 미스 없이 모두 퍼펙트면 보너스
    public void CheckAllPerfect()
    {
        // At least one perfect is required, so a run with no judgements gets no bonus. The bonus
        // is a fraction of the score so far and goes only to the skill part.
        if (perfectCount > 0 && goodCount == 0 && missCount == 0)
        {
            AddScore(0, (int)(score * SkillData.Instance.GetAllPerfectBonus()));
        }
    }

    public void Resetting()
    {
        score = 0;
        perfectCount = 0;
        goodCount = 0;
        missCount = 0;
        scoreText.text = score.ToString();
    }

    // 드래그 노트는 드래그 보너스 , 나머지 노트는 탭 보너스
    private int GetNoteBonus(int _score)
    {
        float bonus = isDragNote ? SkillData.Instance.GetDragBonus() : SkillData.Instance.GetTabBonus();
        // The flag is cleared after each use so it affects one scoring call only. Any call that
        // follows uses the tap bonus.
        isDragNote = false;
        return (int)(_score * bonus);
    }

    private void AddScore(int _normalScore, int _skillScore)
    {
        score += _normalScore + _skillScore;
        scoreText.text = score.ToString();

        // The events fire in this order: base gain, skill gain, then the new running total rather
        // than the increment.
        if (AddNormalScoreEvent != null) AddNormalScoreEvent(_normalScore);
        if (AddSkillScoreEvent != null) AddSkillScoreEvent(_skillScore);
        if (AddScoreEvent != null) AddScoreEvent(score);
    }

    // 판정 글자 (풀에 남은 글자가 없으면 생략)
    private void ShowJudgement(E_RhythmGameJudgement _judgement, Vector3 _position)
    {
        RhythmGameText judgementText = judgementTextPool.GetPooling<RhythmGameText>();
        if (judgementText == null)
        {
            return;
        }

        switch (_judgement)
        {
            case E_RhythmGameJudgement.Perfect:
                judgementText.Perfect(_position);
                break;
            case E_RhythmGameJudgement.Good:
                judgementText.Good(_position);
                break;
            case E_RhythmGameJudgement.Miss:
                judgementText.Miss(_position);
                break;
        }
    }
}
