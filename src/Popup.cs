/*
 * Base popup whose ClosePopup restores normal time and destroys the popup, either at once or after
 * closeTime seconds. Subclasses may override opening and closing.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Popup : MonoBehaviour
{
    [SerializeField] private float closeTime;

    private void OnEnable()
    {

    }

    public virtual void OpenPopup()
    {

    }

    public virtual void ClosePopup()
    {
        // Time scale is reset first, so a popup opened with the game paused unpauses on close.
        // This also lets the WaitForSeconds delay below actually elapse.
        Time.timeScale = 1.0f;
        if(closeTime == 0)
            Destroy(gameObject);
        else
            StartCoroutine(ClosePopupRouatine());
    }

    public IEnumerator ClosePopupRouatine()
    {
        yield return new WaitForSeconds(closeTime);
        Destroy(gameObject);
    }

}
