/*
 * Fills the failed-round panel each time it is enabled: it shows the three drawn dances' icons,
 * translated names and stars, then animates per-pattern progress bars and marks each pattern CLEAR
 * or FAIL. It needs DanceSoloControl.SoloDanceNum and the rhythm game's pattern progress to be
 * ready before activation.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SoloResult_Fail : MonoBehaviour
{
    [SerializeField] DanceSoloControl danceSoloControl;
    [SerializeField] NewRhythmControl rhytymGameControl;
    [SerializeField] Image[] progressBar;
    [SerializeField] Image[] iconFill;
    [SerializeField] Text[] clearText;

    [Header("DanceData")]
    [SerializeField] Image[] danceIcon;
    [SerializeField] Text[] danceName;
    LanguageTransText[] danceTransText;
    [SerializeField] UI_Stars[] uI_Stars;

    [Header("AWA")]
    [SerializeField] Text percentageText;
    void OnEnable()
    {
        Init();
        StartCoroutine(ProgressFill());
    }

    public void Init()
    {
        danceTransText = new LanguageTransText[3];
        DanceData daanceData;
        int count = danceTransText.Length;

        for (int looper = 0; looper < count; looper++)
        {
            daanceData = DanceDataContainer.SearchDance(danceSoloControl.SoloDanceNum[looper]);
            danceIcon[looper].sprite = IconContainer.GetDanceIcon(daanceData.num);
            danceTransText[looper] = new LanguageTransText(danceName[looper], daanceData.name_k, daanceData.name_e);
            uI_Stars[looper].SetStarCount(daanceData.star);
        }
    }


    public IEnumerator ProgressFill()
    {
        float[] progress = rhytymGameControl.GetPatternPogress();
        float percentage = 0;

        for (int i = 0; i < progress.Length; i++)
        {
            // Each pattern counts at 30%: progress 1, 1 and 0.5 sum to 2.5, and times 0.3 that
            // gives 0.75, shown as 75%.
            percentage += progress[i] * 0.3f;
        }
        percentageText.text = ((int)(percentage * 100)).ToString() + "%";

        float timer = 0;

        // Every pattern starts as FAIL; only those reached below are switched to CLEAR.
        for (int i = 0; i < iconFill.Length; i++)
        {
            Fail(i);
        }

        yield return new WaitForSeconds(0.5f);
        // Bars animate only when the first pattern was fully completed; otherwise everything stays
        // FAIL.
        if (progress[0] == 1)
        {
            Clear(0);
            yield return new WaitForSeconds(0.5f);

            // Bar i - 1 shows pattern i, so progress needs one more entry than there are bars.
            for (int i = 1; i < progressBar.Length + 1; i++)
            {
                timer = 0;
                // The bar fills at one unit per second for progress[i] seconds, so 0.6 stops near
                // 0.6; bars fill one after another.
                while (timer < progress[i])
                {
                    progressBar[i - 1].fillAmount = Mathf.Lerp(0, 1, timer);
                    yield return null;
                    timer += Time.deltaTime;

                    // Only a fully completed pattern turns CLEAR, once its bar is nearly full.
                    if (timer >= 0.98f && progress[i] == 1)
                    {
                        Clear(i);
                    }
                }
            }
        }
    }


    public void Clear(int _index)
    {
        iconFill[_index].color = new Color(0.16078432f, 0.7294118f, 1);
        clearText[_index].color = new Color(0.16078432f, 0.7294118f, 1);
        clearText[_index].text = "CLEAR";
    }
    public void Fail(int _index)
    {
        iconFill[_index].color = new Color(0.45490196f, 0.45490196f, 0.45490196f);
        clearText[_index].color = new Color(0.45490196f, 0.45490196f, 0.45490196f);
        clearText[_index].text = "FAIL";
    }
}
