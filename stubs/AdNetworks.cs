// Stand-ins for the three ad networks' SDKs (Unity Ads, Google AdMob, Heyzap), with only the
// members AdsManager calls. No ad service is reached: an ad is ready once asked for, and showing
// one prints it.
using System;

namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        static bool initialized;

        public static void Initialize(string gameId) { initialized = true; }
        public static bool IsReady() { return initialized; }
        public static void Show() { Console.WriteLine("ad: Unity Ads interstitial"); }
    }
}

namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() { return new AdRequest(); }
        }
    }

    public class InterstitialAd
    {
        bool loaded;

        public InterstitialAd(string adUnitId) { }
        public void LoadAd(AdRequest request) { loaded = true; }
        public bool IsLoaded() { return loaded; }
        public void Show() { Console.WriteLine("ad: AdMob interstitial"); }
    }
}

namespace Heyzap
{
    public static class HeyzapAds
    {
        public const int FLAG_NO_OPTIONS = 0;

        public static void Start(string publisherId, int options) { }
    }

    public static class HZInterstitialAd
    {
        static bool fetched;

        public static void Fetch() { fetched = true; }
        public static bool IsAvailable() { return fetched; }
        public static void Show() { Console.WriteLine("ad: Heyzap interstitial"); }
    }
}
