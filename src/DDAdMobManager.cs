/*
 * Shows AdMob banner and rewarded video ads and reports the reward back to a caller. Awake chooses
 * the Android test or production IDs and initializes the SDK. Start loads a bottom banner,
 * attaches handlers to the shared rewarded-video object, requests the first video and starts a
 * coroutine that re-requests a video after a failed load. ShowRewardVideoAd stores the caller's
 * callbacks in delegates from DDAdManager and activates a loading lock panel, which the SDK event
 * handlers later deactivate. The reward handler invokes the finished callback, and the close
 * handler loads the next video.
 */
using UnityEngine;
using System.Collections;

using GoogleMobileAds.Api;
using System;

public class DDAdMobManager : DDAdManager
{
    /// <summary>
    /// Assigned in Awake; if several instances awake, the last one is kept.
    /// </summary>
    public static DDAdMobManager Instance = null;

    [Header ("Android Admob Banner AD Setting")]
    public string m_testAndroidAppId;
    public string m_testAndroidBannerId;
    public string m_testAndroidInterstitialAdId;
    public string m_testAndroidRewardVideoAdId;

    [Header ("IOS Admob Banner AD Setting")]
    public string m_testIosAppId;
    public string m_testIosBannerId;
    public string m_testIosInterstitialAdId;
    public string m_testIosRewardVideoAdId;

    [Header ("Android Admob Banner AD Setting")]
    public string m_androidAppId;
    public string m_androidBannerId;
    public string m_androidInterstitialAdId;
    public string m_androidRewardVideoAdId;

    [Header ("IOS Admob Banner AD Setting")]
    public string m_iosAppId;
    public string m_iosBannerId;
    public string m_iosInterstitialAdId;
    public string m_iosRewardVideoAdId;

    // handle reward video ad load fail
    public bool m_doRetryLoadRewardAd = false;


    BannerView m_bannerView;
    RewardBasedVideoAd rewardBasedVideo;

    /// <summary>
    /// Filled in Awake and read by RequestBanner and RequestRewardVideoAd, so those requests only
    /// work once Awake has run.
    /// </summary>
    string m_appIdToUse;
    string m_bannerIdToUse;
    string m_interstitialAdIdToUse;
    string m_rewardVideoAdIdToUse;

    /// <summary>
    /// Period of the retry coroutine: with the default 10, a failed load is retried on the next
    /// 10-second tick, with at most one request per tick.
    /// </summary>
    [SerializeField]
    float m_rewardAdLoadCheckAndRetryIntervalTime = 10f;

    protected void Awake()
    {
        Instance = this;

        // Dereferences DDGameManager.Instance, so that instance must already be set when this
        // Awake runs.
        if (DDGameManager.Instance.m_setAdmobToTestMode) {
            m_appIdToUse = m_testAndroidAppId;
            m_bannerIdToUse = m_testAndroidBannerId;
            m_interstitialAdIdToUse = m_testAndroidInterstitialAdId;
            m_rewardVideoAdIdToUse = m_testAndroidRewardVideoAdId;
        } else {
            m_appIdToUse = m_androidAppId;
            m_bannerIdToUse = m_androidBannerId;
            m_interstitialAdIdToUse = m_androidInterstitialAdId;
            m_rewardVideoAdIdToUse = m_androidRewardVideoAdId;
        }

        // Initialized here, before Start, so the banner and video requests made in Start go to an
        // initialized SDK.
        MobileAds.Initialize(m_appIdToUse);
    }

    protected void Start()
    {
        RequestBanner();

        // Get singleton reward based video ad reference.
        this.rewardBasedVideo = RewardBasedVideoAd.Instance;

        // RewardBasedVideoAd is a singleton, so handlers should be added only once.
        this.rewardBasedVideo.OnAdLoaded += this.HandleRewardBasedVideoLoaded;
        this.rewardBasedVideo.OnAdFailedToLoad += this.HandleRewardBasedVideoFailedToLoad;
        this.rewardBasedVideo.OnAdOpening += this.HandleRewardBasedVideoOpened;
        this.rewardBasedVideo.OnAdStarted += this.HandleRewardBasedVideoStarted;
        this.rewardBasedVideo.OnAdRewarded += this.HandleRewardBasedVideoRewarded;
        this.rewardBasedVideo.OnAdClosed += this.HandleRewardBasedVideoClosed;
        this.rewardBasedVideo.OnAdLeavingApplication += this.HandleRewardBasedVideoLeftApplication;

        // Requested only after rewardBasedVideo is assigned and the handlers are attached, since
        // the request uses that field and its load or failure events must reach the handlers.
        RequestRewardVideoAd();

        StartCoroutine(CoRewardAdLoadCheckAndRetry(m_rewardAdLoadCheckAndRetryIntervalTime));
    }

    IEnumerator CoRewardAdLoadCheckAndRetry(float intervalTime)
    {
        while (true) 
        {
            yield return new WaitForSeconds(intervalTime);

            if (m_doRetryLoadRewardAd) 
            {
                // The flag is cleared before requesting, so a failure of this new request can set
                // it again for the next tick.
                m_doRetryLoadRewardAd = false;
                RequestRewardVideoAd();
            }
        }
    }

    void RequestBanner()
    {
        this.m_bannerView = new BannerView(m_bannerIdToUse, AdSize.Banner, AdPosition.Bottom);
        AdRequest request = new AdRequest.Builder()
                .AddTestDevice("YOUR_TEST_DEVICE_ID")
                .Build();

        this.m_bannerView.LoadAd(request);
    }

    void RequestRewardVideoAd()
    {
        AdRequest request = new AdRequest.Builder()
                .AddTestDevice("YOUR_TEST_DEVICE_ID")
                .Build();

        // Load the rewarded video ad with the request.
        this.rewardBasedVideo.LoadAd(request, m_rewardVideoAdIdToUse);    
    }

    /// <summary>
    /// Returns false while AdMob is switched off, or within m_rewardAdMinIntervalTime seconds of
    /// the last show, even if an ad is loaded.
    /// </summary>
    public bool IsReadyRewardVideoAd()
    {
        if (DDGameManager.Instance.m_doNotUseAdmob) return false;

        // 마지막 광고 보여진 후 너무 짧은 시간이 경과하지 않았는지 체크
        float elapsedSec = (float)((DateTime.Now - m_lastRewardAdShownTime).TotalSeconds);
        if (elapsedSec < m_rewardAdMinIntervalTime) return false;

        // The SDK is asked only after the off switch and the minimum interval since the last show
        // have both passed.
        return rewardBasedVideo.IsLoaded();
    }

    public void ShowRewardVideoAd(AdCallback finishedCallback, AdCallback skippedCallback, AdCallback failedCallback)
    {
        // When no ad is ready the method returns without calling any callback, so the caller gets
        // no signal at all.
        if (IsReadyRewardVideoAd()) 
        {
            // Stamped at show time, so the minimum interval counts from the show attempt even if
            // the video then fails to play.
            m_lastRewardAdShownTime = DateTime.Now;

            // 콜백들 등록
            OnRewardVideoAdFinished = null;
            // Setting each delegate to null before adding leaves only this call's callback, so
            // callbacks from an earlier show are dropped.
            OnRewardVideoAdFinished += finishedCallback;

            OnRewardVideoAdSkipped = null;
            OnRewardVideoAdSkipped += skippedCallback;

            OnRewardVideoAdFailed = null;
            OnRewardVideoAdFailed += failedCallback;

            rewardBasedVideo.Show();

            if (DDLoadingLockPanel.Instance != null) {
                // The lock panel stays active until the open, start, reward, close or leave
                // handler deactivates it.
                DDLoadingLockPanel.Instance.Activate();   
            }
        } 
    }

    #region RewardBasedVideo callback handlers

    public void HandleRewardBasedVideoLoaded(object sender, EventArgs args)
    {
    }

    public void HandleRewardBasedVideoFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        // Only raises the flag; the actual reload waits for the retry coroutine's next tick.
        m_doRetryLoadRewardAd = true;
    }

    public void HandleRewardBasedVideoOpened(object sender, EventArgs args)
    {
        if (DDLoadingLockPanel.Instance != null) {
            DDLoadingLockPanel.Instance.Deactivate();   
        }
    }

    public void HandleRewardBasedVideoStarted(object sender, EventArgs args)
    {
        if (DDLoadingLockPanel.Instance != null) {
            DDLoadingLockPanel.Instance.Deactivate();   
        }
    }

    public void HandleRewardBasedVideoClosed(object sender, EventArgs args)
    {
        if (DDLoadingLockPanel.Instance != null) {
            DDLoadingLockPanel.Instance.Deactivate();   
        }

        // Preloads the next video so one may be ready for the next IsReadyRewardVideoAd check.
        RequestRewardVideoAd();
    }

    public void HandleRewardBasedVideoRewarded(object sender, Reward args)
    {
        if (DDLoadingLockPanel.Instance != null) {
            DDLoadingLockPanel.Instance.Deactivate();   
        }

        // The finished callback fires here on the reward event, not on close.
        if (OnRewardVideoAdFinished != null) {
            OnRewardVideoAdFinished();
        }
    }

    public void HandleRewardBasedVideoLeftApplication(object sender, EventArgs args)
    {
        if (DDLoadingLockPanel.Instance != null) {
            DDLoadingLockPanel.Instance.Deactivate();   
        }

    }

    #endregion
}
