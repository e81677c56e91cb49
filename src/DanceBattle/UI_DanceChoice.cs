/*
 * Drives one selectable dance card in the choice panel. Init fills the score, localized name, star
 * count and icon from the data containers and binds the card to its DanceChoiceControl. Choice
 * subscribes SetChoiceNum to the control's change event before calling ChoiceDance, so the card
 * receives its own order number and is renumbered when others are removed. DeChoice undoes both
 * steps. Lock, MyTurn and EnemyTurn change only visuals and interactability.
 */
using UnityEngine;
using UnityEngine.UI;

namespace DanceBattle
{
    public class UI_DanceChoice : MonoBehaviour
    {
        [Header("Button")]

        [Header("Button Element")]
        [SerializeField]
        Button button;

        [SerializeField]
        Button deChoiceButton;

        [Header("Image")]

        [SerializeField]
        Image danceIcon;

        [SerializeField]
        Image enemyChoice;

        [SerializeField]
        Image lockBack;

        [Header("Text")]

        [SerializeField]
        Text name;

        [SerializeField]
        Text choiceNumText;

        [SerializeField]
        Text scoreText;

        [Header("Other")]
        [SerializeField]
        UI_Stars ui_Stars;

        [SerializeField]
        Toggle toggle;

        [SerializeField]
        int danceValue;

        public int DanceValue { get { return danceValue; } }

        [Header("Rock")]

        [SerializeField]
        Image lockIcon;

        [Header("Out")]

        [SerializeField]
        DanceChoiceControl danceChoiceControl;

        /// <summary>
        /// Set by Lock; nothing in this class sets it back to false.
        /// </summary>
        bool isLock = false;

        /// <summary>
        /// Inside this class, name is the serialized Text field declared above, which hides the
        /// inherited object name.
        /// </summary>
        public void Init(DanceChoiceControl _danceChoiceControl, int _danceValue)
        {
            DanceData danceData = DanceDataContainer.SearchDance(_danceValue);

            scoreText.text = danceData.score.ToString();

            if (LanguageContainer.NowLanguage == E_Language.Korea)
                name.text = danceData.name_k;
            else
                name.text = danceData.name_e;

            // Integer division gives the star count, so 201 / 100 + 1 = 3 stars.
            ui_Stars.SetStarCount(_danceValue / 100 + 1);

            danceValue = _danceValue;
            danceIcon.sprite = IconContainer.GetDanceIcon(_danceValue);
            danceChoiceControl = _danceChoiceControl;
        }

        /// <summary>
        /// Shows this card's 1-based position. With {205, 201, -1} and danceValue 201 the text
        /// becomes "2"; if the value is absent, the text is left unchanged.
        /// </summary>
        public void SetChoiceNum(int[] _controlIndex)
        {
            for (int i = 0; i < _controlIndex.Length; ++i)
            {
                if (_controlIndex[i] == danceValue)
                {
                    choiceNumText.text = (i + 1).ToString();
                }
            }
        }

        public void Lock()
        {
            isLock = true;
            lockIcon.gameObject.SetActive(true);
            choiceNumText.gameObject.SetActive(false);
            button.interactable = false;
            Debug.Log(button.interactable);
            lockBack.gameObject.SetActive(true);
        }

        public void Choice()
        {
            if (isLock) return;

            // choiceCount reaches 3 once every slot is filled, so a fourth pick is refused here.
            if (danceChoiceControl.choiceCount >= 3) return;

            // Subscribing before ChoiceDance lets the event raised inside it reach this card and
            // set its number.
            danceChoiceControl.ChangeChoiceDanceNumEvent += SetChoiceNum;
            danceChoiceControl.ChoiceDance(danceValue);
            button.interactable = false;
            deChoiceButton.gameObject.SetActive(true);
            toggle.isOn = true;

            name.color = Color.white;

            choiceNumText.color = Color.white;

            ui_Stars.SetStarColor(Color.white);

            SoundControl.PlaySound(E_SoundType.ButtonTouch);
        }

        public void DeChoice()
        {
            // Unsubscribing first keeps the event raised inside DeChoiceDance from writing a
            // number onto this card. Its label is reset to the localized choice text below.
            danceChoiceControl.ChangeChoiceDanceNumEvent -= SetChoiceNum;
            danceChoiceControl.DeChoiceDance(danceValue);
            button.interactable = true;
            deChoiceButton.gameObject.SetActive(false);
            toggle.isOn = false;

            name.color = Color.black;

            choiceNumText.color = Color.black;
            if (LanguageContainer.NowLanguage == E_Language.Korea)
                choiceNumText.text = "선택";
            else
                choiceNumText.text = "Choice";

            ui_Stars.SetStarColor(Color.black);

            SoundControl.PlaySound(E_SoundType.ButtonTouch);
        }

        /// <summary>
        /// Resets visuals and re-enables the button; the event subscription and isLock are left
        /// unchanged.
        /// </summary>
        public void MyTurn()
        {
            button.interactable = true;
            enemyChoice.gameObject.SetActive(false);
            deChoiceButton.gameObject.SetActive(false);
            toggle.isOn = false;

            name.color = Color.black;

            choiceNumText.color = Color.black;
            if (LanguageContainer.NowLanguage == E_Language.Korea)
                choiceNumText.text = "선택";
            else
                choiceNumText.text = "Choice";

            ui_Stars.SetStarColor(Color.black);
        }

        /// <summary>
        /// Shows the enemyChoice overlay and blocks input while the other side picks.
        /// </summary>
        public void EnemyTurn()
        {
            button.interactable = false;
            enemyChoice.gameObject.SetActive(true);
            deChoiceButton.gameObject.SetActive(false);
            toggle.isOn = false;

            name.color = Color.black;

            choiceNumText.color = Color.black;
            if (LanguageContainer.NowLanguage == E_Language.Korea)
                choiceNumText.text = "선택";
            else
                choiceNumText.text = "Choice";

            ui_Stars.SetStarColor(Color.black);
        }
    }
}
