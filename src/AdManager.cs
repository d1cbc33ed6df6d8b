using UnityEngine;
using GoogleMobileAds.Api;

/// <summary>
/// Loads and shows the banner, interstitial and rewarded ads. A rewarded ad watched to the end is
/// paid through UIManager.RewardAdCoins.
/// </summary>
public class AdManager : MonoBehaviour
{
    public UIManager UIStateManager;
    public BannerView bannerView;
    InterstitialAd interstitialAd;
    RewardedAd rewardedAd;
    /// <summary>
    /// True when the rewarded ad on show is the free-coins offer, false for the doubled level reward.
    /// </summary>
    bool rewardIsFreeCoins;

    public void LoadAllAds()
    {
        bannerView = new BannerView("banner");
        bannerView.LoadAd(new AdRequest());

        interstitialAd = new InterstitialAd("interstitial");
        interstitialAd.LoadAd(new AdRequest());

        LoadAllRewardedAds();
    }

    public void LoadAllRewardedAds()
    {
        rewardedAd = new RewardedAd("rewarded");
        rewardedAd.OnUserEarnedReward += (sender, args) => UIStateManager.RewardAdCoins(rewardIsFreeCoins);
        rewardedAd.LoadAd(new AdRequest());
    }

    public bool IsRewardedAdLoaded()
    {
        return rewardedAd != null && rewardedAd.IsLoaded();
    }

    public void ShowRewardedAd(bool freeCoinsReward)
    {
        if (!IsRewardedAdLoaded())
        {
            return;
        }
        rewardIsFreeCoins = freeCoinsReward;
        rewardedAd.Show();
    }

    /// <summary>
    /// A shown interstitial is used up, so the next one is requested straight away.
    /// </summary>
    public void ShowInterstitialAd()
    {
        if (interstitialAd == null || !interstitialAd.IsLoaded())
        {
            return;
        }
        interstitialAd.Show();
        interstitialAd.LoadAd(new AdRequest());
    }
}
