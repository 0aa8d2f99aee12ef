// Stand-in for the ad SDK's AppLovin mediation entry (GoogleMobileAds.Api.Mediation.AppLovin): no mediation is rebuilt; Initialize only records that it ran.
namespace GoogleMobileAds.Api.Mediation.AppLovin
{
    public static class AppLovin
    {
        /// <summary>
        /// True once Initialize has run (until the world is cleared).
        /// </summary>
        public static bool Initialized
        {
            get { return AdStandIn.appLovinInitialized; }
        }

        public static void Initialize()
        {
            AdStandIn.appLovinInitialized = true;
        }
    }
}
