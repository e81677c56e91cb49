/*
 * Hold-style note: pressing scores Perfect or Good at once, depending on how close the shrinking
 * ring is to outRange, and holding until the ring reaches about 1.05 finishes the note through
 * Good. Releasing early, or not pressing before the ring falls below outRange - 0.3, ends in Miss.
 * Init replaces the base setup so the hold flag and the state sprite are reset as well.
 */
using System;
using UnityEngine;

using UnityEngine.UI;
using UnityEngine.EventSystems;

public class NewLongTouchNote : NewNote,IPointerDownHandler, IPointerUpHandler
{
    [SerializeField] private Image stateImage;
    [SerializeField] private Sprite touchSprite;
    [SerializeField] private Sprite starSprite;
    private bool isDown;
    /// <summary>
    /// Ring scale that counts as the ideal press point; the press window and the untouched-miss
    /// cutoff are both measured from it.
    /// </summary>
    [SerializeField] private float outRange = 1.55f; // 한도!

    public event Action LongPerfectEvent;
    public event Action LongMissEvent;

    public override void Init()
    {
        isJudged = false;
        outlineImage.color = Color.white;
        transform.localScale = Vector3.one;

        this.isDown = false;
        stateImage.sprite = this.touchSprite;

        stateImage.SetNativeSize();
        stateImage.transform.localScale = Vector3.one * 1;
        noteRoutine = StartCoroutine(NoteRoutine());
    }

    private void Update()
    {
        if (isJudged) return;

        if (!isDown)
        {
            // With the default 1.55, an untouched note misses once its ring scale drops under
            // 1.25.
            if (judgementImage.transform.localScale.x < outRange-0.3f)
            {
                StopCoroutine(noteRoutine);
                Miss();
            }
        }
        else if(judgementImage.transform.localScale.x <= 1.05)
        {
            // 성공 이펙트 나와야함
            if (LongPerfectEvent != null) LongPerfectEvent();
            // By this point the ring is at or below 1.05, which is under the 1.2 limit in Good, so
            // this final judgement always scores Perfect.
            Good();
        }
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        Debug.Log("????");
        if (isJudged) return;

        SoundControl.PlaySound(E_SoundType.NoteTouch);
        gameObject.transform.localScale = Vector3.one * 1.2f;
        outlineImage.color = new Color(0.105882354f, 0.28627452f, 0.9607843f);
        this.stateImage.sprite = this.starSprite;
        stateImage.SetNativeSize();
        stateImage.transform.localScale = Vector3.one * 1.4f;

        if (LongPerfectEvent != null) LongPerfectEvent();

        // With the default outRange the Perfect window is a ring scale from 1.35 to 1.75; a press
        // outside it scores Good.
        if (judgementImage.transform.localScale.x <= outRange + 0.2f && judgementImage.transform.localScale.x >= outRange - 0.2f)
        {
            NewRhythmScore.Instance.Perfect(score, transform.position + Vector3.up * 5);
        }
        else
        {
            NewRhythmScore.Instance.Good(score, transform.position + Vector3.up * 5);
        }
        // Setting isDown moves Update from the untouched-miss check to the completion check.
        isDown = true;
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        if (isJudged) return;

        Miss();
    }

    public override void SetJudColor()
    {
        // At a ring scale equal to outRange the ratio is 1 and the ring shows full PerfectColor;
        // Color.Lerp clamps, so smaller scales stay that colour, while at 3.1 the ratio 0.5 gives
        // a blend weight of 0.25 toward black.
        judgementImage.color = Color.Lerp(Color.black , PerfectColor, Mathf.Pow(outRange/judgementImage.transform.localScale.x, 2));
    }
}
