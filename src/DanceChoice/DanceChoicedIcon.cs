/*
 * Shows one chosen-deck slot: its dance icon and its name in the current language, with the name
 * blank for -1. It also shows a deselect button that closes on the next left mouse press unless
 * SetNotClose holds it open.
 */
using UnityEngine;
using UnityEngine.UI;
using DanceContainer;

namespace DanceChoice
{
    public class DanceChoicedIcon : MonoBehaviour
    {
        [SerializeField]
        GameObject dechoiceButton;
        [SerializeField]
        Image iconImage;
        [SerializeField]
        Text danceName;

        bool isOn;
        bool notClose;

        public void SetImage(int _index)
        {
            // The icon is fetched even for -1; only the name lookup is skipped.
            iconImage.sprite = IconContainer.GetDanceIcon(_index);
            if (_index != -1)// -1 이 아닐시 데이터 참조하여 타이틀 참조함
            {
                if (LanguageContainer.NowLanguage == E_Language.Korea) danceName.text = DanceDataContainer.SearchDance(_index).name_k;
                else danceName.text = DanceDataContainer.SearchDance(_index).name_e;
            }
            else
            {
                danceName.text = string.Empty;
            }
        }

        public void DeChoiceButton(bool _isActice)
        {
            dechoiceButton.SetActive(_isActice);
            isOn = _isActice;
        }

        private void LateUpdate()
        {
            // A left press anywhere closes an open deselect button while notClose is false.
            if (!notClose && Input.GetMouseButtonDown(0) && isOn)
            {
                DeChoiceButton(false);
            }
        }

        public void SetNotClose(bool _isActice)
        {
            notClose = _isActice;
        }
    }
}
