/*
 * Runs one solo round: a banner ad, a three-second countdown, a draw of three distinct dance
 * numbers handed to the rhythm game, and, once that game stops playing, the clear or the fail
 * result panel. Higher star tiers join the draw as the player owns more dances. SetDance must run
 * before a result panel is activated, since both panels read SoloDanceNum.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class DanceSoloControl : MonoBehaviour
{
    [Header("UI/Control")]
    [SerializeField] UI_Notice ui_notice;
    [SerializeField] NewRhythmControl rhythmControl;
    [SerializeField] SoloResult_Clear soloResult_Clear;
    [SerializeField] SoloResult_Fail soloResult_Fail;
    [SerializeField] LepieDanceTest lepieDance;
    [SerializeField] Animator topAnimator;

    [Header("World Object")]
    [SerializeField] Animator cameraAnimator;

    [Header("있어도 되는거 없어도 된느거")]
    [SerializeField] UI_Fade fade;

    int[] soloDanceNum = new int[3];
    public int[] SoloDanceNum
    {
        get
        {
            return soloDanceNum;
        }
    }



    private void Start()
    {
        MoPubAdManager.Instance.ShowBanner();
        RhythmGame();
    }
    public void RhythmGame()
    {
        // Stops a countdown already in progress, so a restart doesn't run two rounds side by side.
        StopAllCoroutines();
        topAnimator.SetTrigger("Appear");
        StartCoroutine(RhythmGameRouatine());
    }
    public int GetRandom()
    {
        int getDance = 0;
        // Tier gates are checked independently and the last one met wins: owning 10 three-star
        // dances gives 4 even if the two-star gate fails.
        int maxRange = 1;

        if (Star_Qualification(1, 5))
            maxRange = 2;
        if (Star_Qualification(2, 7))
            maxRange = 3;
        if (Star_Qualification(3, 10))
            maxRange = 4;
        if (Star_Qualification(4, 5))
            maxRange = 5;

        Debug.Log("MaxRange: " + maxRange);

        // Int Random.Range excludes its upper bound, so this picks a tier from 1 to maxRange
        // evenly; each tier then draws from its own block, e.g. 7 to 30 for tier 1.
        switch (UnityEngine.Random.Range(1, maxRange + 1))
        {
            case 1:
                getDance = UnityEngine.Random.Range(7, 31);
                Debug.Log(getDance);
                break;
            case 2:
                getDance = UnityEngine.Random.Range(101, 131);
                break;
            case 3:
                getDance = UnityEngine.Random.Range(201, 242);
                break;
            case 4:
                getDance = UnityEngine.Random.Range(301, 336);
                break;
            case 5:
                getDance = UnityEngine.Random.Range(401, 423);
                break;
        }

        return getDance;
    }
    public int[] SetDance()
    {
        int[] getDance = new int[3];
        bool isOver = false;

        // i only advances when the new draw matches none of the earlier ones, so duplicates are
        // redrawn until three distinct numbers exist.
        for (int i = 0; i < 3;)
        {
            isOver = false;
            getDance[i] = GetRandom();

            for (int j = 0; j < i; j++)
            {
                if (getDance[j] == getDance[i])
                {
                    isOver = true;
                }
            }
            if(!isOver)
            {
                i++;
            }

        }
        soloDanceNum = getDance;
        Debug.Log(getDance[0] + "+" + getDance[1] + "+" + getDance[2]);

        // The clear panel gets its own copy, so its array does not share storage with
        // soloDanceNum.
        soloResult_Clear.cardsssss = (int[])soloDanceNum.Clone();
        return getDance;
    }

    public IEnumerator RhythmGameRouatine()
    {
        cameraAnimator.SetTrigger("Front");

        //게임 시작전 숫자 조명
        ui_notice.SetText("3");
        if (fade != null) fade.SetFade(0.3f);
        yield return new WaitForSeconds(1);
        ui_notice.SetText("2");
        if (fade != null) fade.SetFade(0.5f);
        yield return new WaitForSeconds(1);
        ui_notice.SetText("1");
        if (fade != null) fade.SetFade(0.7f);
        yield return new WaitForSeconds(1);
        ui_notice.StartCoroutine(ui_notice.Move(Vector2.zero, new Vector2(0, -1500)));

        yield return new WaitForSeconds(1);
        // The dance routine runs on rhythmControl, so StopAllCoroutines on this object does not
        // stop it.
        rhythmControl.StartCoroutine(rhythmControl.DanceRoutine(SetDance()));

        yield return new WaitWhile(() => rhythmControl.IsPlaying);
        //리듬게임이끝나면 
        yield return new WaitForSeconds(1);


        MoPubAdManager.Instance.HideBanner();
        if (rhythmControl.IsClear)
        {
            ClearSolo();
        }
        else
        {
            FailSolo();
        }

        cameraAnimator.SetTrigger("Top");
        topAnimator.SetTrigger("Disappear");
    }
    public void ClearSolo()
    {
        QuestDataContainer.AddQuestCount(E_QuestType.Lesson_Success);

        lepieDance.SetRepeat(3001);
        soloResult_Clear.gameObject.SetActive(true);
        soloResult_Fail.gameObject.SetActive(false);
        // Activating the panel and its grandparent container makes it visible, and on first
        // activation lets its Start run, which reads the drawn dances.
        soloResult_Clear.transform.parent.parent.gameObject.SetActive(true);
    }
    public void FailSolo()
    {
        lepieDance.SetRepeat(3002);
        soloResult_Clear.gameObject.SetActive(false);
        soloResult_Fail.gameObject.SetActive(true);
        // Activating the fail panel triggers its OnEnable, which reads SoloDanceNum and the rhythm
        // progress.
        soloResult_Fail.transform.parent.parent.gameObject.SetActive(true);
    }

    /// <summary>
    /// True when the player owns at least _goalCount dances of the star tier, counting only values
    /// below 1000; e.g. Star_Qualification(1, 5) with four owned returns false.
    /// </summary>
    public bool Star_Qualification(int _star, int _goalCount)
    {
        List<int> pearDances = DanceDataContainer.GetStarDance(_star);
        int count = 0;
        for (int looper = 0; looper < pearDances.Count; looper++)
        {
            if (pearDances[looper] < 1000 && DanceBoughtData.GetHadDance(pearDances[looper]))
            {
                count++;
            }
        }
        if (count >= _goalCount)
        {
            return true;
        }
        return false;

    }
}
