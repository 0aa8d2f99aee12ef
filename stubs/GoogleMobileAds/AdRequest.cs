// Stand-in for the ad SDK's AdRequest and its Builder (GoogleMobileAds.Api): no ad service is rebuilt; a request is an empty token for LoadAd.
namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
        private AdRequest()
        {
        }

        public class Builder
        {
            public AdRequest Build()
            {
                return new AdRequest();
            }
        }
    }
}
