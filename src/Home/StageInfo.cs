/*
 * Fills a home-screen stage summary: stage icons, a "STAGE n" title and a progress bar out of 50
 * stages. All three read the current stage minus one, which counts cleared stages. The bar width
 * is eased toward its target by a coroutine, scaled against the full width captured in Awake.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;

namespace Home
{
    public class StageInfo : MonoBehaviour
    {
        [Header("Icon")]
        [SerializeField]
        private Sprite[] stageIconSprite;
        [SerializeField]
        private Image[] stageIconImage;

        [Header("Tittle")]
        [SerializeField]
        private Text stageText;

        [Header("ProgressBar")]
        [SerializeField]
        private Image progressFill;
        float maxFill;
        [SerializeField]
        private Text progressText;


        void Awake()
        {
            // Captures the full bar width once, before any resizing, so it can serve as the 100%
            // reference.
            maxFill = progressFill.rectTransform.rect.width;
        }

        void Start()
        {
            Init();
        }

        public void Init()
        {
            int l_stage = StageDataContainer.GetNowStage() - 1;
            for (int i = 0; i < stageIconImage.Length; i++)
            {
                stageIconImage[i].sprite = stageIconSprite[i];
                // Icons from index l_stage onward are dimmed. For example, at current stage 4,
                // l_stage is 3, icons 0–2 keep their colour and icons 3 and later turn dark grey.
                if (l_stage < i + 1)
                {
                    stageIconImage[i].color = new Color(0.3f, 0.3f, 0.3f, 1);
                }
            }
            stageText.text = "STAGE " + l_stage;
            progressText.text = "(" + ((StageDataContainer.GetNowStage() - 1) + "/" + 50) + ")";
            SetFill();
        }

        public void SetFill()
        {
            // The width is proportional to cleared stages out of 50. At current stage 26, 25 / 50
            // gives half of maxFill.
            float l_width = (StageDataContainer.GetNowStage() - 1) / 50.0f * maxFill;

            StartCoroutine(SetFillRoutine(l_width));
        }

        /// <summary>
        /// Each frame, the bar closes 60% of its remaining gap to _width: from 0 toward 100 it goes
        /// 60, 84, 93.6 and so on. The loop ends after about one second of accumulated deltaTime.
        /// </summary>
        public IEnumerator SetFillRoutine(float _width)
        {
            float t = 0;
            while (t < 1)
            {
                progressFill.rectTransform.sizeDelta = new Vector2(Mathf.Lerp(progressFill.rectTransform.rect.width, _width, 0.6f), progressFill.rectTransform.rect.height);
                t += Time.deltaTime;
                yield return null;
            }
        }
    }
}
