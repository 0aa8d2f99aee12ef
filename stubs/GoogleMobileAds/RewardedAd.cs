// Stand-in for the ad SDK's RewardedAd (GoogleMobileAds.Api): no ad is fetched or shown; a load answers on a later frame and Show pays the reward at once.
using System;

namespace GoogleMobileAds.Api
{
    public class RewardedAd
    {
        private bool m_Loaded;

        public RewardedAd(string adUnitId)
        {
        }

        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdErrorEventArgs> OnAdFailedToLoad;
        public event EventHandler<AdErrorEventArgs> OnAdFailedToShow;
        public event EventHandler<EventArgs> OnAdOpening;
        public event EventHandler<Reward> OnUserEarnedReward;
        public event EventHandler<EventArgs> OnAdClosed;

        /// <summary>
        /// On a later frame, the ad becomes loaded and raises OnAdLoaded, or, when the host set
        /// AdStandIn.FailNextLoad, raises OnAdFailedToLoad.
        /// </summary>
        public void LoadAd(AdRequest request)
        {
            bool fail = AdStandIn.TakeFailure();
            AdStandIn.Later(() =>
            {
                if (fail)
                {
                    OnAdFailedToLoad?.Invoke(this, new AdErrorEventArgs { Message = "No fill" });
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
        /// A loaded ad opens, is watched to the end (the reward is earned) and closed; it is then
        /// used up. Showing an ad that is not loaded raises OnAdFailedToShow.
        /// </summary>
        public void Show()
        {
            if (!m_Loaded)
            {
                OnAdFailedToShow?.Invoke(this, new AdErrorEventArgs { Message = "Ad not ready" });
                return;
            }
            m_Loaded = false;
            OnAdOpening?.Invoke(this, EventArgs.Empty);
            OnUserEarnedReward?.Invoke(this, new Reward { Type = "Reward", Amount = 1 });
            OnAdClosed?.Invoke(this, EventArgs.Empty);
        }
    }
}
