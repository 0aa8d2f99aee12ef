// Stand-in for the ad SDK's InterstitialAd (GoogleMobileAds.Api): no ad is fetched or shown; a load answers on a later frame and Show runs through the ad's events at once.
using System;

namespace GoogleMobileAds.Api
{
    public class InterstitialAd
    {
        private bool m_Loaded;
        private bool m_Destroyed;

        public InterstitialAd(string adUnitId)
        {
        }

        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdOpening;
        public event EventHandler<EventArgs> OnAdClosed;

        /// <summary>
        /// Never raised: nothing here leaves the application.
        /// </summary>
        public event EventHandler<EventArgs> OnAdLeavingApplication
        {
            add { }
            remove { }
        }

        /// <summary>
        /// On a later frame, the ad becomes loaded and raises OnAdLoaded, or, when the host set
        /// AdStandIn.FailNextLoad, raises OnAdFailedToLoad. A destroyed ad never answers.
        /// </summary>
        public void LoadAd(AdRequest request)
        {
            bool fail = AdStandIn.TakeFailure();
            AdStandIn.Later(() =>
            {
                if (m_Destroyed)
                    return;
                if (fail)
                {
                    OnAdFailedToLoad?.Invoke(this, new AdFailedToLoadEventArgs { Message = "No fill" });
                    return;
                }
                m_Loaded = true;
                OnAdLoaded?.Invoke(this, EventArgs.Empty);
            });
        }

        public bool IsLoaded()
        {
            return m_Loaded;
        }

        /// <summary>
        /// A loaded ad opens and is closed by the player; it is then used up.
        /// </summary>
        public void Show()
        {
            if (!m_Loaded)
                return;
            m_Loaded = false;
            OnAdOpening?.Invoke(this, EventArgs.Empty);
            OnAdClosed?.Invoke(this, EventArgs.Empty);
        }

        public void Destroy()
        {
            m_Loaded = false;
            m_Destroyed = true;
        }
    }
}
