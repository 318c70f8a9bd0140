using GoogleMobileAds.Common;

namespace GoogleMobileAds.Api
{
    /// <summary>
    /// A banner at a fixed screen position; the platform client is created with it.
    /// </summary>
    public class BannerView
    {
        private IGoogleMobileAdsBannerClient client;

        public BannerView(string adUnitId, AdSize adSize, AdPosition position)
        {
            client = new AdNetworkClient();
            client.CreateBannerView(adUnitId, adSize, position);
        }

        public void LoadAd(AdRequest request)
        {
            client.LoadAd(request);
        }

        public void Show()
        {
            client.ShowBannerView();
        }

        public void Hide()
        {
            client.HideBannerView();
        }
    }
}
