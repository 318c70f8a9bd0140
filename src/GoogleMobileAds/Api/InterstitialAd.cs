using GoogleMobileAds.Common;

namespace GoogleMobileAds.Api
{
    /// <summary>
    /// A full-screen ad; the platform client is created with it.
    /// </summary>
    public class InterstitialAd
    {
        private IGoogleMobileAdsInterstitialClient client;

        public InterstitialAd(string adUnitId)
        {
            client = new AdNetworkClient();
            client.CreateInterstitialAd(adUnitId);
        }

        public void LoadAd(AdRequest request)
        {
            client.LoadAd(request);
        }

        /// <summary>
        /// Shows the ad only once it has loaded.
        /// </summary>
        public void Show()
        {
            if (client.IsLoaded())
            {
                client.ShowInterstitial();
            }
        }
    }
}
