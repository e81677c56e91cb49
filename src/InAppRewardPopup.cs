/*
 * Shows the result of a roulette spin and grants its prize. GetRouletteReward remembers the
 * roulette and opens the popup. It decides whether the ads button shows, writes a localized
 * message and then applies the reward: a costume, pears or tickets. Retry closes the popup,
 * restarts the remembered roulette's spin and charges the pear price of the paid roulette types.
 * ClosePopup hands control back to that roulette.
 */
using UnityEngine;
using UnityEngine.UI;

public class InAppRewardPopup : AnimationPopup
{
    [SerializeField]
    private Image icon;
    [SerializeField]
    private Text indexText;
    [SerializeField]
    private Sprite ticketSprite;
    [SerializeField]
    private Sprite pearSprite;

    [SerializeField]
    private GameObject adsButton;

    private Roulette nowRoulette;

    private Roulette rouletteTemp;
    private int costumeValue;
    private int pearCount;
    private int ticketCount;

    public override void OpenPopup()
    {
        base.OpenPopup();
    }

    public override void ClosePopup()
    {
        base.ClosePopup();
        // rouletteTemp is set only in GetRouletteReward, so that method must have run before
        // ClosePopup.
        rouletteTemp.ToButton();
    }

    /// <summary>
    /// Calls base.ClosePopup directly, so the override's ToButton call is skipped and the roulette
    /// goes straight into a new spin.
    /// </summary>
    public void Retry()
    {
        base.ClosePopup();
        rouletteTemp.StartCoroutine(rouletteTemp.RoulleteRoutine());

        // Only the 500 and 1500 roulettes charge. Other types restart for free.
        if (nowRoulette.GET_E_RouletteType == E_RouletteType.Roulette_500)
        {
            MoneyData.Addpear(-500);
        }
        else if (nowRoulette.GET_E_RouletteType == E_RouletteType.Roulette_1500)
        {
            MoneyData.Addpear(-1500);
        }
    }

    public void GetRouletteReward(Roulette _roulette, RouletteElement _rouletteElement, bool _isAds)
    {
        nowRoulette = _roulette;
        OpenPopup();
        if (_isAds)
        {
            adsButton.SetActive(true);
        }
        else
        {
            adsButton.SetActive(false);
        }

        // For paid roulettes, the ads button's visibility is overwritten: it shows only when the
        // player can't afford another spin. For example, with 300 pears after a 500 spin, it
        // shows.
        if (_roulette.GET_E_RouletteType == E_RouletteType.Roulette_500)
        {
            adsButton.SetActive(MoneyData.Pear < 500);
        }
        else if (_roulette.GET_E_RouletteType == E_RouletteType.Roulette_1500)
        {
            adsButton.SetActive(MoneyData.Pear < 1500);
        }

        rouletteTemp = _roulette;

        // In Korean the message opens with a type-specific phrase. In English it always opens with
        // "You find", and the type-specific phrase is appended at the end instead.
        if (LanguageContainer.NowLanguage == E_Language.Korea)
        {
            switch (_roulette.GET_E_RouletteType)
            {
                case E_RouletteType.Roulette_Ads:
                    indexText.text = "대왕조개의 축복으로\n";
                    break;
                case E_RouletteType.Roulette_500:
                    indexText.text = "소라의 선물소리를 듣고\n";
                    break;
                case E_RouletteType.Roulette_1500:
                    indexText.text = "거북이가 숨긴보물\n";
                    break;
            }
        }
        else
        {
            indexText.text = "You find ";
        }

        switch (_rouletteElement.E_RouletteReward)
        {
            case E_RouletteReward.Hat:
            case E_RouletteReward.Cloth:
            case E_RouletteReward.Shoes:
            case E_RouletteReward.Acc:
                costumeValue = _rouletteElement.GetRandomDress();
                
                // Dress IDs are split into ranges 250 wide: 0–249 hat, 250–499 cloth, 500–749
                // shoes, 750–999 acc. So 620 uses the shoes icon.
                if (costumeValue < 250)
                {
                    icon.sprite = IconContainer.GetDressIcon(E_Dress.hat, costumeValue);
                }
                else if (costumeValue < 500)
                {
                    icon.sprite = IconContainer.GetDressIcon(E_Dress.cloth, costumeValue);
                }
                else if (costumeValue < 750)
                {
                    icon.sprite = IconContainer.GetDressIcon(E_Dress.shoes, costumeValue);
                }
                else if (costumeValue < 1000)
                {
                    icon.sprite = IconContainer.GetDressIcon(E_Dress.acc, costumeValue);
                }
                // A duplicate costume replaces the whole message and returns early. It is not
                // marked bought again, and the closing sentence is never appended.
                if(CheckIsOverDress(costumeValue))
                {
                    return;
                }
                DressBoughtData.SetBoughtDress(costumeValue, true);
                if (LanguageContainer.IsNowKorea())
                {
                    indexText.text += "<color=#0045FF>" + DressDataContainer.SearchDress(costumeValue).name_k + "</color>";
                }
                else
                {
                    indexText.text += "<color=#0045FF>" + DressDataContainer.SearchDress(costumeValue).name_e + "</color>";
                }
                break;
            case E_RouletteReward.Pear_100:
            case E_RouletteReward.Pear_300:
            case E_RouletteReward.Pear_500:
            case E_RouletteReward.Pear_1000:
            case E_RouletteReward.Pear_1500:
            case E_RouletteReward.Pear_3000:
            case E_RouletteReward.Pear_5000:
                // The amount comes from the enum name's text after the underscore: Pear_300
                // becomes "300" and then 300. Renaming these members changes the reward.
                pearCount = int.Parse(_rouletteElement.E_RouletteReward.ToString().Split('_')[1]);
                if (LanguageContainer.IsNowKorea())
                {
                    indexText.text += "<color=#0045FF>" + "조개 " + pearCount + "개</color>";
                }
                else
                {
                    indexText.text += "<color=#0045FF>" + pearCount + " chell</color>";
                }
                icon.sprite = pearSprite;
                MoneyData.Addpear(pearCount);
                break;
            case E_RouletteReward.Ticket_1:
            case E_RouletteReward.Ticket_2:
            case E_RouletteReward.Ticket_3:
            case E_RouletteReward.Ticket_5:
                // Parsed the same way as pears: Ticket_5 grants 5 tickets.
                ticketCount = int.Parse(_rouletteElement.E_RouletteReward.ToString().Split('_')[1]);
                if (LanguageContainer.IsNowKorea())
                {
                    indexText.text += "<color=#0045FF>" + "티켓" + ticketCount + "개</color>";
                }
                else
                {
                    indexText.text += "<color=#0045FF>" + ticketCount + " ticket</color>";
                }
                icon.sprite = ticketSprite;
                TicketData.Instance.AddTicket(ticketCount, true);
                break;
            default:
                break;
        }
       
        if (LanguageContainer.IsNowKorea())
        {
            indexText.text += "을(를) 얻었습니다.";
        }
        else
        {
            switch (_roulette.GET_E_RouletteType)
            {
                case E_RouletteType.Roulette_Ads:
                    indexText.text += " with blessing of King Clam";
                    break;
                case E_RouletteType.Roulette_500:
                    indexText.text += " listening gift sound of Conch";
                    break;
                case E_RouletteType.Roulette_1500:
                    indexText.text += " hidden by turtle";
                    break;
            }
        }
    }

    /// <summary>
    /// Overwrites the message and returns true when the current costume is already owned, which
    /// tells the caller to skip granting it.
    /// </summary>
    public bool CheckIsOverDress(int _dressValue)
    {
        if(DressBoughtData.GetBoughtDress(costumeValue))
        {
            if (LanguageContainer.IsNowKorea())
            {
                indexText.text = "이미 있는 옷이에요....";
            }
            else
            {
                indexText.text = "There is already...";
            }
            return true;
        }
        return false;
    }
}
