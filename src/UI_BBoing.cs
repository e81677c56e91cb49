/*
 * Scales the object up to a uniform maxSize and back down, pausing at the peak. Each half of
 * bboingTime is spent in one direction. The isActing flag makes Bboing ignore calls while a run is
 * in progress.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UI_BBoing : MonoBehaviour
{
    [SerializeField] private float waitTime;
    [SerializeField] private float bboingTime = 1;
    [SerializeField] private float maxSize = 1.5f;

    private Vector3 defaultSize;

    private bool isActing;

    public void Bboing()
    {
        if(!isActing)
            StartCoroutine(BBoing());
    }

    public IEnumerator BBoing()
    {
        isActing = true;
        // The current scale is captured at each start and restored exactly at the end, so each run
        // returns to the scale it began from.
        defaultSize = transform.localScale;

        float t = 0;
        while(t < bboingTime / 2)
        {
            // Grows toward a uniform scale, not one relative to defaultSize: with bboingTime 1, it
            // takes 0.5 s to reach Vector3.one * maxSize.
            transform.localScale = Vector3.Lerp(defaultSize, Vector3.one * maxSize, t / (bboingTime / 2));

            t += Time.deltaTime;
            yield return null;
        }

        if(waitTime != 0)
            yield return new WaitForSeconds(waitTime);

        t = 0;
        while(t < bboingTime / 2)
        {
            transform.localScale = Vector3.Lerp(Vector3.one * maxSize, defaultSize, t / (bboingTime / 2));

            t += Time.deltaTime;
            yield return null;
        }

        transform.localScale = defaultSize;

        isActing = false;
    }
}
