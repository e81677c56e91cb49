/*
 * Keeps a running score and per-judgement counts, and shows floating +n and -n popups from a pool
 * stacked below the score label. AddScore and MinusScore update both values and then call
 * AddScoreTextAppear. That method reuses the first list slot whose text has deactivated itself, so
 * new popups fill the highest free row.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class RhythmGameScore : MonoBehaviour
{
    [SerializeField]
    Text scoreText;

    [SerializeField]
    ObjectPool addScoreTextPool;

    [SerializeField]
    float textInterval;

    int score;

    [SerializeField]
    bool isBattle = true;

    public int Score { get { return score; } }

    List<RhythmGameText> activeTexts = new List<RhythmGameText>(); 

    /// <summary>
    /// Indexed by the judgement enum's integer value, with three slots.
    /// </summary>
    int[] judgement = new int[3];

    public int[] Judgement { get { return judgement; } }

    public void ResetScore()
    {
        score = 0;
        scoreText.text = score.ToString();

        for(int i = 0; i < judgement.Length; ++i)
        {
            judgement[i] = 0;
        }
    }

    public void AddScore(E_RhythmGameJudgement e_RhythmGameJudgement, int _addCount)
    {
        score += _addCount;
        scoreText.text = score.ToString();
        judgement[(int)e_RhythmGameJudgement]++;

        // Perfect gains get their own colour, other gains are black, and MinusScore uses a third
        // colour.
        AddScoreTextAppear("+" + _addCount.ToString(), e_RhythmGameJudgement == E_RhythmGameJudgement.Perfect ? new Color(0f, 69f/255f, 1f) : new Color(0f, 0f, 0f));
    }

    public void MinusScore(E_RhythmGameJudgement e_RhythmGameJudgement, int _minusCount)
    {
        score -= _minusCount;
        scoreText.text = score.ToString();
        judgement[(int)e_RhythmGameJudgement]++;

        AddScoreTextAppear((-_minusCount).ToString(), new Color(1, 88f/255f, 49f / 255f));
    }

    /// <summary>
    /// Slot i is drawn at the label position, moved down by i * textInterval plus 10 and left by 1.
    /// With textInterval 30, slot 2 sits 70 units below the label.
    /// </summary>
    public void AddScoreTextAppear(string _text, Color _color)
    {
        bool flag = false;
        // An empty list gets its first popup at the slot-0 position.
        if(activeTexts.Count == 0)
        {
            activeTexts.Add(addScoreTextPool.GetPooling<RhythmGameText>());
            activeTexts[activeTexts.Count - 1].TextSet(scoreText.transform.position - Vector3.up * textInterval * (activeTexts.Count - 1) - Vector3.up * 10f + Vector3.right * -1f, _text, _color);
            return;
        }

        // A slot frees up when its RhythmGameText deactivates itself at the end of its fade. If
        // none is free, the list grows by one row.
        for(int i = 0; i < activeTexts.Count; ++i)
        {
            if(!activeTexts[i].gameObject.active)
            {
                activeTexts[i] = addScoreTextPool.GetPooling<RhythmGameText>();
                activeTexts[i].TextSet(scoreText.transform.position - Vector3.up * textInterval * i - Vector3.up * 10f + Vector3.right * -1f, _text, _color);
                flag = true;
                break;
            }
        }
        
        if(!flag)
        {
            activeTexts.Add(addScoreTextPool.GetPooling<RhythmGameText>());
            activeTexts[activeTexts.Count - 1].TextSet(scoreText.transform.position - Vector3.up * textInterval * (activeTexts.Count - 1) - Vector3.up * 10f + Vector3.right * -1f, _text, _color);
        }
    }
}
