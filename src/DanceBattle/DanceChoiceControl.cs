/*
 * Builds the dance choice panel from a ten-slot deck and tracks up to three chosen dance values in
 * order. Start loads the deck from PlayerPrefs, with missing slots read as -1, and sorts it. It
 * then creates a UI_DanceChoice button at the same index as each real dance. Buttons call
 * ChoiceDance and DeChoiceDance, which update choiceDanceNums, the icon strip and the start
 * button. Both raise ChangeChoiceDanceNumEvent so subscribed buttons can show their order number.
 * Lock and ResetChoice disable buttons whose values are in lockValue, and MyTurn and EnemyTurn
 * switch the panel between active and waiting looks.
 */
using UnityEngine;
using UnityEngine.UI;

namespace DanceBattle
{
    public class DanceChoiceControl : MonoBehaviour
    {
        [Header("Dance Button")]

        [SerializeField]
        UI_DanceChoice danceChoiceButtonOrigin;

        [SerializeField]
        Transform danceCoiceButtonParent;

        [Header("Dance Start Button")]

        [SerializeField]
        Button danceButton;

        [SerializeField]
        Text danceButtonText;

        [Header("Other")]

        [SerializeField]
        Animator danceChoiceAnimator;

        [SerializeField]
        ChoicedDanceIcon choicedDanceIcon;

        [SerializeField]
        Image danceIconsBackground;

        /// <summary>
        /// Index i matches danceList[i]; the entry stays null where that deck slot is -1.
        /// </summary>
        UI_DanceChoice[] danceChoiceButtons = new UI_DanceChoice[10];
        /// <summary>
        /// Filled front to back with -1 marking an empty slot. DeChoiceDance compacts it, so filled
        /// entries stay contiguous at the front.
        /// </summary>
        int[] choiceDanceNums = new int[3] { -1, -1, -1 };

        /// <summary>
        /// Static and shared, and also read by DanceBattleControl.GetRandomDance. Start overwrites
        /// these initial values with the saved deck and then sorts them.
        /// </summary>
        static int[] danceList = new int[10] { 201, 202, 203, 205, 207, 208, 209, 210, 211, 212 };

        public static int[] DanceList { get { return danceList; } }

        public int[] ChoiceDanceNums { get { return choiceDanceNums; } }

        /// <summary>
        /// Repeats the three picks twice using i % 3. For example, {201, 205, 207} becomes {201,
        /// 205, 207, 201, 205, 207}, and empty slots repeat as -1.
        /// </summary>
        public int[] ChoiceDanceNums_Index_6
        {
            get
            {
                int[] danceNumList = new int[6];

                for(int i = 0; i < danceNumList.Length; ++i)
                {
                    danceNumList[i] = choiceDanceNums[i % 3];
                }

                return danceNumList;
            }
        }

        /// <summary>
        /// Dance values that cannot be picked. Lock stores a clone, so later edits to the caller's
        /// array do not change it.
        /// </summary>
        int[] lockValue = new int[3];

        public int[] LockValue { get { return lockValue; } }

        /// <summary>
        /// Returns the index of the first -1, which equals the number of picks because entries are
        /// contiguous. {201, -1, -1} gives 1, and a full array gives 3.
        /// </summary>
        public int choiceCount
        {
            get
            {
                for(int i = 0; i < choiceDanceNums.Length; ++i)
                {
                    if (choiceDanceNums[i] == -1)
                        return i;
                }

                return 3;
            }
        }

        /// <summary>
        /// Each existing button whose value appears in _value is locked. The break stops the inner
        /// search after the first match.
        /// </summary>
        public void Lock(int[] _value)
        {
            lockValue = (int[])_value.Clone();
            for (int i = 0; i < danceChoiceButtons.Length; ++i)
            {
                if (danceChoiceButtons[i] == null)
                    continue;

                for(int j = 0; j < _value.Length; ++j)
                {
                    if (danceChoiceButtons[i].DanceValue == _value[j])
                    {
                        danceChoiceButtons[i].Lock();
                        break;
                    }
                }
            }
        }

        public void InitDanceList_TEST()
        {
            for (int i = 0; i < danceList.Length; ++i)
            {
                // Reads key "DanceDeck_" + i, with -1 standing for an unset slot.
                danceList[i] = PlayerPrefs.GetInt("DanceDeck_" + i, -1);
            }
        }

        private void Start()
        {
            InitDanceList_TEST();

            // An ascending sort puts every -1 first, so buttons are created in ascending
            // dance-value order after any empty slots.
            System.Array.Sort(danceList);

            for (int i = 0; i < danceChoiceButtons.Length; ++i)
            {
                if (danceList[i] != -1)
                {
                    danceChoiceButtons[i] = Instantiate(danceChoiceButtonOrigin, danceCoiceButtonParent);
                    danceChoiceButtons[i].Init(this, danceList[i]);
                }
            }
        }

        public event System.Action<int[]> ChangeChoiceDanceNumEvent;

        public void AppearDanceChoice()
        {

            danceChoiceAnimator.SetTrigger("Appear");
        }

        public void DisappearDanceChoice()
        {
            danceChoiceAnimator.SetTrigger("Disappear");
        }

        public void ChoiceDance(int _num)
        {
            // Calls made once all three slots are full are ignored.
            if (choiceDanceNums[2] != -1)
                return;

            for (int i = 0; i < choiceDanceNums.Length; ++i)
            {
                if (choiceDanceNums[i] == -1)
                {
                    choiceDanceNums[i] = _num;
                    break;
                }
            }

            choicedDanceIcon.SetChoiceDanceIcons(choiceDanceNums);
            // There is no null check here. When called from UI_DanceChoice.Choice, that card
            // subscribes first, so the event has a handler.
            ChangeChoiceDanceNumEvent(choiceDanceNums);

            // The start button becomes usable only once the third slot is filled.
            if (choiceDanceNums[2] != -1)
            {
                danceButton.interactable = true;
            }
        }

        /// <summary>
        /// Clears every slot holding _num, then two bubble passes shift the remaining values left.
        /// Removing 201 from {201, 205, 207} gives {-1, 205, 207}, then {205, -1, 207} after the
        /// first pass, then {205, 207, -1} after the second.
        /// </summary>
        public void DeChoiceDance(int _num)
        {
            for (int i = 0; i < choiceDanceNums.Length; ++i)
            {
                if (choiceDanceNums[i] == _num)
                {
                    choiceDanceNums[i] = -1;
                }
            }

            for (int j = 0; j < 2; ++j)
            {
                for (int i = 2; i > 0; --i)
                {
                    if (choiceDanceNums[i - 1] == -1 && choiceDanceNums[i] != -1)
                    {
                        choiceDanceNums[i - 1] = choiceDanceNums[i];
                        choiceDanceNums[i] = -1;
                    }
                }
            }


            if (ChangeChoiceDanceNumEvent != null)
                ChangeChoiceDanceNumEvent(choiceDanceNums);

            // At least one slot is now empty, so starting is blocked again.
            danceButton.interactable = false;

            choicedDanceIcon.SetChoiceDanceIcons(choiceDanceNums);
        }

        /// <summary>
        /// DeChoice on every button unsubscribes it, empties choiceDanceNums and sets each button
        /// interactable. Re-locking must therefore come after it, or locked dances would become
        /// selectable.
        /// </summary>
        public void ResetChoice()
        {
            for (int i = 0; i < danceChoiceButtons.Length; ++i)
            {
                if (danceChoiceButtons[i] != null)
                {
                    danceChoiceButtons[i].DeChoice();
                }
            }

            for (int i = 0; i < danceChoiceButtons.Length; ++i)
            {
                if (danceChoiceButtons[i] == null)
                    continue;

                for (int j = 0; j < lockValue.Length; ++j)
                {
                    if (danceChoiceButtons[i].DanceValue == lockValue[j])
                    {
                        danceChoiceButtons[i].Lock();
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Clears the picks directly without raising ChangeChoiceDanceNumEvent, so the buttons
        /// reset their own labels in MyTurn.
        /// </summary>
        public void MyTurn()
        {
            danceButtonText.text = "춤 가즈아~";
            danceButton.interactable = false;
            // Channel values are written as 0–255 bytes scaled to Unity's 0–1 range.
            danceIconsBackground.color = new Color(41 / 255f, 186 / 255f, 1);

            for (int i = 0; i < danceChoiceButtons.Length; ++i)
            {
                if (danceChoiceButtons[i] != null)
                    danceChoiceButtons[i].MyTurn();
            }

            for(int i = 0; i < choiceDanceNums.Length; ++i)
            {
                choiceDanceNums[i] = -1;
            }
        }

        /// <summary>
        /// Unlike MyTurn, this leaves choiceDanceNums as it is and only disables the buttons and
        /// greys the panel.
        /// </summary>
        public void EnemyTurn()
        {
            danceButtonText.text = "상대방 차례 에요 8^8";
            danceButton.interactable = false;
            danceIconsBackground.color = new Color(116 / 255f, 116 / 255f, 116 / 255f);

            for (int i = 0; i < danceChoiceButtons.Length; ++i)
            {
                if (danceChoiceButtons[i] != null)
                    danceChoiceButtons[i].EnemyTurn();
            }
        }
    }
}
