/*
 * Mirrors life changes on the backdrop. Each MinusLifeEvent value sets the animator's LeftLife
 * parameter and swaps the depression sprite. It subscribes in Start and unsubscribes in OnDestroy.
 */
using UnityEngine;
using UnityEngine.UI;

public class RhythmGameLifeBack : MonoBehaviour
{
    [SerializeField]
    Animator backAnimator;

    [SerializeField]
    Image depressionImage;

    [SerializeField]
    Sprite[] depresstionSprites;

    [SerializeField]
    UI_BBoing depreestionBboing;

    [SerializeField]
    RhythmGameLife rhythmGameLife;

    public void Start()
    {
        rhythmGameLife.MinusLifeEvent += SetLifeBack;
    }

    public void OnDestroy()
    {
        rhythmGameLife.MinusLifeEvent -= SetLifeBack;
    }
    public void SetLifeBack(int _leftLife)
    {
        backAnimator.SetInteger("LeftLife" ,_leftLife);
        // The sprite index counts from the end. With seven sprites, 6 lives picks index 0 and 0
        // lives picks index 6, while counts that would give a negative index skip the swap.
        if(depresstionSprites.Length - _leftLife - 1 >= 0)
        {
            depressionImage.sprite = depresstionSprites[depresstionSprites.Length - _leftLife - 1];
            depreestionBboing.Bboing();
        }
    }
}
