/*
 * Fills an XP bar and its percentage label from LepieXP once, at Start.
 */
using System.Collections;
using System.Collections.Generic;
using Percent;
using Percent.Event;
using UnityEngine;
using UnityEngine.UI;

public class UI_XpBar : MonoBehaviour
{
    [SerializeField] private Image xpBarImage;
    [SerializeField] private Text percentageText;
    [SerializeField] private Vector2[] textActiceRect;

    private void Start() 
    {
        StartCoroutine(InitXpBar());
    }


    public IEnumerator InitXpBar()
    {
        LepieXP xpInstance = LepieXP.Instance;
        float goalPercentage = (float)xpInstance.NowXp / (float)xpInstance.MaxXp;
        // Eases the fill by 40% of the gap per frame until within 0.05 of the goal, then sets it:
        // for goal 0.5 from 0 it goes 0.2, 0.32, 0.392, 0.4352, 0.46112, then 0.5. A goal below
        // the current fill skips the loop.
        while(xpBarImage.fillAmount + 0.05f < goalPercentage)
        {
            xpBarImage.fillAmount = Mathf.Lerp(xpBarImage.fillAmount, goalPercentage, 0.4f);

            SetPercentageText();

            yield return null;
        }

        xpBarImage.fillAmount = goalPercentage;
        SetPercentageText();
    }

    public void SetPercentageText()
    {
        // Needs at least two entries; a full bar places the label at entry 0, an empty one at
        // entry 1.
        percentageText.transform.localPosition = Vector2.Lerp(textActiceRect[0], textActiceRect[1], 1f - xpBarImage.fillAmount);
        // Truncates, so a fill of 0.999 shows 99%.
        percentageText.text = ((int)(xpBarImage.fillAmount * 100f)).ToString() + "%";
    }
}
