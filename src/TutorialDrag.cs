/*
 * Drives the tutorial drag note. The player drags a slider to 0.9 or more to score a perfect, and
 * ending the drag earlier counts as a fail. OnEnable clears the state and copies each per-index
 * setting into the matching NewNote, then applies the active skill's look. A perfect raises
 * PerfectEvent and hides the parent object. A fail raises MissEvent and shows both notes in miss
 * colors.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class TutorialDrag : MonoBehaviour, IEndDragHandler, IBeginDragHandler
{
    [SerializeField]
    protected Slider slider;
    [SerializeField]
    private RectTransform sliderRecttrasform;
    [SerializeField]
    private RectTransform guardRect;
    [SerializeField]
    private Image backgroundFillImage;

    [Header("↑↑↑↑↑↑↑↑↑↑↑↑↑↑↑↑↑↑↑↑↑↑↑↑↑↑")]
    [SerializeField]
    private NewNote[] dragNote;

    /// <summary>
    /// Set by a perfect; Slide ignores input afterwards until OnEnable clears it.
    /// </summary>
    private bool isPop = false;
    private bool isDragging = false;
    /// <summary>
    /// Records whether the parent is currently turned by 180 degrees, so the turn is applied or
    /// undone only once.
    /// </summary>
    private bool isRotated = false;

    // ★판정 시간을 설정한다
    [Header("↓↓↓↓↓↓↓↓↓↓↓↓↓↓↓↓↓↓↓↓↓↓↓↓↓↓")]
    [Header("☆ ★배열 길이를 2로 만들고 Element0엔 처음 노트의 스코어 Element1엔 두번째 노트의 스코어를 넣는다☆ ★")]
    [SerializeField]
    [Header("☆ ★퍼펙트 시 스코어☆ ★")]
    private int[] score = new int[2];

    [Header("☆ ★judgementTime 값이 클수록 판정이 천천히 줄어든다☆ ★")]
    [SerializeField]
    [Header("☆ ★배열 길이를 2로 만들고 Element0엔 처음 노트의 시간 Element1엔 두번째 노트의 시간을 넣는다☆ ★")]
    private float[] judgementTime = new float[2];



    [Header("☆ ★시작 사이즈 값☆ ★")]
    [SerializeField]
    private float[] startSize = new float[] { 2.5f, 2.5f };
          
    public int[] Score { get { return score; } }
    public bool IsDragging => isDragging;

    public event System.Action PerfectEvent;
    public event System.Action MissEvent;


    private void OnEnable()
    {
        CheckSkill();

        isDragging = false;
        isPop = false;
        slider.value = 0;
        // Restores the normal fill color that Fail replaces with the miss color.
        backgroundFillImage.color = new Color(0, 69 / 255.0f, 1f);
        for(int i = 0; i < dragNote.Length; i++)
        {
            dragNote[i].JudgementTime = judgementTime[i];
            dragNote[i].Score = score[i];
            dragNote[i].StartSize = startSize[i];
            dragNote[i].gameObject.SetActive(true);
        }
        SetGuardRect();

    }

    public void CheckSkill()
    {
        // At most one mode is active: SkillNum 1 turns on eraser mode, 3 small mode and 15 rotate
        // mode, and any other value turns all three off.
        EraserMode(SkillControl.SkillNum == 1);
        SmallMode(SkillControl.SkillNum == 3);
        Rotate_180Mode(SkillControl.SkillNum == 15);
    }

    private void OnDisable()
    {
        for(int i = 0; i < dragNote.Length; i++)
        {
            dragNote[i].StopAllCoroutines();
        }
    }

    public void SetGuardRect()
    {
        // Subtracting -50 along x makes the guard 50 wider than the slider; for example, a 600×100
        // slider gives a 650×100 guard.
        guardRect.sizeDelta = sliderRecttrasform.sizeDelta - Vector2.right * (-(50));
    }


    public void Slide()
    {

        if (isPop)
            return;
        isDragging = true;
        // The fill shows what is left to drag: a slider value of 0.3 gives 0.7.
        backgroundFillImage.fillAmount = 1 - slider.value;
        if (slider.value >= 0.9f)
        {
            PerfectEvent?.Invoke();

            dragNote[1].Good();
            // Hiding the parent also disables this object, so OnDisable stops both notes'
            // coroutines.
            transform.parent.gameObject.SetActive(false);
            isPop = true;
        }
        SetGuardRect();

    }

    public void Fail()
    {
        MissEvent?.Invoke();
        slider.value = 0;
        for(int i = 0; i < dragNote.Length; i++)
        {
            dragNote[i].Stop();
        }
        backgroundFillImage.color = NewNote.MissColor;
        dragNote[0].Miss();
        // Only the first note records a judged miss; the second note shows the miss without a
        // judgement.
        dragNote[1].MissNoneJudgement();
        dragNote[0].SetOutlineColor = NewNote.MissColor;
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        if (isDragging)
        {
            Fail();
        }
        isDragging = false;
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        isDragging = true;
        SoundControl.PlaySound(E_SoundType.NoteTouch);
        dragNote[1].Stop();
        dragNote[0].Stop();
    }

    public void EraserMode(bool _isActice)
    {
        if (_isActice)
        {
            // The search includes inactive children, because this same object is switched off here
            // and must still be found the next time the mode changes.
            transform.GetComponentInChildren<Mask>(true).gameObject.SetActive(false);
        }
        else
        {
            transform.GetComponentInChildren<Mask>(true).gameObject.SetActive(true);
        }
    }

    public void SmallMode(bool _isActice)
    {
        if (_isActice)
        {
            // Small-mode skill shrinks the whole drag note to 80%.
            transform.localScale = Vector3.one * 0.8f;
        }
        else
        {
            transform.localScale = Vector3.one;
        }
    }

    public void Rotate_180Mode(bool _isActice)
    {
        // 켤 때마다 돌리지 않고 , 스킬이 바뀌면 되돌린다
        if (_isActice != isRotated)
        {
            transform.parent.transform.Rotate(0, 0, 180);
            isRotated = _isActice;
        }
    }
}
