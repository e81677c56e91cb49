/*
 * Runs the scripted solo tutorial as one coroutine. After a countdown it shows each note type in
 * turn, freezes time with a speech bubble, and continues only when a note event calls Next. Every
 * wait on the next flag clears the flag afterwards, so each event advances exactly one step. After
 * the last step it records the lesson quest, shows the clear result and switches the camera and
 * top panel.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class TutorialSolo : MonoBehaviour
{
    #region UI
    [Header("UI/Control")]
    [SerializeField]
    private UI_Notice ui_notice;
    [SerializeField]
    private TutorialSoloResult soloResult_Clear;
    [SerializeField]
    private LepieDanceTest lepieDance;
    [SerializeField]
    private Animator topAnimator = null;
    // ---------------------

    // CameraSet
    [Header("World Object")]
    [SerializeField]
    Animator cameraAnimator = null;

    [Header("있어도 되는거 없어도 된느거")]
    [SerializeField]
    UI_Fade fade = null;
    #endregion
    #region NOTE
    [Header("NOTE")]
    [SerializeField]
    private NewNote normalNote;
    [SerializeField]
    private NewNote[] doubleNote;
    [SerializeField]
    private NewDragNote dragNote;
    [SerializeField]
    private TutorialLongTouchNote longNote;

    [Header("NEXTBuTTON")]
    [SerializeField]
    private GameObject nextButton;
    [SerializeField]
    private GameObject notTouchFade;
    [SerializeField]
    private GameObject[] bubble;

    /// <summary>
    /// Set by Next from the note events and cleared after each wait; an event raised before a wait
    /// begins makes that wait finish at once.
    /// </summary>
    private bool next;
    #endregion

    // Solo에 넘겨줄 춤 배열
    int[] soloDanceNum = new int[3] { 1, 2, 3 };
    public int[] SoloDanceNum { get => soloDanceNum; }


    // Start is called before the first frame update
    void Start()
    {
        // The drag note moves the tutorial on whether it ends in a perfect or a miss.
        normalNote.PerfectEvent += Next;
        doubleNote[0].PerfectEvent += Next;
        doubleNote[1].PerfectEvent += Next;
        dragNote.PerfectEvent += Next;
        dragNote.MissEvent += Next;
        longNote.LongPerfectEvent += Next;
        longNote.MissEvent += Next;

        RhythmGame();
    }

    public void Next()
    {
        next = true;
    }

    public void RhythmGame()
    {
        // Stops any running sequence so that calling this again starts the tutorial from the
        // countdown.
        StopAllCoroutines();
        topAnimator.SetTrigger("Appear");

        StartCoroutine(RhythmGameRouatine());
    }

  

    public void ToHome()
    {
        SceneMove.SceneChange_s("TutorialMain_2");

    }
    public IEnumerator RhythmGameRouatine()
    {

        cameraAnimator.SetTrigger("Front");
        ui_notice.SetText("3", 0, 150);
        if (fade != null) fade.SetFade(0.3f);
        yield return new WaitForSeconds(1);

        ui_notice.SetText("2", 0, 150);
        if (fade != null) fade.SetFade(0.5f);
        yield return new WaitForSeconds(1);

        ui_notice.SetText("1", 0, 150);
        if (fade != null) fade.SetFade(0.7f);

        yield return new WaitForSeconds(1);
        ui_notice.StartCoroutine(ui_notice.Move(Vector2.zero,
                new Vector3(0, -1500)));

        // 노트 설명 첫번재 -------------------------
        yield return new WaitForSeconds(1);

        lepieDance.Dance(1, 10);
        normalNote.gameObject.SetActive(true);
        // notTouchFade is on while each note approaches and is turned off just before time freezes
        // for that step.
        notTouchFade.SetActive(true);
        yield return new WaitForSeconds(1.8f);
        notTouchFade.SetActive(false);
        // WaitUntil is checked every frame even at timeScale 0, which WaitForSeconds is not, so
        // the sequence can resume while time is frozen.
        Time.timeScale = 0;
        bubble[0].SetActive(true);
        yield return new WaitUntil(() => next == true);
        next = false;
        Time.timeScale = 1;
        bubble[0].SetActive(false);

        // 노트 설명 두번째 ----------------
        notTouchFade.SetActive(true);
        doubleNote[0].gameObject.SetActive(true);
        yield return new WaitForSeconds(.4f);
        doubleNote[1].gameObject.SetActive(true);
        yield return new WaitForSeconds(1.4f);
        notTouchFade.SetActive(false);
        Time.timeScale = 0;
        bubble[1].SetActive(true);
        yield return new WaitUntil(() => next == true);
        next = false;
        Time.timeScale = 1;
        // 노트 설명 세번째 ------------
        notTouchFade.SetActive(true);
        // Third step: no new note or bubble appears; bubble[1] from the second step stays up while
        // another Next is awaited at frozen time.
        yield return new WaitForSeconds(.4f);

             notTouchFade.SetActive(false);
        Time.timeScale = 0;
        yield return new WaitUntil(() => next == true);
        next = false;

        lepieDance.ChangeDance(2, 3);
        Time.timeScale = 1;
        notTouchFade.SetActive(true);
        bubble[1].SetActive(false);
        dragNote.transform.parent.gameObject.SetActive(true);
        yield return new WaitForSeconds(1.8f);

        notTouchFade.SetActive(false);
        Time.timeScale = 0;
        bubble[2].SetActive(true);
        yield return new WaitUntil(() => next == true);
        next = false;
        bubble[2].SetActive(false);
        Time.timeScale = 1;
        lepieDance.ChangeDance(3, 3);
        //노트 설명 4번째
        notTouchFade.SetActive(true);
        longNote.gameObject.SetActive(true);
        yield return new WaitForSeconds(1.5f);
        notTouchFade.SetActive(false);
        Time.timeScale = 0;
        bubble[3].SetActive(true);

        yield return new WaitUntil(() => next == true);
        next = false;
        bubble[3].SetActive(false);
        Time.timeScale = 1;
        Debug.Log("??!!");
        yield return new WaitForSeconds(1);

       
        // After the long note step, one more Next is needed before the clear screen shows.
        yield return new WaitUntil(() => next == true);
        next = false;
        ClearSolo();
        cameraAnimator.SetTrigger("Top");
        topAnimator.SetTrigger("Disappear");

    }
    
    public void ClearSolo()
    {
        QuestDataContainer.AddQuestCount(E_QuestType.Lesson_Success);
        lepieDance.SetRepeat(3 * 1000 + 1); 
        soloResult_Clear.gameObject.SetActive(true);
        // Turns on the result's grandparent as well, so the panel shows even when its container
        // starts hidden.
        soloResult_Clear.transform.parent.parent.gameObject.SetActive(true);
    }
}
