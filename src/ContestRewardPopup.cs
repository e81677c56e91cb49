/*
 * On Start, shows the gold reward dress held in the static Reward and marks it bought. It then
 * sets Reward to 0 so the dress is given once; with no reward the popup hides itself.
 */
using UnityEngine;
using UnityEngine.UI;

// 금메달 보상 옷 : 대회에서 돌아온 스테이지 화면에서 보여주고 레피의 옷으로 만든다
public class ContestRewardPopup : AnimationPopup
{
    public static int Reward = 0;
    public static int Stage = 0;

    [SerializeField] private Image icon;
    [SerializeField] private Text discript;
    private LanguageTransText discriptTransText;

    private void Start()
    {
        if (Reward <= 0)
        {
            gameObject.SetActive(false);
            return;
        }

        OpenPopup();

        DressData dressData = DressDataContainer.SearchDress(Reward);
        // The dress kind comes from the number: 1260 % 1000 = 260, and 260 / 250 = 1, which is
        // cloth.
        icon.sprite = IconContainer.GetDressIcon((E_Dress)(Reward % 1000 / 250), Reward);
        discriptTransText = new LanguageTransText(discript,
            $"스테이지 {Stage} 금메달 보상으로 {dressData.name_k}을(를) 얻었습니다!",
            $"Get {dressData.name_e}! (Stage {Stage} gold reward)");

        DressBoughtData.SetBoughtDress(Reward, true);
        Reward = 0;
    }
}
