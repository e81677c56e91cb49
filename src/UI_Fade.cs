/*
 * Drives one overlay image's alpha either instantly (Fade, Close) or eased over time (SetFade).
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UI_Fade : MonoBehaviour
{
    [SerializeField] private Image fadeImage;

    [SerializeField] private float time = 1;
    [SerializeField] private float speed = 0.6f;

    public void Fade(float _opacity)
    {
        // The overlay starts catching clicks while faded; Close releases them.
        fadeImage.raycastTarget = true;
        fadeImage.color = new Color(fadeImage.color.r, fadeImage.color.g, fadeImage.color.b, _opacity);
    }

    public void Close()
    {
        fadeImage.raycastTarget = false;
        // Color.clear also zeroes RGB, so a later Fade or SetFade shows black at the given alpha.
        fadeImage.color = Color.clear;
    }

    public void SetFade(float _alpha)
    {
        StartCoroutine(SetFadeRoutine(_alpha));
    }

    public IEnumerator SetFadeRoutine(float _alpha)
    {
        float t = 0;

        while(t < time)
        {
            // Each frame moves a fixed fraction speed of the remaining gap: from 0 toward 1 with
            // 0.6, alpha goes 0.6, 0.84, 0.936. After time seconds the target is set exactly.
            fadeImage.color = new Color(fadeImage.color.r, fadeImage.color.g, fadeImage.color.b, Mathf.Lerp(fadeImage.color.a, _alpha, speed));
            
            t += Time.deltaTime;
            yield return null;
        }

        fadeImage.color = new Color(fadeImage.color.r, fadeImage.color.g, fadeImage.color.b, _alpha);
    }
}
