// Stand-in for the Google Mobile Ads plug-in (GoogleMobileAds.Api): not the ad service. An ad loads
// at once, a fullscreen ad object shows only one ad, and showing and hiding print one line.
using System;

namespace GoogleMobileAds.Api
{
    public enum AdSize { Banner }
    public enum AdPosition { Top }

    public class AdRequest
    {
        public class Builder
        {
            public Builder AddTestDevice(string deviceId) { return this; }
            public AdRequest Build() { return new AdRequest(); }
        }
    }

    public class BannerView
    {
        public BannerView(string adUnitId, AdSize size, AdPosition position) { }
        public void LoadAd(AdRequest request) { }
        public void Show() { Console.WriteLine("banner ad shown"); }
        public void Hide() { Console.WriteLine("banner ad hidden"); }
    }

    public class InterstitialAd
    {
        private bool loaded, shown;
        public InterstitialAd(string adUnitId) { }
        public void LoadAd(AdRequest request) { loaded = !shown; }
        public bool IsLoaded() { return loaded; }
        public void Show() { loaded = false; shown = true; Console.WriteLine("fullscreen ad shown"); }
    }
}
