/*
 * Each ShowFullNormal call creates, loads and tries to show a fresh interstitial ad.
 */
using GoogleMobileAds.Api;

public class MyAdvertisement
{
    private static string IdInterstitialAndroid = "YOUR_ANDROID_INTERSTITIAL_AD_UNIT_ID";

    // quang cao toan man hinh
    public static void ShowFullNormal()
    {
        InterstitialAd interstitial = new InterstitialAd(IdInterstitialAndroid);
        interstitial.LoadAd(new AdRequest.Builder().Build());
        // If the ad is not loaded by this check, nothing is shown.
        if (interstitial.IsLoaded())
        {
            interstitial.Show();
        }
    }
}
