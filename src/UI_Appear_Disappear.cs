/*
 * Fades a set of images and texts in, holds them, then fades them out each time the object is
 * enabled. OnEnable starts the sequence coroutine, which runs Appear and Disappear as separate
 * coroutines. The nowRoutine flag is how the sequence learns that the fade-in has ended. Every
 * fade goes through SetAlpha, which changes only alpha.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UI_Appear_Disappear : MonoBehaviour
{
    [SerializeField] private Image[] images;
    [SerializeField] private Text[] texts;
    
    
    [SerializeField] private float appearTime;
    [SerializeField] private float waitTime;
    [SerializeField] private float disappearTime;
    
    
    private bool nowRoutine;


    private void OnEnable()
    {
        StartCoroutine(Appear_Disappear_Routine());
    }

    public IEnumerator Appear_Disappear_Routine()
    {
        // A zero duration skips the fade and sets the end alpha at once.
        if(appearTime != 0)
        {
            StartCoroutine(Appear());
            yield return new WaitWhile(() => nowRoutine);
        }
        else
        {
            SetAlpha(1f);
        }


        yield return new WaitForSeconds(waitTime);


        if(disappearTime != 0)
        {
            StartCoroutine(Disappear());
        }
        else
        {
            SetAlpha(0f);
        }
    }


    public IEnumerator Appear()
    {
        nowRoutine = true;

        float t = 0;
        while(t < appearTime)        
        {
            // With appearTime 0.5, at t = 0.25 the alpha is 0.5; after the loop, the alpha is set
            // to exactly 1.
            SetAlpha(t / appearTime);

            t += Time.deltaTime;
            yield return null;
        }

        SetAlpha(1f);

        nowRoutine = false;
    }


    public IEnumerator Disappear()
    {
        nowRoutine = true;

        float t = 0f;
        while(t < disappearTime)
        {
            
            SetAlpha(1f - (t / disappearTime));

            t += Time.deltaTime;
            yield return null;
        }
        
        SetAlpha(0f);

        nowRoutine = false;

        // The object is deactivated only at the end of an animated fade-out; the zero-time branch
        // above leaves it active.
        gameObject.SetActive(false);
    }


    public void SetAlpha(float _alpha)
    {
        // Keeps each element's RGB and replaces only alpha.
        for (int j = 0; j < images.Length; j++) 
            images[j].color = new Color(images[j].color.r, images[j].color.g, images[j].color.b, _alpha);
        for (int j = 0; j < texts.Length; j++) 
            texts[j].color = new Color(texts[j].color.r, texts[j].color.g, texts[j].color.b, _alpha);
    }
}
