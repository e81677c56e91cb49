/*
 * Shows a stage's bonus reward. It clears the panel when the stage has no bonus; otherwise it
 * writes the effect text and looks up the name and icon of the rewarded costume or dance in the
 * current language.
 */
using UnityEngine;
using UnityEngine.UI;

public class StageChoiceIndex : MonoBehaviour
{
    [SerializeField]
    private Text bonusNameText;
    [SerializeField]
    private Image bonusIcon;
    [SerializeField]
    private Text bonusEffectText;

    private DressData dressDataTemp;
    private DanceData danceDataTemp;

    public void SetIndex(EnemyData _data)
    {
        // A bonus_num of 0 means the stage has no bonus, so all three fields are blanked and
        // nothing is looked up.
        if (_data.bonus_num == 0)
        {
            bonusEffectText.text = string.Empty;
            bonusIcon.sprite = null;
            bonusNameText.text = string.Empty;
            return;
        }
        else
        {
            bonusEffectText.text = "+" + _data.bonus_effect;
        }

        // Only "Costume" and "Dance" are handled. Any other kind updates the effect text but
        // leaves the name and icon from the previous stage.
        switch (_data.bonus_kind)
        {
            case "Costume":
                dressDataTemp = DressDataContainer.SearchDress(_data.bonus_num);
                if (LanguageContainer.NowLanguage == E_Language.Korea)
                {
                    bonusNameText.text = dressDataTemp.name_k;
                }
                else
                {
                    bonusNameText.text = dressDataTemp.name_e;
                }

                // The costume number's range picks the slot: below 250 hat, below 500 cloth, below
                // 750 shoes, below 1000 accessory; for example, 320 is cloth. A number of 1000 or
                // more leaves the icon unchanged.
                if(dressDataTemp.num < 250)
                {
                    bonusIcon.sprite = IconContainer.GetDressIcon(E_Dress.hat, dressDataTemp.num);
                }
                else if (dressDataTemp.num < 500)
                {
                    bonusIcon.sprite = IconContainer.GetDressIcon(E_Dress.cloth, dressDataTemp.num);
                }
                else if (dressDataTemp.num < 750)
                {
                    bonusIcon.sprite = IconContainer.GetDressIcon(E_Dress.shoes, dressDataTemp.num);
                }
                else if (dressDataTemp.num < 1000)
                {
                    bonusIcon.sprite = IconContainer.GetDressIcon(E_Dress.acc, dressDataTemp.num);
                }

                break;
            case "Dance":
                danceDataTemp = DanceDataContainer.SearchDance(_data.bonus_num);
                if (LanguageContainer.NowLanguage == E_Language.Korea)
                {
                    bonusNameText.text = danceDataTemp.name_k;
                }
                else
                {
                    bonusNameText.text = danceDataTemp.name_e;
                }
                bonusIcon.sprite = IconContainer.GetDanceIcon(danceDataTemp.num);

                break;
        }
    }
}
