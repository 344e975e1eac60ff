// Stands in for the Google Mobile Ads plug-in (GoogleMobileAds.Api, the RewardBasedVideoAd era): a banner only prints
// its request; the rewarded video loads when asked (fails when the ad unit id is empty) and, shown, reports opening,
// started, rewarded, closed and leaves the ad unloaded. Load results and show events arrive on the next frame
// (NextFrame), never inside the call, as the SDK answers later.
using System;

namespace GoogleMobileAds.Api
{
    public static class MobileAds
    {
        public static void Initialize(string appId) { Console.Out.WriteLine("MobileAds.Initialize appId=" + appId); }
    }

    public class AdRequest
    {
        AdRequest() { }

        public class Builder
        {
            public Builder AddTestDevice(string deviceId) { return this; }
            public AdRequest Build() { return new AdRequest(); }
        }
    }

    public class AdSize
    {
        public static readonly AdSize Banner = new AdSize("320x50");

        internal readonly string size;

        AdSize(string size) { this.size = size; }
    }

    public enum AdPosition { Top, Bottom, TopLeft, TopRight, BottomLeft, BottomRight, Center }

    public class AdFailedToLoadEventArgs : EventArgs { }

    public class Reward : EventArgs { }

    public class BannerView
    {
        readonly string adUnitId;
        readonly AdSize adSize;
        readonly AdPosition position;

        public BannerView(string adUnitId, AdSize adSize, AdPosition position)
        {
            this.adUnitId = adUnitId;
            this.adSize = adSize;
            this.position = position;
        }

        public void LoadAd(AdRequest request)
        {
            Console.Out.WriteLine("BannerView.LoadAd adUnitId=" + adUnitId + " size=" + adSize.size + " position=" + position);
        }
    }

    public class RewardBasedVideoAd
    {
        static RewardBasedVideoAd instance;

        UnityEngine.Object world;   // a new world (after the host's reset) gets a new ad without old handlers
        bool loaded;

        public static RewardBasedVideoAd Instance
        {
            get
            {
                if (instance == null || instance.world != NextFrame.Runner()) instance = new RewardBasedVideoAd { world = NextFrame.Runner() };
                return instance;
            }
        }

        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdOpening;
        public event EventHandler<EventArgs> OnAdStarted;
        public event EventHandler<Reward> OnAdRewarded;
        public event EventHandler<EventArgs> OnAdClosed;
#pragma warning disable CS0067   // the player never leaves the application here
        public event EventHandler<EventArgs> OnAdLeavingApplication;
#pragma warning restore CS0067

        public void LoadAd(AdRequest request, string adUnitId)
        {
            NextFrame.Post(() =>
            {
                if (string.IsNullOrEmpty(adUnitId))
                {
                    if (OnAdFailedToLoad != null) OnAdFailedToLoad(this, new AdFailedToLoadEventArgs());
                    return;
                }
                loaded = true;
                if (OnAdLoaded != null) OnAdLoaded(this, EventArgs.Empty);
            });
        }

        public bool IsLoaded() { return loaded; }

        public void Show()
        {
            if (!loaded) return;
            loaded = false;
            Console.Out.WriteLine("RewardBasedVideoAd.Show");
            NextFrame.Post(() =>
            {
                if (OnAdOpening != null) OnAdOpening(this, EventArgs.Empty);
                if (OnAdStarted != null) OnAdStarted(this, EventArgs.Empty);
                if (OnAdRewarded != null) OnAdRewarded(this, new Reward());
                if (OnAdClosed != null) OnAdClosed(this, EventArgs.Empty);
            });
        }
    }
}
