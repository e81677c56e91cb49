/*
 * Opens the shop by firing the shop button's click listeners, then selects one tab of the in-app
 * tag list. The four public methods differ only in the tab index they pass.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace Home
{
    public class ToInApp : MonoBehaviour
    {
        [SerializeField] private UI_ScrollTagList inappScrollTagList;
        [SerializeField] private Button shopButton;
        [SerializeField] private EventSystem eventSystems;

        public void ToTicket()
        {
            // The button's listeners run before the tab is chosen; TagOn then marks the tab
            // selected and raises its TagOnEvent.
            shopButton.onClick.Invoke();
            inappScrollTagList.TagOn(1);
        }

        public void ToPear()
        {
            shopButton.onClick.Invoke();
            inappScrollTagList.TagOn(2);
        }

        public void ToDance()
        {
            shopButton.onClick.Invoke();
            inappScrollTagList.TagOn(3);
        }

        public void ToDress()
        {
            shopButton.onClick.Invoke();
            inappScrollTagList.TagOn(4);
        }
    }
}
