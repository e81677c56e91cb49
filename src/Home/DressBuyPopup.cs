/*
 * OpenPopup stores the button, the dress number and its cost, and shows them. Buy then takes the
 * cost in Pear, marks the dress bought, asks the button to refresh and closes. Buy reads the
 * fields set by OpenPopup, so it relies on an earlier OpenPopup call.
 */
using UnityEngine;
using UnityEngine.UI;

// 옷 구매 : 조개로 사면 레피의 옷이 되고 버튼이 다시 켜진다
public class DressBuyPopup : AnimationPopup
{
    [SerializeField] private Image icon;
    [SerializeField] private Text nameText;
    private LanguageTransText nameTransText;
    [SerializeField] private Text costText;

    private Home.DressChoiceButton dressChoiceButton;
    private int dressValue;
    private int cost;

    public void OpenPopup(Home.DressChoiceButton _button, E_Dress _e_Dress, int _dressValue)
    {
        OpenPopup();

        dressChoiceButton = _button;
        dressValue = _dressValue;

        DressData dressData = DressDataContainer.SearchDress(_dressValue);
        cost = dressData.cost;

        icon.sprite = IconContainer.GetDressIcon(_e_Dress, _dressValue);
        nameTransText = new LanguageTransText(nameText, dressData.name_k, dressData.name_e);
        costText.text = cost.ToString();
    }

    public void Buy()
    {
        // 조개가 모자라면 아무것도 하지 않음
        if (MoneyData.Pear < cost)
        {
            return;
        }

        MoneyData.Addpear(-cost);
        DressBoughtData.SetBoughtDress(dressValue, true);
        // The button that opened the popup rechecks its bought state.
        dressChoiceButton.CheckDressBought();

        ClosePopup();
    }
}
