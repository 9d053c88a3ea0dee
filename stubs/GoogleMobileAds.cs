// Stand-in for Google Mobile Ads: an ad loads at once; showing it prints a line, and a rewarded
// video then raises started, rewarded and closed.
using System;

namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Imitates the Google Mobile Ads request builder, rewarded video singleton and interstitial
    /// ad.
    /// </summary>
    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build()
            {
                return new AdRequest();
            }
        }
    }

    public class RewardBasedVideoAd
    {
        static readonly RewardBasedVideoAd instance = new RewardBasedVideoAd();
        bool loaded;

        RewardBasedVideoAd()
        {
        }

        public static RewardBasedVideoAd Instance
        {
            get { return instance; }
        }

        public event EventHandler<EventArgs> OnAdStarted;
        public event EventHandler<EventArgs> OnAdRewarded;
        public event EventHandler<EventArgs> OnAdClosed;

        public void LoadAd(AdRequest request, string adUnitId)
        {
            loaded = true;
        }

        public bool IsLoaded()
        {
            return loaded;
        }

        public void Show()
        {
            if (!loaded)
            {
                return;
            }
            Console.WriteLine("video plays");
            loaded = false;
            OnAdStarted?.Invoke(this, EventArgs.Empty);
            OnAdRewarded?.Invoke(this, EventArgs.Empty);
            OnAdClosed?.Invoke(this, EventArgs.Empty);
        }
    }

    public class InterstitialAd
    {
        bool loaded;

        public InterstitialAd(string adUnitId)
        {
        }

        public void LoadAd(AdRequest request)
        {
            // The real SDK loads in the background, so IsLoaded right after LoadAd is usually
            // false there.
            loaded = true;
        }

        public bool IsLoaded()
        {
            return loaded;
        }

        public void Show()
        {
            if (loaded)
            {
                Console.WriteLine("full-screen ad shows");
                loaded = false;
            }
        }
    }
}
