// Stand-in for the ad SDK's MobileAds entry point (GoogleMobileAds.Api): no ad service is rebuilt; Initialize only records that it ran.
namespace GoogleMobileAds.Api
{
    public static class MobileAds
    {
        /// <summary>
        /// True once Initialize has run (until the world is cleared).
        /// </summary>
        public static bool Initialized
        {
            get { return AdStandIn.mobileAdsInitialized; }
        }

        public static void Initialize(string appId)
        {
            AdStandIn.mobileAdsInitialized = true;
        }
    }
}
