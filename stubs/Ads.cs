// Stand-in for the mobile ad network that AdManager uses (GoogleMobileAds.Api): an ad requested is
// ready at once, one shown is watched to the end, and each logs what it is asked.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public class AdRequest { }

    public class BannerView
    {
        public bool IsShowing { get; private set; }
        public BannerView(string adUnitId) { }
        public void LoadAd(AdRequest request) { IsShowing = true; Debug.Log("Ads: banner shown"); }
        public void Destroy() { IsShowing = false; Debug.Log("Ads: banner removed"); }
    }

    public class InterstitialAd
    {
        bool loaded;
        public InterstitialAd(string adUnitId) { }
        public void LoadAd(AdRequest request) { loaded = true; }
        public bool IsLoaded() => loaded;

        public void Show()
        {
            if (!loaded) return;
            loaded = false;
            Debug.Log("Ads: interstitial shown");
        }
    }

    public class RewardedAd
    {
        bool loaded;
        public event EventHandler OnUserEarnedReward;
        public RewardedAd(string adUnitId) { }
        public void LoadAd(AdRequest request) { loaded = true; }
        public bool IsLoaded() => loaded;

        public void Show()
        {
            if (!loaded) return;
            loaded = false;
            Debug.Log("Ads: rewarded video watched");
            OnUserEarnedReward?.Invoke(this, EventArgs.Empty);
        }
    }
}
