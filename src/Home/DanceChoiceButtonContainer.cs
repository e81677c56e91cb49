/*
 * The dance-list container. When it is enabled and when it starts, it opens the scroll tag for the
 * star rating of the current home dance, or star 1 when there is none. Choosing a button updates
 * the selection, sets up the practice button and tells LepieDanceTest to show that dance at home.
 * Practice then loads the practice scene with the chosen value, and ShowDanceIndex opens the
 * detail popup for the chosen button.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

namespace Home
{
    public class DanceChoiceButtonContainer : ChoiceButtonContainer
    {
        [SerializeField] private LepieDanceTest lepieDance = null;
        [SerializeField] private Button practiceButton = null;
        [SerializeField] private DanceIndexPopup danceIndexPopup = null;
        [SerializeField] private UI_ScrollTagList uI_ScrollTagList = null;
        [SerializeField] private DanceCollectUI danceCollectUI = null;

        /// <summary>
        /// Remembers the last state so the bounce plays only when the practice button goes from
        /// disabled to enabled.
        /// </summary>
        private bool beforePracticeActive = false;
        /// <summary>
        /// Always holds the same button as the base nowButton, because both are set in
        /// ChoiceButton.
        /// </summary>
        private ChoiceButton nowDanceChoiceButton = null;

        private void OnEnable()
        {
            SetChoiceDanceFage();
        }

        private void Start()
        {
            SetChoiceDanceFage();
        }

        public void SetChoiceDanceFage()
        {
            int star;
            if (LepieDanceTest.GetHomeDanceValue == 0)
            {
                star = 1;
            }
            else
            {
                star = DanceDataContainer.SearchDance(LepieDanceTest.GetHomeDanceValue).star;
            }
            
            // Tags are zero-based, so a 3-star dance opens tag 2.
            uI_ScrollTagList.TagOn(star - 1);
        }

        public override void ChoiceButton(ChoiceButton _button)
        {
            base.ChoiceButton(_button);

            this.nowDanceChoiceButton = _button;

            SetPracticeButton(_button.ButtonValue);
            lepieDance.HomeDance(_button.ButtonValue);
        }

        public void SetPracticeButton(int _buttonValue)
        {
            // Value 0 is the empty choice and cannot be practised.
            if(_buttonValue == 0)
            {
                practiceButton.interactable = false;
                this.beforePracticeActive = false;
            }
            else
            {
                if (!beforePracticeActive)
                {
                    practiceButton.GetComponent<UI_BBoing>().Bboing();
                }
                practiceButton.interactable = true;
                this.beforePracticeActive = true;
            }
        }

        public void Practice()
        {
            // Assumes a button was chosen earlier; nowButton is set only through ChoiceButton.
            DancePracticeControl.PracticeDance = this.nowButton.ButtonValue;

            SceneManager.LoadScene("DancePractice");
        }

        public void ShowDanceIndex()
        {
            danceIndexPopup.OpenPopup(this.nowDanceChoiceButton.GetComponent<DanceChoiceButton>());
        }
    }
}
