/*
 * Tracks six lives shown by fillImages. MinusLife removes one life unless a miss-guard roll blocks
 * it, and offers one respawn to 3 lives per ResetLife before DieEvent is raised. MinusLifeEvent
 * passes the new count to listeners such as RhythmGameLifeBack.
 */
using UnityEngine;
using UnityEngine.UI;

public class RhythmGameLife : MonoBehaviour
{
    int leftLife = 6;
    readonly float maxLife = 6;

    [SerializeField]
    Image[] fillImages;

    [SerializeField]
    ParticleSystem respawnParticle;

    bool hadRespawn = false;

    /// <summary>
    /// Shows every image, then hides the indices at or above leftLife. With six images and leftLife
    /// 4, images 5 and 4 are hidden.
    /// </summary>
    public void SetImage()
    {
        for (int i = 0; i < fillImages.Length; ++i)
        {
            fillImages[i].gameObject.SetActive(true);
        }

        for (int i = fillImages.Length - 1; i > leftLife - 1; --i)
        {
            fillImages[i].gameObject.SetActive(false);
        }
    }

    public event System.Action DieEvent;
    public event System.Action<int> MinusLifeEvent;

    public void MinusLife()
    {
        // Random.Range(1, 101) on ints yields 1 to 100, so a guard percent of 20 skips the loss
        // about 20% of the time.
        if(Random.Range(1,101) <= SkillData.Instance.GetMissGuardPercent())
        {
            return;
        }

        leftLife--;
        SetImage();

        if(MinusLifeEvent != null)
        {
            MinusLifeEvent(leftLife);
        }

        if(leftLife == 0)
        {
            // Only one respawn is possible until ResetLife clears hadRespawn. Otherwise, the
            // 0-life case ends in DieEvent.
            if(Random.Range(1,101) <= SkillData.Instance.GetRespawnPercent() && hadRespawn == false)
            {
                hadRespawn = true;
                leftLife = 3;
                SetImage();
                if(MinusLifeEvent != null)
                {
                    MinusLifeEvent(3);
                }

                if (respawnParticle != null)
                    respawnParticle.Play();

                return;
            }

            if (DieEvent != null)
                DieEvent();
        }
    }

    public void ResetLife()
    {
        if (MinusLifeEvent != null)
        {
            MinusLifeEvent(6);
        }

        hadRespawn = false;
        leftLife = 6;
        SetImage();
    }
}
