/*
 * Handles winning a dance card the player already owns. Init converts the duplicate into pears by
 * star rating, adds them at once and shows the icon, the amount and a localized explanation.
 * ToSolo hands off to SoloButton and passes ClosePopup as the callback for the case where no
 * ticket is left.
 */
using UnityEngine;
using UnityEngine.UI;

public class SoloGetHadDancePopup : AnimationPopup
{
    [SerializeField]
    private Image danceIcon;
    [SerializeField]
    private Text pearText;
    [SerializeField]
    private Text discript;
    private LanguageTransText discriptTransText;

    [SerializeField]
    private SoloButton soloButton;

    private int getPear;

    public void Init(int _danceValue)
    {
        DanceData danceData = DanceDataContainer.SearchDance(_danceValue);
        // Stars 1 to 5 pay 150, 310, 650, 1400 and 2950 pears. Any other star value leaves getPear
        // at its previous value, which is 0 on first use.
        switch (danceData.star)
        {
            case 1:
                getPear = 150;
                break;
            case 2:
                getPear = 310;
                break;
            case 3:
                getPear = 650;
                break;
            case 4:
                getPear = 1400;
                break;
            case 5:
                getPear = 2950;
                break;
        }

        // The pears are added as soon as Init runs, before the player sees or dismisses the popup.
        MoneyData.Addpear(getPear);
        danceIcon.sprite = IconContainer.GetDanceIcon(_danceValue);
        pearText.text = getPear.ToString();
        discriptTransText = new LanguageTransText(discript, $"이미 보유하고 있는 {danceData.name_k}을(를) 얻어 {getPear}조개를 얻었습니다",
            $"Get {getPear} shells! (Got the same {danceData.name_e} card already)");
    }

    public void ToSolo()
    {
        soloButton.ToSolo(ClosePopup);
    }
}
