/*
 * Plays a fixed sequence of rhythm nodes one after another as a coroutine and routes each node's
 * score to a shared RhythmGameScore. InitPattern must run first, because it hands the fish bar to
 * every node and stores the score object. PatternPlay and StopPattern use the fish bar that
 * InitPattern sets up. While a pattern plays, the fish bar is moved under this object, and it goes
 * back to this object's parent when the pattern ends or is stopped.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class RhytymGamePattern : MonoBehaviour
{
    [SerializeField]
    private RhytymGameNode[] rhytymGameNodes;
    [SerializeField]
    private int maxScore;

    private RhythmGameScore rhythmGameScore;
    private GameObject fishBar;
    private bool isPlaying = false;
    private int nowNode = 0;

    public RhythmGameScore RhythmGameScore => rhythmGameScore;
    public bool IsPlaying => isPlaying;

    /// <summary>
    /// Fraction of nodes started so far; for example, 2 of 4 nodes gives 0.5. After PatternPlay
    /// finishes, nowNode equals the node count, so this reads exactly 1.
    /// </summary>
    public float Progress { get { return (float)nowNode / (float)rhytymGameNodes.Length; } }

    public void InitPattern(RhythmGameScore _rhythmGameScore, RectTransform _fishBar)
    {
        rhythmGameScore = _rhythmGameScore;
        for (int i = 0; i < rhytymGameNodes.Length; i++)
        {
            rhytymGameNodes[i].FishBar = _fishBar;
        }
        fishBar = _fishBar.gameObject;
    }

    public IEnumerator PatternPlay()
    {
        isPlaying = true;
        fishBar.transform.parent = gameObject.transform;
        nowNode = 0;
        while (nowNode < rhytymGameNodes.Length)
        {
            rhytymGameNodes[nowNode].StartCoroutine(rhytymGameNodes[nowNode].NodePlay());
            // The next node starts only after the current node's IsPlaying turns false, so nodes
            // never overlap.
            yield return new WaitWhile(() => rhytymGameNodes[nowNode].IsPlaying);
            nowNode++;
        }
        fishBar.transform.parent = gameObject.transform.parent;
        isPlaying = false;
    }

    public void StopPattern()
    {
        for (int i = 0; i < rhytymGameNodes.Length; i++)
        {
            rhytymGameNodes[i].StopAllCoroutines();
        }
        StopAllCoroutines();
        fishBar.transform.parent = gameObject.transform.parent;
        isPlaying = false;
    }

    /// <summary>
    /// The sign picks the call: 40 goes to AddScore(40), and -30 goes to MinusScore(30), so both
    /// receive a non-negative amount.
    /// </summary>
    public void AddScore(E_RhythmGameJudgement e_RhythmGameJudgement, int _score)
    {
        if (_score >= 0)
        {
            rhythmGameScore.AddScore(e_RhythmGameJudgement, _score);
        }
        else
        {
            rhythmGameScore.MinusScore(e_RhythmGameJudgement, -_score);
        }
    }

    public void ResetPattern()
    {
        // This loop reuses nowNode as its counter and leaves it equal to the node count, so
        // Progress reads 1 until the next PatternPlay resets it.
        nowNode = 0;
        while (nowNode < rhytymGameNodes.Length)
        {
            rhytymGameNodes[nowNode].ResetNode();
            nowNode++;
        }
    }
}
