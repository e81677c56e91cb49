/*
 * Base rhythm note: when enabled it starts NoteRoutine, which shrinks a judgement ring from
 * startSize down to 1 over judgementTime and, after a 0.25 second grace, applies the miss variant
 * picked by e_NoteType. A touch ends in Good, which scores Perfect if the ring is at or below 1.2
 * and Good otherwise. The isJudged flag makes the first judgement win for each activation. A note
 * linked to a NewDragNote passes its misses on to that drag's Fail, and every score goes to
 * NewRhythmScore.Instance.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using UnityEngine.UI;
using UnityEngine.EventSystems;

public class NewNote : MonoBehaviour,IPointerDownHandler , IPointerUpHandler
{
    #region IMAGE
    [SerializeField] protected Image backImage;
    [SerializeField] protected Image judgementImage;
    [SerializeField] protected Image outlineImage;
    #endregion

    public E_NoteType e_NoteType;

    [Header("↓↓↓↓↓↓↓↓↓↓↓↓↓↓↓↓↓↓↓↓↓↓↓↓↓↓")]
    [Header("☆ ★퍼펙트 시 스코어☆ ★")]
    [SerializeField] protected int score;

    [SerializeField]
    [Header("☆ ★judgementTime 값이 클수록 판정이 천천히 줄어든다☆ ★")]
    protected float judgementTime;

    [Header("☆ ★시작 사이즈 값☆ ★")]
    [SerializeField] protected float startSize = 2.5f;

    [Header("↑↑↑↑↑↑↑↑↑↑↑↑↑↑↑↑↑↑↑↑↑↑↑↑↑↑")]
    #region PARTICLE
    [SerializeField] protected GameObject missParticle;
    [SerializeField] protected GameObject perfectParticle;
    #endregion

    [SerializeField] protected RhythmGameText judText;

    #region ---------------------------------------------------------------------------------
    [Header("/    /    ష  /    /   ")]
    [Header("/ /  /  /   /    /    /  ")]
    [Header("ㄴ 먼저 나오는 노트의 이미지의 손가락 모양이 1인지 2인지 확인")]
    [Header("연속으로 두개의 노트가 나오게 한다면 하위의 state이미지 확인")]
    [Header("연속으로 두개의 노트가 나오게 한다면 처음 나오는 노트의 Hierarhy가 위로!")]
    [Header("/ /  /  /   /  /  /   / /  ")]
    [Header("난 비오는 날이면 힙합을 춰...")]
    #endregion
    [SerializeField] private NewDragNote dragNote; // 드래그 노트를 위한 RhythmDragNote 객체


    public static readonly Color PerfectColor = new Color(0.16078432f, 0.7294118f, 1);
    public static readonly Color MissColor = new Color(1,0.34509805f,0.19215687f);

    /// <summary>
    /// Kept so Stop and the long-touch subclass can cancel this activation's shrink.
    /// </summary>
    protected Coroutine noteRoutine;
    /// <summary>
    /// Set by the first judgement method to run; every later Miss, Good or MissNone call returns
    /// early until Init clears it.
    /// </summary>
    protected bool isJudged;

    private int bonusScore;

    public RectTransform GetNoteRect => backImage.rectTransform;

    /// <summary>
    /// NewDragNote calls these write-only setters to push its per-note values in before the note is
    /// activated.
    /// </summary>
    public Color SetOutlineColor
    {
        set
        {
            outlineImage.color = value;
        }
    }

    public int Score
    {
        set
        {
            score = value;
        }
    }

    public float JudgementTime
    {
        set
        {
            this.judgementTime = value;
        }
    }

    public float StartSize
    {
        set
        {
            this.startSize = value;
        }
    }

    public event Action PerfectEvent;
    public event Action MissEvent;

    private void OnEnable()
    {
        if (e_NoteType != E_NoteType.Drag_2)
        {
            judgementImage.rectTransform.sizeDelta = Vector2.one * 170;
            outlineImage.rectTransform.sizeDelta = Vector2.one * 170;
        }

        if (e_NoteType != E_NoteType.Drag_2)
        {
            judgementImage.rectTransform.sizeDelta = Vector2.one * 200;
            outlineImage.rectTransform.sizeDelta = Vector2.one * 200;
        }

        Init();

        // Runs after Init so the skill's 0.8 scale replaces Init's reset to Vector3.one.
        SmallMode(SkillControl.SkillNum == 3);
    }

    public virtual void Init()
    {
        outlineImage.color = Color.white;
        transform.localScale = Vector3.one;

        isJudged = false;
        noteRoutine = StartCoroutine(NoteRoutine());
    }

    public IEnumerator NoteRoutine()
    {
        float t = 0;
        judgementImage.color = PerfectColor;
        judgementImage.transform.localScale = Vector3.one * startSize;

        // The loop ends when time runs out or when the note is judged first, for example by a
        // touch.
        while (judgementTime > t && !isJudged)
        {
            t += Time.deltaTime;
            // With startSize 2.5 and judgementTime 2, t = 1 gives a ring scale of 1.75; Mathf.Lerp
            // clamps, so a last frame that overshoots still stops at 1.
            judgementImage.transform.localScale = Vector3.one * Mathf.Lerp(startSize, 1, t / judgementTime);
            SetJudColor();
            yield return null;
        }

        // Grace period after the ring reaches 1 during which a late touch can still be judged.
        yield return new WaitForSeconds(0.25f);

        if(e_NoteType == E_NoteType.Touch_Front)
        {
            MissNoneMotion();
        }
        else if(e_NoteType == E_NoteType.Drag_2)
        {
            MissNoneJudgement();
        }
        else
        {
            Miss();
        }
    }

    public virtual void SetJudColor()
    {
        // Shows full PerfectColor at a ring scale of 1.2 or below; at 2.4 the blend weight toward
        // PerfectColor is 0.25.
        judgementImage.color = Color.Lerp(Color.black , PerfectColor, Mathf.Pow(1.2f/judgementImage.transform.localScale.x, 2));
    }

    public virtual void Miss()
    {
        if (isJudged) return;

        if (MissEvent != null) MissEvent();

        SoundControl.PlaySound(E_SoundType.NoteMiss);

        // Set before Fail is called below, so when Fail calls back into Miss or MissNoneJudgement
        // on this same note, that call returns early.
        isJudged = true;

        NewRhythmScore.Instance.Miss(score, transform.position + Vector3.up * 5);

        if (dragNote != null)
        {
            switch (e_NoteType)
            {
                case E_NoteType.Drag_1:
                    if (!dragNote.IsDragging)
                    {
                        dragNote.Fail();
                    }
                    break;
                case E_NoteType.Drag_2:
                    if (dragNote.IsDragging)
                    {
                        dragNote.Fail();
                    }
                    break;
                default:
                    break;
            }

            // Fail on the linked drag note runs whenever one is linked, whatever the switch above
            // did.
            dragNote.Fail();
        }

        outlineImage.color = MissColor;

        // The pop animation, not this method, spawns the miss particle and hides the note.
        StartCoroutine(PopMotion(E_RhythmGameJudgement.Miss, true));
    }

    /// <summary>
    /// Scores a Miss but hides the note at once, without the pop animation.
    /// </summary>
    public void MissNoneMotion()
    {
        if (isJudged) return;
        if (MissEvent != null) MissEvent();

        isJudged = true;
        NewRhythmScore.Instance.Miss(score, transform.position + Vector3.up * 5);
        outlineImage.color = MissColor;
        Instantiate(missParticle,transform.position,Quaternion.identity);
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Marks the note as missed and plays effects without sending a Miss score.
    /// </summary>
    public void MissNoneJudgement()
    {
        if (isJudged) return;
        if (MissEvent != null) MissEvent();

        isJudged = true;
        outlineImage.color = MissColor;
        Instantiate(missParticle, transform.position, Quaternion.identity);

        if (dragNote != null)
        {
            switch (e_NoteType)
            {
                case E_NoteType.Drag_1:
                    if (!dragNote.IsDragging)
                    {
                        dragNote.Fail();
                    }
                    break;
                case E_NoteType.Drag_2:
                    if (dragNote.IsDragging)
                    {
                        dragNote.Fail();
                    }
                    break;
                default:
                    break;
            }

            dragNote.Fail();
        }

        StartCoroutine(PopMotion(E_RhythmGameJudgement.Miss, true));
    }

    public virtual void Good()
    {
        // 만약 노트가 알아서 맞추지 않은 상태가 아니라면
        if (isJudged) return;
        Debug.Log("??????????????");
        if (PerfectEvent != null) PerfectEvent();

        isJudged = true;
        // A ring at or below 1.2 scales is a Perfect hit; anything larger scores Good.
        if(judgementImage.transform.localScale.x <= 1.2f)
        {
            NewRhythmScore.Instance.Perfect(score, transform.position + Vector3.up * 5);
        }
        else
        {
            NewRhythmScore.Instance.Good(score , transform.position + Vector3.up * 5);
        }

        Instantiate(perfectParticle, transform.position, Quaternion.identity);
        gameObject.SetActive(false);
    }

    public void Stop()
    {
        StopCoroutine(noteRoutine);
    }
    
    /// <summary>
    /// Same scoring as Good, but the note stays visible with a PerfectColor outline.
    /// </summary>
    public void GoodNoneMotion()
    {
        // 만약 노트가 알아서 맞추지 않은 상태가 아니라면
        if (isJudged) return;
        Debug.Log("??????????????");
        if (PerfectEvent != null) PerfectEvent();
        isJudged = true;
        if (judgementImage.transform.localScale.x <= 1.2f)
        {
            NewRhythmScore.Instance.Perfect(score, transform.position + Vector3.up * 5);
        }
        else
        {
            NewRhythmScore.Instance.Good(score, transform.position + Vector3.up * 5);
        }

        Instantiate(perfectParticle, transform.position, Quaternion.identity);
        outlineImage.color = PerfectColor;
    }

    /// <summary>
    /// For the first 0.1 seconds the scale moves a quarter of the remaining distance toward 1.5
    /// each frame, then until 0.25 seconds it eases back toward 1.
    /// </summary>
    public IEnumerator PopMotion(E_RhythmGameJudgement e_RhythmGameJudgement, bool _particleOn = true)
    {
        float t = 0;

        while (t < 0.1f)
        {
            t += Time.deltaTime;

            transform.localScale = Vector3.one * Mathf.Lerp(transform.localScale.x,1.5f,0.25f);
            yield return null;
        }

        while (t < 0.25f)
        {
            t += Time.deltaTime;
            transform.localScale = Vector3.one * Mathf.Lerp(transform.localScale.x, 1f, 0.25f);
            yield return null;
        }

        if (_particleOn)
        {
            switch (e_RhythmGameJudgement)
            {
                case E_RhythmGameJudgement.Miss:
                    Instantiate(missParticle, transform.position, Quaternion.identity);

                    // A missed end note hides the whole drag group, not only itself.
                    if(dragNote != null && e_NoteType == E_NoteType.Drag_2)
                    {
                        dragNote.transform.parent.gameObject.SetActive(false);
                    }
                    else
                    {
                        gameObject.SetActive(false);
                    }

                    break;
                case E_RhythmGameJudgement.Perfect:
                case E_RhythmGameJudgement.Good:
                    Instantiate(perfectParticle, transform.position, Quaternion.identity);
                    gameObject.SetActive(false);
                    break;
            }
        }
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        // Only a plain Touch reacts on press; a Touch_Front note is judged only on release.
        if (e_NoteType == E_NoteType.Touch)
        {
            Stop();
            transform.localScale = Vector3.one * 1.3f;
            SoundControl.PlaySound(E_SoundType.NoteTouch);
        }
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        if(e_NoteType == E_NoteType.Touch || e_NoteType == E_NoteType.Touch_Front)
        {
            Good();
            transform.localScale = Vector3.one;
        }
    }

    public void SmallMode(bool _isActice)
    {
        if (_isActice)
        {
            transform.localScale = Vector3.one * 0.8f;
        }
        else
        {
            transform.localScale = Vector3.one;
        }
    }
}
