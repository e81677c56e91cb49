/*
 * Long-press note for the tutorial that pauses the game on a miss. Each frame Update compares the
 * judgement ring's scale with two thresholds. When the note is not held and the ring shrinks below
 * outRange - 0.3, it misses, and Miss sets timeScale to 0. When the note is held and the ring
 * reaches 1.05 or smaller, it counts as a perfect. Pressing restores timeScale to 1, and releasing
 * calls Miss again.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
public class TutorialLongTouchNote : NewNote, IPointerDownHandler, IPointerUpHandler
{
    [SerializeField]
    Image stateImage;
    [SerializeField]
    Sprite touchSprite;
    [SerializeField]
    Sprite starSprite;
    /// <summary>
    /// With the default 1.55, an unheld note misses once the ring scale drops below 1.25.
    /// </summary>
    [SerializeField]
    float outRange = 1.55f;
    bool isDown = false;
    bool isGG = false;
    public event System.Action LongPerfectEvent;
    public event System.Action LongMissEvent;
    public override void Init()
    {

        isJudged = false;
        outlineImage.color = Color.white;
        transform.localScale = Vector3.one;
        isDown = false;
        stateImage.sprite = touchSprite;
        stateImage.SetNativeSize();
        stateImage.transform.localScale = Vector3.one;
        // Stored so Update can stop this coroutine when the note misses before it is pressed.
        noteRoutine = StartCoroutine(NoteRoutine());
    }
    
    private void Update()
    {
        if (!isDown)
        {
            if (judgementImage.transform.localScale.x < outRange - 0.3f)
            {
                StopCoroutine(noteRoutine);
                Miss();

            }

        }
        else
        {
            if (judgementImage.transform.localScale.x <= 1.05f)
            {
                LongPerfectEvent?.Invoke();
                Good();
            }
        }
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        isGG = true;
        Debug.Log(">>");
        // Pressing sets time back to normal, so the note can be pressed after a Miss has frozen
        // the game.
        Time.timeScale = 1;

        SoundControl.PlaySound(E_SoundType.NoteTouch);
        gameObject.transform.localScale = 1.2f * Vector3.one;
        outlineImage.color = new Color(27 / 255.0f, 73 / 255.0f, 245 / 255.0f);
        stateImage.sprite = starSprite;
        stateImage.SetNativeSize();
        stateImage.transform.localScale = 1.4f * Vector3.one;
        // Raised on press as well as on reaching the perfect size, so a press alone already
        // notifies listeners.
        LongPerfectEvent?.Invoke();
        isDown = true;
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        Miss();
    }

    public override void Miss()
    {
        // Replaces the base miss handling: it only freezes time, and Good or a new press unfreezes
        // it.
        Time.timeScale = 0f;
    }

    public override void Good()
    {
        base.Good();
        Time.timeScale = 1f;
    }

    public override void SetJudColor()
    {
        // t = (outRange / scale)²: a scale of 3.1 gives 0.25, and a scale of 1.55 or smaller
        // reaches at least 1, where Lerp clamps to PerfectColor.
        judgementImage.color = Color.Lerp(Color.black, PerfectColor, Mathf.Pow(outRange / judgementImage.transform.localScale.x, 2));
    }
}
