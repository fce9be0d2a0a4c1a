// Stand-in for the GoogleMobileAd plugin, an ad service: no network and no ads, only the calls
// MainScript makes. An interstitial is shown and closed by the player at once; a banner is loaded
// as soon as it is created.
using UnityEngine;

public static class GoogleMobileAd
{
    public static bool IsInterstitialReady;
    public static event System.Action OnInterstitialClosed;

    public static void Init()
    {
    }

    public static GoogleMobileAdBanner CreateAdBanner()
    {
        return new GoogleMobileAdBanner();
    }

    public static void LoadInterstitialAd()
    {
        IsInterstitialReady = true;
    }

    public static void ShowInterstitialAd()
    {
        Engine.Note("interstitial shown");
        IsInterstitialReady = false;
        if (OnInterstitialClosed != null)
        {
            OnInterstitialClosed();
        }
    }
}

public class GoogleMobileAdBanner
{
    public bool IsLoaded = true, IsOnScreen;

    public void Show()
    {
        IsOnScreen = true;
    }

    public void Hide()
    {
        IsOnScreen = false;
    }
}
