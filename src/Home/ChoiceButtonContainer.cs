/*
 * Keeps a single chosen button by dechoosing the old one before choosing the new one. It also
 * offers a coroutine that eases every category scroll view back to its top.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace Home
{
    public abstract class ChoiceButtonContainer : MonoBehaviour
    {
        [SerializeField] protected ScrollRect[] categoryScrolls = null;

        protected ChoiceButton nowButton = null;

        /// <summary>
        /// Passing null just clears the current choice.
        /// </summary>
        public virtual void ChoiceButton(ChoiceButton _button)
        {
            if(nowButton != null) nowButton.Dechoice();
            this.nowButton = _button;
            if (nowButton != null) nowButton.Choice();
        }

        public IEnumerator ScrollMove()
        {
            float t = 0.0f;

            // Each frame covers 60% of the remaining distance to the top (1), for about 0.3
            // seconds, so a position of 0 becomes 0.6 and then 0.84.
            while (t < 0.3f)
            {
                for (int i = 0; i < categoryScrolls.Length; i++)
                {
                    categoryScrolls[i].verticalNormalizedPosition = Mathf.Lerp(categoryScrolls[i].verticalNormalizedPosition, 1.0f, 0.6f);
                }
                t += Time.deltaTime;

                yield return null;
            }
        }
    }
}
