/*
 * Runs the shop. The Ask methods open the confirmation popup with a Buy method as its callback.
 * The Buy methods change shells and tickets through MoneyData and TicketData and then call
 * SetBought. The Ads methods grant a reward and show a notice. SetBought raises the static
 * BoughtEvent and stores the BuyInapp flag in ObscuredPrefs.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;

public class InAppShop : MonoBehaviour
{
    [SerializeField]
    private Home.InAppPopup inAppPopup;
    [SerializeField]
    private Home.InAppPopup adsPopp;
    [SerializeField]
    private AnimationPopup restorePopup;

    static public event Action BoughtEvent;
    
    public void ShowRV_Tieckt()
    {
        // The ticket is granted only inside the rewarded-video callback, so nothing is added
        // unless the ad manager invokes it.
        MoPubAdManager.Instance.ShowRewardedVideo(() =>
        {
            GetAdsTicket();
        });
    }
    public void GetAdsTicket()
    {
        TicketData.Instance.AddTicket(1, true);
        adsPopp.OpenPopup();
        adsPopp.Init_Ads(E_QuestReward.Ticket, 1);
    }
    public void AskBuyTicket_1()
    {
        inAppPopup.OpenPopup();
        inAppPopup.Init(E_QuestReward.Ticket, 1, 5, 900, BuyTicket_1);
    }

    public void SetBought()
    {
        if(BoughtEvent!=null)
            BoughtEvent();
        
        // Subscribers run before the flag is written and saved.
        ObscuredPrefs.SetBool("BuyInapp", true);
        ObscuredPrefs.Save();
    }
    public void AskBuyTicket_2()
    {
        inAppPopup.OpenPopup();
        inAppPopup.Init(E_QuestReward.Ticket, 2, 10, 2900, BuyTicket_2);
    }
    public void BuyTicket_1()
    {
        // Tickets are paid for in shells. With fewer than 900 the method returns without charging,
        // granting or calling SetBought; a balance of exactly 900 is enough.
        if (MoneyData.Pear < 900)
            return;
        MoneyData.Addpear(-900);
        TicketData.Instance.AddTicket(5, true);
        SetBought();

    }
    public void BuyTicket_2()
    {
        if (MoneyData.Pear < 2900)
            return;
        MoneyData.Addpear(-2900);
        TicketData.Instance.AddTicket(10, true);
        SetBought();
    }

    public void GetAdsPear()
    {
        MoneyData.Addpear(100);
        adsPopp.OpenPopup();
        adsPopp.Init_Ads(E_QuestReward.Pear, 100);
    }
    public void AskBuyPear_1()
    {
        inAppPopup.OpenPopup();
        inAppPopup.Init(E_QuestReward.Pear, 1, 5000, 0, BuyPear_1);
    }
    public void AskBuyPear_2()
    {
        inAppPopup.OpenPopup();
        inAppPopup.Init(E_QuestReward.Pear, 2, 10000, 0, BuyPear_2);
    }
    public void BuyPear_1()
    {
        // Adds shells with no balance check or deduction here, then records the purchase.
        MoneyData.Addpear(5000);
        SetBought();

    }
    public void BuyPear_2()
    {
        MoneyData.Addpear(10000);
        SetBought();
    }

    public void Restore()
    {
        // The restore popup opens as soon as RestorePurchases returns.
        IapManager.Instance.RestorePurchases();
        restorePopup.OpenPopup();
    }
}
