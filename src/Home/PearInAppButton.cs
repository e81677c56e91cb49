/*
 * Opens a shared purchase popup filled with this button's inspector values for a pear product. It
 * hands the popup Buy as the confirm callback, and Buy requests the configured product ID from the
 * IAP manager.
 */
using UnityEngine;

namespace Home
{
    public class PearInAppButton : MonoBehaviour
    {
        [SerializeField]
        private int pearCount;
        [SerializeField]
        private float costText;
        [SerializeField]
        private string inappID;
        [SerializeField]
        private int icon;
        [SerializeField]
        private InAppPopup inAppPopup;


        public void Ask()
        {
            inAppPopup.OpenPopup();
            inAppPopup.Init(E_QuestReward.Pear, icon, pearCount, costText, Buy);
        }


        public void Buy()
        {
            IapManager.Instance.BuyProductID(inappID);
        }
    }
}
