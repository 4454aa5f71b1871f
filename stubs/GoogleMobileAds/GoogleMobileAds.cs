// Stand-in for the part of the Google Mobile Ads plug-in that src/ lacks, an ad service that is
// not rebuilt: every request fills at once; showing an ad prints it and raises its events.
using System;
using GoogleMobileAds.Api;
using GoogleMobileAds.Common;

namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
        public class Builder
        {
            public Builder AddTestDevice(string deviceId) => this;

            public AdRequest Build() => new AdRequest();
        }
    }

    public class CustomNativeTemplateAd { }

    public class InterstitialAd
    {
        readonly string adUnitId;
        bool loaded;

        public event EventHandler<EventArgs> OnAdClosed;

        public InterstitialAd(string adUnitId) => this.adUnitId = adUnitId;

        public void LoadAd(AdRequest request) => loaded = true;

        public bool IsLoaded() => loaded;

        public void Show()
        {
            Console.WriteLine("ad: interstitial " + adUnitId + " shown");
            loaded = false;
            OnAdClosed?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>Releases the ad: it is no longer loaded and raises no more events.</summary>
        public void Destroy()
        {
            loaded = false;
            OnAdClosed = null;
        }
    }

    public class RewardBasedVideoAd
    {
        string adUnitId;
        bool loaded;

        public static RewardBasedVideoAd Instance { get; } = new RewardBasedVideoAd();

        public event EventHandler<Reward> OnAdRewarded;

        public void LoadAd(AdRequest request, string adUnitId)
        {
            this.adUnitId = adUnitId;
            loaded = true;
        }

        public bool IsLoaded() => loaded;

        public void Show()
        {
            Console.WriteLine("ad: rewarded video " + adUnitId + " shown");
            loaded = false;
            // each handler on its own, an exception logged, as the engine does for a callback
            foreach (EventHandler<Reward> handler in OnAdRewarded?.GetInvocationList() ?? new Delegate[0])
                try
                {
                    handler(this, new Reward { Type = "coins", Amount = 1 });
                }
                catch (Exception e)
                {
                    Console.Error.WriteLine("Error: " + e);
                }
        }
    }
}

namespace GoogleMobileAds.Common
{
    public interface IMobileAdsClient
    {
        void Initialize(string appId);
    }
}

namespace GoogleMobileAds
{
    public class GoogleMobileAdsClientFactory
    {
        public static IMobileAdsClient MobileAdsInstance() => new MobileAdsClient();

        class MobileAdsClient : IMobileAdsClient
        {
            public void Initialize(string appId) => Console.WriteLine("ads: initialized " + appId);
        }
    }
}
