// A stand-in for Google Mobile Ads (GoogleMobileAds.Api), not the real SDK: written from the calls
// the game makes. No ad is fetched or shown; Show only prints that the interstitial was shown.
using System;

namespace GoogleMobileAds.Api
{
    public static class MobileAds
    {
        public static void Initialize(string appId) { }
    }

    public sealed class AdRequest
    {
        AdRequest() { }

        public sealed class Builder
        {
            public AdRequest Build() => new AdRequest();
        }
    }

    public sealed class InterstitialAd
    {
        public InterstitialAd(string adUnitId) { }

        public void LoadAd(AdRequest request) { }

        public void Show() => Console.Out.WriteLine("interstitial shown");
    }
}
