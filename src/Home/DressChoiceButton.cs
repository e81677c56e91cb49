/*
 * A costume button for one dress slot. Item values are offset by a slot base (hat 0, cloth 250,
 * shoes 500, acc 750), and a value equal to its slot base is the slot's empty "none" entry, which
 * gets no name, icon or ownership check. Start selects the button through the dress container when
 * it matches the spawner's current costume, fills in the name and cost, detects stage-bonus items
 * and then applies the owned or locked state, which OnEnable checks again. A locked item shows one
 * of several unlock routes: watching ads, a stage reward, an in-app purchase for values above
 * 1000, or a buy popup.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using CodeStage.AntiCheat.ObscuredTypes;

namespace Home
{
    /// <summary>
    /// Naming IPointerClickHandler again maps the interface to this class's OnPointerClick, so the
    /// event system calls it instead of the base one.
    /// </summary>
    public class DressChoiceButton : ChoiceButton, IPointerClickHandler
    {
        [SerializeField] private E_Dress e_Dress;
        [SerializeField] GameObject costText = null;
        [SerializeField] Text cost = null;
        [SerializeField] Text conditionText = null;
        private LanguageTransText conditionTransText = null;
        [SerializeField] DressBuyPopup dressBuyPopup = null;
        [SerializeField] Image bonusIcon = null;

        [Header("Ads\n")]
        [SerializeField] private Int32 adsCount = 0;
        [SerializeField] GameObject adsObejct = null;
        [SerializeField] Text goalAdsText = null;
        private LanguageTransText goalAdsTransText = null;
        [SerializeField] Text leftAdsText = null;

        [Header("Stage\n")]
        [SerializeField] GameObject stageObject = null;

        [Header("INAPP")]
        [SerializeField] private ToInApp toInApp = null;
        [SerializeField] GameObject inappText = null;

        private bool isBonusItem = false;

        public E_Dress Get_E_Dress
        {
            get { return e_Dress; }
        }

        /// <summary>
        /// Hides the base event; this class raises only this one, and only for clicks on
        /// interactive buttons.
        /// </summary>
        public new event Action ChoiceEvent = null;

        private new void Start()
        {
            base.Start();

            // CostumeValue holds the worn value for each slot, indexed by E_Dress.
            if (LepieCostumeSpawner.CostumeValue[(int)e_Dress] == buttonValue)
                this.choiceButtonContainer.GetComponent<DressChoiceButtonContainer>().ChoiceButton(e_Dress, this);

            //Label
            if ((buttonValue - GetDressValueToType(e_Dress)) != 0)
            {
                // Reached only for real items, so a slot's none entry keeps the name and cost it
                // already has.
                DressData dress = DressDataContainer.SearchDress(this.buttonValue);
                buttonNameTransText = new LanguageTransText(buttonName, dress.name_k, dress.name_e);
                cost.text = dress.cost.ToString();
            }

            // Has to run before CheckDressBought, because ActiveButton reads isBonusItem to show
            // the condition label.
            isBonusItem = CheckBonusItem();

            this.CheckDressBought();
        }
        private void OnEnable()
        {
            this.CheckDressBought();
        }

        public void InitAds()
        {
            // Ads watched are stored per costume, under a key built from the value, for example
            // "Costume_260_Ads".
            int bonusAdsCount = ObscuredPrefs.GetInt(string.Format("Costume_{0}_Ads", buttonValue.ToString()), 0);
            adsObejct.SetActive(true);
            goalAdsText.text = string.Format("광고보기{0}회", adsCount.ToString());
            goalAdsTransText = new LanguageTransText(goalAdsText, string.Format("광고보기{0}회", adsCount.ToString()), string.Format("Ads {0}", adsCount.ToString()));
            leftAdsText.text = string.Format("({0}/{1})", bonusAdsCount, adsCount);
            costText.SetActive(false);
            buttonName.gameObject.SetActive(false);
        }
        public void ShowAds()
        {
            MoPubAdManager.Instance.ShowRewardedVideo(() =>
            {
                ShowAdsCallBack();
            });
        }
        public void ShowAdsCallBack()
        {
            // Each finished rewarded video adds one to the stored count; with adsCount 3 and 2
            // stored, the count becomes 3, the item is marked bought and the button is activated.
            int bonusAdsCount = ObscuredPrefs.GetInt(string.Format("Costume_{0}_Ads", buttonValue.ToString()), 0);
            bonusAdsCount++;
            ObscuredPrefs.SetInt(string.Format("Costume_{0}_Ads", buttonValue.ToString()), bonusAdsCount);
            leftAdsText.text = string.Format("({0}/{1})", bonusAdsCount, adsCount);
            ObscuredPrefs.Save();

            if (bonusAdsCount >= adsCount)
            {
                DressBoughtData.SetBoughtDress(buttonValue, true);
                ActiveButton();
            }
        }

        public void CheckStageCostume()
        {
            // Any enemy whose reward_gold equals this value marks the item as a stage reward,
            // showing the stage label in place of the cost and name.
            EnemyData[] enemyData = StageDataContainer.enemyData.Items;

            for (int i = 0; i < enemyData.Length; i++)
            {
                if (enemyData[i].reward_gold == buttonValue)
                {
                    stageObject.SetActive(true);
                    costText.SetActive(false);
                    this.buttonName.gameObject.SetActive(false);
                }
            }
        }

        public override void SetButtonIcon()
        {
            // The none entry keeps the sprite set in the prefab.
            if(buttonValue - GetDressValueToType(e_Dress) == 0)
            {
                return;
            }
            this.buttonIcon.sprite = IconContainer.GetDressIcon(e_Dress, this.ButtonValue);
        }
        /// <summary>
        /// Clears the colour and the marker only; unlike the base, it does not touch the outline
        /// scale.
        /// </summary>
        public override void Dechoice()
        {
            this.outLine.color = Color.white;
            this.choicedImage.gameObject.SetActive(false);
        }
        public void CheckDressBought()
        {
            // The slot-base values are the none entries and keep their prefab state.
            if (buttonValue == 0 || buttonValue == 250 || buttonValue == 500 || buttonValue == 750) return;

            if (DressBoughtData.GetBoughtDress(this.ButtonValue))
            {
                this.ActiveButton();
            }
            else
            {
                this.InacticeButton();
            }
        }
        public override void ActiveButton()
        {
            base.ActiveButton();
            this.bonusIcon.color = Color.white;
            costText.SetActive(false);
            adsObejct.SetActive(false);
            inappText.SetActive(false);
            buttonName.gameObject.SetActive(true);
            // The stage-bonus condition label appears only once the item is owned.
            if (isBonusItem) conditionText.gameObject.SetActive(true);
        }
        public override void InacticeButton()
        {
            base.InacticeButton();
            bonusIcon.color = Color.black;
            costText.SetActive(true);
            conditionText.gameObject.SetActive(false);
            // An ad goal takes priority, so the stage-reward check runs only when adsCount is 0.
            if (adsCount > 0)
            {
                InitAds();
            }
            else
            {
                CheckStageCostume();
            }

            // Values above 1000 are in-app items and swap the cost label shown above for the
            // purchase label.
            if (buttonValue > 1000)
            {
                costText.SetActive(false);
                inappText.SetActive(true);
            }
        }

        public bool CheckBonusItem()
        {
            EnemyData[] enemyData = StageDataContainer.enemyData.Items;

            for (int i = 0; i < enemyData.Length; i++)
            {
                // The first matching enemy wins and supplies the stage number for the localized
                // "Stage N bonus" label.
                if(enemyData[i].bonus_kind == "Costume" && enemyData[i].bonus_num == this.buttonValue)
                {
                    bonusIcon.gameObject.SetActive(true);
                    conditionTransText = new LanguageTransText(conditionText, string.Format("스테이지 {0} 보너스",enemyData[i].stageNum), string.Format("Stage {0} bonus", enemyData[i].stageNum));
                    return true;
                }
            }

            return false;
        }

        public static int GetDressValueToType(E_Dress _e_Dress)
        {
            // Any slot not listed falls back to base 0.
            switch (_e_Dress)
            {
                case E_Dress.hat:
                    return 0;
                case E_Dress.cloth:
                    return 250;
                case E_Dress.shoes:
                    return 500;
                case E_Dress.acc:
                    return 750;
            }
            return 0;
        }

        public new void OnPointerClick(PointerEventData eventData)
        {
            // Three routes: interactive items are worn and chosen, locked values above 1000 go to
            // in-app purchase, and other locked items open the buy popup.
            if (this.interactive)
            {
                if (ChoiceEvent != null) ChoiceEvent();
                this.choiceButtonContainer.GetComponent<DressChoiceButtonContainer>().ChoiceButton(e_Dress, this);
            }
            else if(this.ButtonValue > 1000)
            {
                toInApp.ToDress();
            }
            else
            {
                dressBuyPopup.OpenPopup(this, e_Dress, buttonValue);
            }

            SoundControl.PlaySound(E_SoundType.ButtonTouch);
        }
    }
}
