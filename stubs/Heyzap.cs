// Stand-in for the Heyzap ads SDK: no ad network is reached. Fetch makes an ad available; Show
// tells the display listener "show" (and for a rewarded video "incentivized_result_complete"),
// then "hide". An interstitial is used up; a rewarded video stays available, as the network readies
// the next one. The remote data is the HEYZAP_REMOTE_DATA environment variable, "{}" when unset.
using System;
using UnityEngine;

namespace Heyzap
{
    public static class HeyzapAds
    {
        public delegate void NetworkCallbackListener(string network, string callback);
        static NetworkCallbackListener networkListener;

        public static void SetNetworkCallbackListener(NetworkCallbackListener listener) { networkListener = listener; }
        public static void Start(string publisherId, int options) { Debug.Log("Heyzap: started"); }
        public static void ShowMediationTestSuite() { Debug.Log("Heyzap: mediation test suite"); }
        public static string GetRemoteData() { return Environment.GetEnvironmentVariable("HEYZAP_REMOTE_DATA") ?? "{}"; }
    }

    public static class HZInterstitialAd
    {
        public delegate void AdDisplayListener(string state, string tag);
        static AdDisplayListener listener;
        internal static bool Fetched;

        public static void SetDisplayListener(AdDisplayListener displayListener) { listener = displayListener; }
        public static void Fetch() { Fetch("default"); }
        public static void Fetch(string tag) { Fetched = true; }
        public static bool IsAvailable() { return Fetched; }

        public static void Show()
        {
            if (!Fetched) return;
            Fetched = false;
            Debug.Log("Heyzap: interstitial shown");
            if (listener == null) return;
            listener("show", "default");
            listener("hide", "default");
        }
    }

    public static class HZIncentivizedAd
    {
        public delegate void AdDisplayListener(string state, string tag);
        static AdDisplayListener listener;
        internal static bool Fetched;

        public static void SetDisplayListener(AdDisplayListener displayListener) { listener = displayListener; }
        public static void Fetch() { Fetched = true; }
        public static bool IsAvailable() { return Fetched; }

        public static void Show()
        {
            if (!Fetched) return;
            Debug.Log("Heyzap: rewarded video shown");
            if (listener == null) return;
            listener("show", "default");
            listener("incentivized_result_complete", "default");
            listener("hide", "default");
        }
    }

    public class HZBannerShowOptions
    {
        public const string POSITION_BOTTOM = "bottom";
        public string Position = POSITION_BOTTOM;
    }

    public static class HZBannerAd
    {
        public static void ShowWithOptions(HZBannerShowOptions options) { Debug.Log("Heyzap: banner shown at " + options.Position); }
        public static void Hide() { Debug.Log("Heyzap: banner hidden"); }
    }
}
