/*
 * Shows Google Mobile Ads banner and interstitial ads, gated on the player profile's show-ads
 * flag. The static constructor runs once, before the first use of any member, and requests both
 * ads then. When the flag is off at that moment, both fields stay null and the show and hide calls
 * do nothing for the rest of the run. Showing an interstitial at once requests the next one, so a
 * later call can show that one after it loads.
 */
using UnityEngine;
using GoogleMobileAds.Api;

/// <summary>
/// Holds only static members, and being abstract it cannot be instantiated, so it is used through
/// the class name.
/// </summary>
public abstract class AdManager 
{
    private static InterstitialAd interstitial;
    private static BannerView bannerView;

    static AdManager()
    {
        RequestBanner ();
        RequestInterstitial ();
    }

    private static void RequestBanner()
    {
        if (!ProfileManager.GetPlayerProfile ().GetShowAds())
        {
            return;
        }

        string adUnitId = "YOUR_BANNER_AD_UNIT_ID";

        // Create a 320x50 banner at the top of the screen.
        bannerView = new BannerView(adUnitId, AdSize.Banner, AdPosition.Top);
        
        AdRequest request = CreateAdRequest(); 
        
        // Load the banner with the request.
        bannerView.LoadAd(request);
    }

    private static void RequestInterstitial ()
    {
        if (!ProfileManager.GetPlayerProfile ().GetShowAds())
        {
            return;
        }

        string adUnitId = "YOUR_INTERSTITIAL_AD_UNIT_ID";
 
        // Initialize an InterstitialAd.
        interstitial = new InterstitialAd(adUnitId);
        
        AdRequest request = CreateAdRequest();
        
        // Load the interstitial with the request.
        interstitial.LoadAd(request);
    }

    public static void DisplayBannerAd()
    {
        if (!ProfileManager.GetPlayerProfile ().GetShowAds())
        {
            return;
        }

        if (bannerView != null)
        {
            bannerView.Show ();
        }
     }

    public static void HideBannerAd()
    {
        if (!ProfileManager.GetPlayerProfile ().GetShowAds())
        {
            return;
        }

        if (bannerView != null)
        {
            bannerView.Hide ();
        }
     }

    public static void DisplayFullscreenAd()
    {
        if (!ProfileManager.GetPlayerProfile ().GetShowAds())
        {
            return;
        }

        // IsLoaded stays false until the request completes, so a call made before then shows
        // nothing and does not request again.
        if (interstitial != null && interstitial.IsLoaded())
        {
            interstitial.Show();
            RequestInterstitial ();
        }
    }

    private static AdRequest CreateAdRequest()
    {
        return new AdRequest.Builder()
            .AddTestDevice("SIMULATOR")
            .Build();
    }

}
