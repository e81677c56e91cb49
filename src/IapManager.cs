/*
 * Two small UI helpers. SelfIapBuyProduct hooks its required Button so that a click asks the
 * IapManager singleton to buy the product ID set in the inspector. TempAd exposes public methods
 * that forward rewarded video, interstitial and banner calls to an ad manager singleton.
 */
using UnityEngine;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;
using System.Runtime.CompilerServices;

[RequireComponent(typeof(Button))]
public class SelfIapBuyProduct : MonoBehaviour
{



    Button myButton;
    public string productId;


    //버튼에 넣으면 됨
    void Awake()
    {
        myButton = GetComponent<Button>();
        myButton.onClick.AddListener(Buy);
    }

    public void Buy()
    {
        IapManager.Instance.BuyProductID(productId);
    }
}
public class TempAd : MonoBehaviour
{
    static UnityEngine.Events.UnityAction vc;
    public void ShowRv()
    {
       
        // The completion callback only logs.
        MoPubAdManager.Instance.ShowRewardedVideo(() =>
        {
            Debug.Log("show rv");
        });
    }

    public void ShowIs()
    {
        MoPubAdManager.Instance.ShowInterstitialAd();
    }
    public void ShowBn()
    {
        MoPubAdManager.Instance.ShowBanner();
    }
    public void HideBn()
    {
        MoPubAdManager.Instance.HideBanner();
    }
}
