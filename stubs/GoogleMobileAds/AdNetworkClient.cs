// Stand-in for the ad network behind the plug-in's client interfaces. It serves no ad: it keeps and
// prints what it was asked to do.
using System;
using System.Collections.Generic;
using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    public class AdNetworkClient : IGoogleMobileAdsBannerClient, IGoogleMobileAdsInterstitialClient
    {
        /// <summary>
        /// Every client created in this process, in order.
        /// </summary>
        public static readonly List<AdNetworkClient> created = new List<AdNetworkClient>();

        public string kind;
        public string adUnitId;
        public string state;
        bool loaded;

        void Create(string kind, string adUnitId)
        {
            this.kind = kind;
            this.adUnitId = adUnitId;
            created.Add(this);
            Set("created");
        }

        void Set(string state)
        {
            this.state = state;
            Console.WriteLine("ad: " + kind + " " + adUnitId + " " + state);
        }

        public void CreateBannerView(string adUnitId, AdSize adSize, AdPosition position) { Create("banner", adUnitId); }
        public void CreateInterstitialAd(string adUnitId) { Create("interstitial", adUnitId); }

        public void LoadAd(AdRequest request)
        {
            loaded = true;
            Set("loaded");
        }

        public bool IsLoaded() { return loaded; }
        public void ShowBannerView() { Set("shown"); }
        public void HideBannerView() { Set("hidden"); }
        public void ShowInterstitial() { Set("shown"); }
        public void DestroyBannerView() { Set("destroyed"); }
        public void DestroyInterstitial() { Set("destroyed"); }
    }
}
