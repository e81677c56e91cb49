/*
 * Sets up a popup that confirms buying shells or tickets, and a popup that reports a reward earned
 * from an ad. Init picks an icon by reward step, builds Korean and English text through
 * LanguageTransText and keeps the purchase callback. Apply later runs that callback and closes the
 * popup. Init_Ads sets only the icon and text and stores no callback.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

namespace Home
{
    public class InAppPopup : AnimationPopup
    {
        [SerializeField]
        private Image icon;
        [SerializeField]
        private Text discript;
        LanguageTransText discriptTransText;
        [SerializeField]
        private Sprite[] ticketSprites;
        [SerializeField]
        private Sprite[] pearSprites;

        /// <summary>
        /// Purchase callback stored by Init and run by Apply; it stays null until Init is first
        /// called.
        /// </summary>
        Action buyInappDelegate;

        public void Init(E_QuestReward _e_QuestReward, int _rewardStep, int _rewardCount, float _cost, Action _buyInappFunc)
        {
            buyInappDelegate = _buyInappFunc;

            switch (_e_QuestReward)
            {
                case E_QuestReward.Pear:
                    // _rewardStep indexes the sprite arrays directly, so a step of 2 needs at
                    // least three sprites in the matching array.
                    icon.sprite = pearSprites[_rewardStep];
                    // Both languages carry the count and the cost; for shells the cost is shown in
                    // dollars, for tickets it is shown in shells.
                    discriptTransText = new LanguageTransText(discript,
                        "조개 " + _rewardCount + "개를 <color=#0045ff>" + _cost + "$</color>에 구매 하시겠습니까?",
                        "Buy " + _rewardCount + " shells to " + _cost + "$?");
                    break;
                case E_QuestReward.Ticket:
                    icon.sprite = ticketSprites[_rewardStep];
                    discriptTransText = new LanguageTransText(discript,
                        "티켓 " + _rewardCount + "개를 <color=#0045ff>" + _cost + "조개</color>에 구매 하시겠습니까?",
                        "Buy " + _rewardCount + " tickets to " + _cost + "shells?");
                    break;
            }
        }

        public void Init_Ads(E_QuestReward _e_QuestReward, int _rewardCount)
        {
            switch (_e_QuestReward)
            {
                case E_QuestReward.Pear:
                    // Ad rewards always use the first sprite of each array, whatever the amount.
                    icon.sprite = pearSprites[0];
                    discript.text = "광고를 보고 <color=#0045ff>조개 " + _rewardCount + "개</color>를 얻었습니다.";
                    discriptTransText = new LanguageTransText(discript,
                       "광고를 보고 <color=#0045ff>조개 " + _rewardCount + "개</color>를 얻었습니다.",
                        "Get " + _rewardCount + " shells!");
                    break;
                case E_QuestReward.Ticket:
                    icon.sprite = ticketSprites[0];
                    discriptTransText = new LanguageTransText(discript,
                       "광고를 보고 <color=#0045ff>티켓 " + _rewardCount + "개</color>를 얻었습니다.",
                        "Get " + _rewardCount + " ticket!");
                    break;
            }
        }

        public void Apply()
        {
            // The callback runs before ClosePopup, so the purchase is applied while the popup is
            // still open.
            buyInappDelegate();
            ClosePopup();
        }
    }

}
