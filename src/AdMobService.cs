/*
 * Loads an interstitial and a rewarded video when the scene starts, shows them when asked, and
 * turns a watched rewarded video into either a revive or 250 coins. A request to show an ad that
 * is not loaded yet starts a new load instead, so the caller gets nothing on that call and has to
 * ask again later. Closing an interstitial starts a fresh load, so the next one is ready in time.
 * Rewards are paid only while getDiamonds is true, and setGetDiamonds(true) re-arms it.
 */
using UnityEngine;
using System;
using GoogleMobileAds;
using GoogleMobileAds.Api;

public class AdMobService : MonoBehaviour {

    private InterstitialAd interstitial;
    private RewardBasedVideoAd rewardBasedVideo;
    private RewardBasedVideoAd rewardBasedVideoCoins;
    private bool rewardBasedEventHandlersSet;
    private bool adCoins;
    private bool getDiamonds = true;

    // Use this for initialization
    void Start() {

        RequestRewardBasedVideo();

        RequestInterstitial();
    }

    private void RequestInterstitial() {
        String adUnitId = "YOUR_INTERSTITIAL_AD_UNIT_ID";
        // The previous interstitial is released before a new instance takes its place, so only one
        // is held at a time.
        if (interstitial != null) {
            interstitial.Destroy();
        }
        interstitial = new InterstitialAd(adUnitId);

        AdRequest request = new AdRequest.Builder()
        .AddTestDevice("SIMULATOR")         // Simulator.
        .AddTestDevice("YOUR_TEST_DEVICE_ID_1")  // Galaxy S7.
        .AddTestDevice("YOUR_TEST_DEVICE_ID_2")  // Galaxy S8 Plus.
        .Build();

        // Load the interstitial with the request.
        interstitial.LoadAd(request);

        // The close handler is attached to each new instance, so every shown interstitial leads to
        // the next load.
        interstitial.OnAdClosed += new EventHandler<EventArgs>(HandleIntertialClosed);
    }

    public void ShowInterstial() {
        //interstitial wurde noch nicht gesetzt
        if (interstitial == null) {
            RequestInterstitial();
        } else {
            if (interstitial.IsLoaded()) {
                interstitial.Show();
                return;
            } else {
                RequestInterstitial();
            }
        }
    }

    private void HandleIntertialClosed(object sender, EventArgs e) {
        RequestInterstitial();
    }

    private void RequestRewardBasedVideo() {
        String RewardedVideoId = "YOUR_REWARDED_VIDEO_AD_UNIT_ID";
        
        // Get singleton reward based video ad reference.
        this.rewardBasedVideo = RewardBasedVideoAd.Instance;

        AdRequest request = new AdRequest.Builder().Build();
        // Load the rewarded video ad with the request.
        this.rewardBasedVideo.LoadAd(request,RewardedVideoId);

        if (!rewardBasedEventHandlersSet) {
            // Called when the user should be rewarded for watching a video.
            this.rewardBasedVideo.OnAdRewarded += this.HandleRewardBasedVideoRewarded;
            rewardBasedEventHandlersSet = true;
        }
    }

    public void showRewardedVideo(bool coins) {
        // Stored before showing because the reward arrives later in a callback, which reads
        // adCoins to choose between revive and coins.
        adCoins = coins;
        AudioManager.instance.PlaySound("ButtonPress"); //sound
        if (this.rewardBasedVideo == null) {
            RequestRewardBasedVideo();
        } else {
            if (this.rewardBasedVideo.IsLoaded()) {
                this.rewardBasedVideo.Show();
            } else {
                RequestRewardBasedVideo();
            }
        }
    }

    /// <summary>
    /// The first reward clears getDiamonds, so later rewards pay nothing until
    /// setGetDiamonds(true); with adCoins false it enables the revive, with adCoins true it adds
    /// 250 coins.
    /// </summary>
    public void HandleRewardBasedVideoRewarded(object sender, GoogleMobileAds.Api.Reward args) {
        //get diamonds
        if (getDiamonds) {
            getDiamonds = false;
            if (!adCoins) {
                GameMaster.gm.enableRevieve(true);
            } else {
                //coins anstatt diamonds nach werbeanschaun
                DataStorage.data.addsCurrentCoins(250);
            }
        }
    }

    /// <summary>
    /// Runs the payout path without an ad; the handler never reads its arguments, so passing null
    /// is harmless.
    /// </summary>
    public void fakeHandle() {
        HandleRewardBasedVideoRewarded(null, null);
    }

    public void HandleRewardBasedVideoClosed(object sender, EventArgs e) {
        RequestRewardBasedVideo();
    }

    /// <summary>
    /// With no ad object yet, this starts a load and reports false for now.
    /// </summary>
    public bool isRewardedVideoLoaded() {
        if (this.rewardBasedVideo == null) {
            RequestRewardBasedVideo();
            return false;
        } else {
            return this.rewardBasedVideo.IsLoaded();
        }
    }

    public void setGetDiamonds(bool b) {
        getDiamonds = b;
    }

}
