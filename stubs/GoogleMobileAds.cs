// Stand-in for Google's mobile ad SDK (GoogleMobileAds.Api): it shows no ad and prints that a
// banner was asked for.
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public enum AdPosition { Bottom }

    public class AdSize
    {
        public static readonly AdSize Banner = new AdSize();
    }

    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() => new AdRequest();
        }
    }

    public class BannerView
    {
        readonly string adUnitId;

        public BannerView(string adUnitId, AdSize size, AdPosition position) { this.adUnitId = adUnitId; }

        public void LoadAd(AdRequest request) => Engine.Say("ad: banner asked for (" + adUnitId + "), none shown");
    }
}
