/*
 * Slides a notice panel across the screen and sets its text, font and size; Notice(string) hands
 * the panel back to the animator instead.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UI_Notice : MonoBehaviour
{
    [SerializeField] Font jua;
    [SerializeField] Font neue;
    [SerializeField] Animator noticeAnimator;
    [SerializeField] Text noticeText;
    [SerializeField] Vector2 bottom;
    [SerializeField] Vector2 left;

    bool isMoving;

    public static Vector2 DefaultBottomPosition => new Vector2(0, -140f);

    public static Vector2 DefaultLeftPosition => new Vector2(-1250f, 1104f);

    public static Vector2 DefaultCenterPosition => new Vector2(0, 1104f);

    public void Notice(string _text)
    {
        noticeAnimator.enabled = true;
        noticeText.text = _text;
        noticeAnimator.SetTrigger("Notice");
    }

    /// <summary>
    /// Font 0 is jua and 1 is neue; other values keep the current font.
    /// </summary>
    public void SetText(string _text, int _font = 0, int _size = 60)
    {
        noticeText.text = _text;
        noticeText.fontSize = _size;

        switch(_font)
        {
            case 0:
                noticeText.font = jua;
                break;

            case 1:
                noticeText.font = neue;
                break;
        }
       
    }

    public void Disappear()
    {
        noticeAnimator.SetTrigger("Disappear");
    }

    /// <summary>
    /// Turns off the animator so it cannot override the position, then snaps to the start. Each
    /// frame it lerps from the current position toward the target with a growing t, so it moves
    /// fast at first and then slows. The loop ends after about a second, once t reaches 1, with the
    /// panel at or near the target.
    /// </summary>
    public IEnumerator Move(Vector3 _startPosition, Vector3 _noticePosition)
    {
        SoundControl.PlaySound(E_SoundType.Paper_2);
        isMoving = true;
        float t = 0;
        noticeAnimator.enabled = false;
        transform.localPosition = _startPosition;
        while (t < 1f)
        {
            transform.localPosition = Vector3.Lerp(transform.localPosition, _noticePosition, t);
            t += Time.deltaTime;
            yield return null;
        }

        isMoving = false;
    }

    public IEnumerator Notice(Vector2 _startPosition, Vector2 _noticePosition, float _waitTime)
    {
        StartCoroutine(Move(_startPosition, _noticePosition));

        // isMoving is shared by all Move calls, so an overlapping Move can end or extend this
        // wait.
        yield return new WaitWhile(()=>isMoving);

        yield return new WaitForSeconds(_waitTime);

        StartCoroutine(Move(_noticePosition, _startPosition));
    }

}
