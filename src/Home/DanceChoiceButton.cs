/*
 * A dance-list button. In Start it subscribes CheckInApp to ChoiceEvent and selects itself when
 * its value equals the current home dance. It then fills its localized name and score from the
 * dance data and applies its owned or locked state. A dance that is not owned is grey and cannot
 * be chosen, but its clicks still reach CheckInApp, which opens the dance purchase screen when a
 * ToInApp is set. The static getDance marks one newly obtained dance so that its icon shows once.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Home
{
    public class DanceChoiceButton : ChoiceButton
    {
        [SerializeField] private E_Star e_Star;
        [SerializeField] Text score = null;
        [SerializeField] GameObject getIcon = null;

        [SerializeField] GameObject inappText = null;
        [SerializeField] GameObject inappIcon = null;
        [SerializeField] private ToInApp toInApp = null;

        /// <summary>
        /// -1 means no new dance; the first button whose value matches shows the icon and resets
        /// this to -1.
        /// </summary>
        public static int getDance = -1;
        public E_Star Get_E_Star
        {
            get { return e_Star; }
        }

        public new void Start()
        {
            base.Start();

            ChoiceEvent += CheckInApp;

            // Runs after base.Start, so the icon is already set when the button may be selected
            // here.
            if (LepieDanceTest.GetHomeDanceValue == buttonValue) choiceButtonContainer.ChoiceButton(this);
            buttonNameTransText = new LanguageTransText(buttonName, DanceDataContainer.SearchDance(buttonValue).name_k, DanceDataContainer.SearchDance(buttonValue).name_e);

            CheckDanceBought();

            score.text = DanceDataContainer.SearchDance(buttonValue).score.ToString();

            if(buttonValue == getDance)
            {
                getIcon.SetActive(true);
                getDance = -1;
            }
            else
            {
                getIcon.SetActive(false);
            }
        }
        public override void SetButtonIcon()
        {
            this.buttonIcon.sprite = IconContainer.GetDanceIcon(buttonValue);
        }
        public void CheckDanceBought()
        {
            // Value 0 is the "no dance" entry and keeps its default active state.
            if (buttonValue == 0) return;

            if (DanceBoughtData.GetHadDance(this.buttonValue))
            {
                this.ActiveButton();

                inappText.SetActive(false);
                inappIcon.gameObject.SetActive(true);
                score.gameObject.SetActive(true);
            }
            else
            {
                this.InacticeButton();

                // Only values above 1000 switch to the purchase label and hide the score; any
                // other locked dance is just greyed.
                if(buttonValue > 1000) 
                {
                    inappText.SetActive(true);
                    score.gameObject.SetActive(false);
                    inappIcon.gameObject.SetActive(false);
                }
            }
        }

        public void CheckInApp()
        {
            Debug.Log("?SA#R");
            // interactive is false exactly when InacticeButton last ran, meaning the dance is not
            // owned.
            if (!interactive && toInApp != null) toInApp.ToDance();
        }
    }
}
