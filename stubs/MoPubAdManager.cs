// Stand-in for the MoPub ad SDK's manager (no ad network here): a rewarded video counts as watched at once and gives
// its reward; shown interstitials are counted and the banner's shown state is kept.
using System;

public class MoPubAdManager
{
    private static MoPubAdManager instance;

    public static MoPubAdManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new MoPubAdManager();
            }
            return instance;
        }
    }

    public bool IsBannerShown { get; private set; }
    public int InterstitialCount { get; private set; }

    public void ShowInterstitialAd()
    {
        InterstitialCount++;
    }

    public void ShowRewardedVideo(Action _onReward)
    {
        _onReward();
    }

    public void ShowBanner()
    {
        IsBannerShown = true;
    }

    public void HideBanner()
    {
        IsBannerShown = false;
    }
}
