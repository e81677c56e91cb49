/*
 * Base class for the home-screen list buttons. Awake reads the button's integer value from its
 * GameObject name, and Start sets its icon through the subclass. A click raises ChoiceEvent, asks
 * the container to make this button the current choice only while it is interactive, and then
 * plays a touch sound. Choice and Dechoice switch the highlight, while ActiveButton and
 * InacticeButton switch a grey tint and whether the button can be chosen.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

namespace Home
{
    public abstract class ChoiceButton : MonoBehaviour , IPointerClickHandler
    {
        [SerializeField] protected ChoiceButtonContainer choiceButtonContainer = null;
        [SerializeField] protected Button choiceButton = null;
        [SerializeField] protected Text buttonName = null;
        protected LanguageTransText buttonNameTransText = null;
        [SerializeField] protected Image outLine = null;
        [SerializeField] protected Image buttonIcon = null;
        [SerializeField] protected Image choicedImage = null;
        protected Boolean interactive = true;
        /// <summary>
        /// Parsed from the GameObject name, so a button named "1003" has value 1003 and a
        /// non-numeric name gives 0.
        /// </summary>
        protected int buttonValue = 0;

        public Text ButtonName
        {
            get { return buttonName; }
        }
        public int ButtonValue
        {
            get { return buttonValue; }
        }

        public event Action ChoiceEvent = null;

        public void Awake()
        {
            SetButtonValue();
        }
        public void Start()
        {
            SetButtonIcon();
        }
        public virtual void SetButtonValue()
        {
            if (!Int32.TryParse(this.gameObject.name, out this.buttonValue))
            {
                this.buttonValue = 0;
            }
        }
        public abstract void SetButtonIcon();

        public virtual void Choice()
        {
            // Choice only enlarges the outline and leaves its colour alone; Dechoice puts both the
            // colour and the scale back.
            this.outLine.transform.localScale = Vector3.one * 1.1f;
            this.choicedImage.gameObject.SetActive(true);
        }
        public virtual void Dechoice()
        {
            this.outLine.color = Color.white;
            this.outLine.transform.localScale = Vector3.one;
            this.choicedImage.gameObject.SetActive(false);
        }
        //비활성화시 회색
        public virtual void InacticeButton()
        {
            // GetComponentInChildren checks the object itself first, so this tints the outline's
            // own Image.
            this.outLine.GetComponentInChildren<Image>().color = new Color(0.7f, 0.7f, 0.7f, 1f);
            interactive = false;
        }
        public virtual void ActiveButton()
        {
            this.outLine.GetComponentInChildren<Image>().color = Color.white;
            interactive = true;
        }
        public void OnPointerClick(PointerEventData eventData)
        {
            // Fires before the interactive check, so subscribers also hear clicks on locked
            // buttons.
            if (ChoiceEvent != null) ChoiceEvent();
            if (this.interactive)
            {
                this.choiceButtonContainer.ChoiceButton(this);
            }

            SoundControl.PlaySound(E_SoundType.ButtonTouch);
        }
    }
}
