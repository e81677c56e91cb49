/*
 * Runs a rhythm mini game of three patterns in sequence. RhytymGameLogic spawns the patterns and
 * counts down 3, 2, 1 through the notice. It then plays each pattern while the lepie dances and
 * calls Success after the last, though Fail can cut in at any time. IsPlaying stays true until the
 * success or fail notice finishes, and IsClear then tells how it ended.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RhytymGameControl : MonoBehaviour
{
    [Header("Animator")]
    [SerializeField] Animator rhytymGameAnimator;
    [SerializeField] Animator[] rhythmGamePatternAnimators;
    [SerializeField] LepieDanceTest myLepieDance;

    [Header("Rhythm_Game_Pattern")]
    [SerializeField] Transform[] rhythmGamePatternParents;
    [SerializeField] RhytymGamePattern[] rhythmGamePatternPefabs;

    [Header("Pattern_Init")]
    [SerializeField] RectTransform fishBar;
    [SerializeField] RhythmGameScore rhythmGameScore;

    [Header("Other")]
    [SerializeField] UI_Notice ui_Notice;

    bool isPlaying;
    bool isClear;
    bool isFail;

    RhytymGamePattern[] rhytymGamePatterns = new RhytymGamePattern[3];

    public bool IsPlaying => isPlaying;

    public bool IsClear => isClear;

    /// <summary>
    /// Sums each pattern's Progress, so all three slots must be filled; after DestroyPattern they
    /// are null.
    /// </summary>
    public float Progress
    {
        get
        {
            float progress = 0;

            for(int i = 0; i < rhytymGamePatterns.Length; i++)
            {
                progress += rhytymGamePatterns[i].Progress;
            }

            return progress;
        }
    }

    /// <summary>
    /// _index needs at least three 1-based prefab numbers: {2, 1, 3} instantiates prefabs 1, 0 and
    /// 2 under parents 0, 1 and 2. Patterns from an earlier run are destroyed first.
    /// </summary>
    public void SpawnPattern(int[] _index)
    {
        if(rhytymGamePatterns[0] != null)
        {
            DestroyPattern();
        }

        fishBar.gameObject.SetActive(true);

        for(int i = 0; i < 3; i++)
        {
            rhytymGamePatterns[i] = Instantiate(rhythmGamePatternPefabs[_index[i] - 1], Vector2.zero, Quaternion.identity, rhythmGamePatternParents[i]);
            rhytymGamePatterns[i].gameObject.transform.localPosition = Vector2.zero;
            rhytymGamePatterns[i].InitPattern(rhythmGameScore, fishBar);
        }
    }

    public void ResetAnimator()
    {
        for (int i = 0; i < 3; i++)
        {
            rhythmGamePatternAnimators[i].SetTrigger("Default");
        }
    }

    public void DestroyPattern()
    {
        // The fishBar moves three levels up the hierarchy before the patterns are destroyed, so if
        // it sits inside a pattern it is not destroyed along with it.
        fishBar.transform.parent = fishBar.transform.parent.parent.parent;
        fishBar.gameObject.SetActive(false);

        for (int i = 0; i < 3; i++)
        {
            Destroy(rhytymGamePatterns[i].gameObject);
            rhytymGamePatterns[i] = null;
        }
    }

    public IEnumerator RhytymGameLogic(int[] _danceIndex)
    {
        isPlaying = true;
        isClear = false;
        isFail = false;

        rhytymGameAnimator.SetTrigger("Appear");   

        SpawnPattern(_danceIndex);
        
        ui_Notice.StartCoroutine(ui_Notice.Move(new Vector2(-1250f, -100f), new Vector2(0f, -100f)));
        ui_Notice.SetText("3", 1, 100);
        yield return new WaitForSeconds(1f);
        ui_Notice.SetText("2", 1, 100);
        yield return new WaitForSeconds(1f);
        ui_Notice.SetText("1", 1, 100);
        yield return new WaitForSeconds(1f);
        ui_Notice.StartCoroutine(ui_Notice.Move(new Vector2(0f, -100f), new Vector2(1250f, -100f)));

        // The same index picks both the pattern prefab and the dance the lepie performs.
        for (int i = 0; i < rhytymGamePatterns.Length; i++)
        {
            myLepieDance.Dance(_danceIndex[i], 3);

            // Started on the pattern itself, so StopAllCoroutines in Fail does not reach it; Fail
            // calls StopPattern instead.
            rhytymGamePatterns[i].StartCoroutine(rhytymGamePatterns[i].PatternPlay());

            // Waits until this pattern stops playing, then hides it, shows the next one and pauses
            // for one second.
            yield return new WaitWhile(()=>rhytymGamePatterns[i].IsPlaying);

            if(i + 1 != rhytymGamePatterns.Length)
            {
                rhythmGamePatternAnimators[i].SetTrigger("Disappear");
                rhythmGamePatternAnimators[i + 1].SetTrigger("Appear");
            }

            yield return new WaitForSeconds(1f);
        }

        Success();
    }

    /// <summary>
    /// Ignored unless a run is in progress.
    /// </summary>
    public void Success()
    {
        if (!isPlaying)
            return;
     
        DestroyPattern();

        ResetAnimator();

        StartCoroutine(SuccessRoutine());
    }

    public IEnumerator SuccessRoutine()
    {
        ui_Notice.StartCoroutine(ui_Notice.Move(new Vector2(-1250f, -100f), new Vector2(0f, -100f)));
        ui_Notice.SetText("모든 춤 클리어!", 0, 60);
        yield return new WaitForSeconds(1f);
        ui_Notice.StartCoroutine(ui_Notice.Move(new Vector2(0f, -100f), new Vector2(1250f, -100f)));

        isClear = true;
        isPlaying = false;

        yield break;
    }

    /// <summary>
    /// The isFail guard makes repeat calls do nothing until the next run resets it.
    /// StopAllCoroutines ends coroutines on this component, such as a running SuccessRoutine,
    /// before the fail notice starts.
    /// </summary>
    public void Fail()
    {
        if (isFail)
            return;

        isFail = true;

        for (int i = 0; i < rhytymGamePatterns.Length; i++)
        {
            rhytymGamePatterns[i].StopPattern();
        }

        StopAllCoroutines();

        StartCoroutine(FailRoutine());
    }

    public IEnumerator FailRoutine()
    {
        ui_Notice.StartCoroutine(ui_Notice.Move(new Vector2(-1250f, -100f), new Vector2(0f, -100f)));
        ui_Notice.SetText("춤 실패!", 0, 60);
        yield return new WaitForSeconds(3f);
        ui_Notice.StartCoroutine(ui_Notice.Move(new Vector2(0f, -100f), new Vector2(1250f, -100f)));

        ResetAnimator();

        isClear = false;
        isPlaying = false;

        yield break;
    }

    public void Disappear()
    {
        rhytymGameAnimator.SetTrigger("Disappear");
    }
}
