// Stand-in for the Tapdaq ads SDK: Init raises TapdaqConfigLoaded, LoadInterstitial raises
// AdAvailable, ShowInterstitial logs (no ad network is reached).
using System;
using UnityEngine;

namespace Tapdaq
{
    public class TDAdEvent
    {
        public string adType, message, tag;
        public TDAdEvent(string adType, string message, string tag) { this.adType = adType; this.message = message; this.tag = tag; }
    }

    public static class TDCallbacks
    {
        public static event Action TapdaqConfigLoaded;
        public static event Action<TDAdEvent> AdAvailable;
        internal static void ConfigLoaded() { if (TapdaqConfigLoaded != null) TapdaqConfigLoaded(); }
        internal static void Available(TDAdEvent e) { if (AdAvailable != null) AdAvailable(e); }
    }

    public static class AdManager
    {
        public static void Init() { TDCallbacks.ConfigLoaded(); }
        /// <summary>
        /// AdAvailable fires inside this call; the real SDK reports it later, after a network load.
        /// </summary>
        public static void LoadInterstitial(string tag) { TDCallbacks.Available(new TDAdEvent("INTERSTITIAL", "loaded", tag)); }
        public static void ShowInterstitial(string tag) { Debug.Log("Tapdaq: interstitial '" + tag + "' shown"); }
    }
}
