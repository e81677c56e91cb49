/*
 * A dress container that keeps one chosen button for each slot instead of the base single choice.
 * Choosing a button dresses the character through that slot's spawner, dechooses the slot's
 * previous button and highlights the new one. Start opens the first scroll tag.
 */
using UnityEngine;

namespace Home
{
    public class DressChoiceButtonContainer : ChoiceButtonContainer
    {
        [SerializeField] private LepieCostumeSpawner[] lepieCostumeSpawners = null;
        [SerializeField] private UI_ScrollTagList uI_ScrollTagList = null;

        /// <summary>
        /// One entry per slot, indexed by E_Dress.
        /// </summary>
        private DressChoiceButton[] nowDressChoiceButtons = new DressChoiceButton[4];

        public void Start()
        {
            uI_ScrollTagList.TagOn(0);
        }

        /// <summary>
        /// Uses only the base single choice and leaves the slot array and spawners alone.
        /// </summary>
        public void ChoiceButton(DressChoiceButton _button)
        {
            base.ChoiceButton(_button);
        }

        public void ChoiceButton(E_Dress _e_Dress, DressChoiceButton _button)
        {
            // The spawner is picked by the button's own slot while the array uses _e_Dress; the
            // callers here pass the same slot for both.
            lepieCostumeSpawners[(int)_button.Get_E_Dress].SetHomeCostume(_button.Get_E_Dress, _button.ButtonValue);

            if(nowDressChoiceButtons[(int)_e_Dress] != null)
            {
                this.nowDressChoiceButtons[(int)_e_Dress].Dechoice();
            }
            this.nowDressChoiceButtons[(int)_e_Dress] = _button;

            this.nowDressChoiceButtons[(int)_e_Dress] = _button;
            if (nowDressChoiceButtons[(int)_e_Dress] != null) this.nowDressChoiceButtons[(int)_e_Dress].Choice();
        }
    }
}
