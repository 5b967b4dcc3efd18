/*
 * Drives Heyzap interstitial, rewarded video and banner ads for the game through one shared
 * instance. Callers ask for an interstitial with a follow-up state. The manager then either shows
 * an ad, gated by a call count or a time delay, or goes straight to DoNext, which hides the
 * shutter and fires the next, restart or exit event. A rewarded video remembers a gift name and,
 * when the view completes, fires the matching entry of rewardedItem. Display listeners set in
 * Start pause sound while an ad is up and continue the flow when it hides, and server data read a
 * few seconds after start can replace the gating settings.
 */
using Heyzap;
using System;
using UnityEngine;
using UnityEngine.Events;

public class AdsManager : MonoBehaviour
{

    [Header("Ads Settings")]
    [Tooltip("Enter here the Heyzap Publisher ID")]
    public string HeyZap_ID = "YOUR_HEYZAP_PUBLISHER_ID";
    [Tooltip("Enter here the Applovin Publisher ID")]
    public string Applovin_ID = "YOUR_APPLOVIN_SDK_KEY";
    /// <summary>
    /// Count gates interstitials on the number of ShowInterstitial calls, Delay on wall-clock time
    /// since the last reset.
    /// </summary>
    public enum TypeDelay { Delay, Count };
    public TypeDelay typeDelay = TypeDelay.Count;
    public int adsDelay = 60; //Seconds
    /// <summary>
    /// Calls since the last interstitial attempt in Count mode; it is reset to 0 on an attempt and
    /// lowered by one after each rewarded gift, so it can drop below zero.
    /// </summary>
    int countOfAttempts = 0;
    /// <summary>
    /// With the default 5, calls one to five only raise countOfAttempts to 5, and the sixth call
    /// attempts an ad and resets it, so an ad is tried every sixth call.
    /// </summary>
    public int adsCount = 5; //Ads per pressses
    [Tooltip("Get Ads Rate From Remote Config in Heyzap Servers? Default: true.")]
    public bool getRemoteConfig = true;

    bool crosspromoOnScene = false;
    public bool useBanners = false;
    public bool useCrossPromo = true;
    string crossPromoTag = "startGame";

    public UnityEvent next, restart, exit; //What dow after,  this events are seted up in ShowInterstitial caller.

    public static AdsManager instance = null;
    public bool isFake = false;
    public UnityEvent noVideoAds; //Fired when there is no videoAds available and user want to see.

    /// <summary>
    /// Gift name stored by ShowRewardedVideo and matched against rewardedItem names in GetGift once
    /// the video completes.
    /// </summary>
    string currentGift = string.Empty;
    public bool verbose = false;

    public AdsGiftMap.AdsGiftEntry[] rewardedItem; //Array of entries, to store AdsGmap object.


    public UnityEvent showHalfShutter, hideHalfShutter; //Events to show or hide shutter when initialising ads or sales..
    public enum StateAfterAd { Next, Restart, Exit }; //Type of state
    StateAfterAd state = StateAfterAd.Next;

    /// <summary>
    /// Earliest moment the next Delay-mode interstitial may show; ResetTimer sets it adsDelay
    /// seconds ahead, so a changed adsDelay takes effect only at the next reset.
    /// </summary>
    DateTime startTime;


    private void Awake()
    {
        // The last AdsManager to awake becomes the shared instance that other scripts, such as
        // DebugMenu, reach through AdsManager.instance.
        instance = this;
    }

    void Start()
    {
        HeyzapAds.NetworkCallbackListener networkCallbackListener = delegate (string network, string callback)
        {
            if (verbose)
                Debug.Log("Heyzap [" + network + "]: " + callback);
        };
        HeyzapAds.SetNetworkCallbackListener(networkCallbackListener);

        // Fixed to 1, so the caching branch below always runs.
        int mode = 1;
        HeyzapAds.Start(HeyZap_ID, mode);
        SetListeners();

        //----------------ADS MANAGERMENT
        if (mode == 1)
        {
            CacheInterstitial();
            CacheRewarded();
            HZInterstitialAd.Fetch(crossPromoTag);
        }

        // Invoke finds the method by name after 5 seconds, so renaming getRemoteconfig would
        // silently stop this call.
        if (getRemoteConfig)
            Invoke("getRemoteconfig", 5);

        // Only Delay mode sets the timer at start, so the first interstitial waits adsDelay
        // seconds; if remote config switches to Delay later, startTime keeps its default, which is
        // already past.
        if (typeDelay == TypeDelay.Delay)
            ResetTimer();
    }

    void SetListeners()
    {
        //Set up interstinal ad events.
        HZInterstitialAd.AdDisplayListener listener = delegate (string adState, string adTag)
        {
            //When a video is abailable and cached.
            if (adState.Equals("available"))
            {
            }

            if (adState.Equals("click"))
            {
            }

            if (adState.Equals("fetch_failed"))
            {
                // A failed fetch immediately requests another interstitial so one can be ready for
                // the next ShowInterstitial.
                CacheInterstitial();

            }

            if (adState.Equals("show"))
            {
                if (SoundManager.instance != null)
                    SoundManager.instance.Pause(true);

                if (useBanners)
                    HideBanner();

            }

            if (adState.Equals("hide"))
            {
                if (SoundManager.instance != null)
                    SoundManager.instance.Pause(false);

                // When crosspromoOnScene is set, the hide only clears the flag and neither
                // restores banners nor runs DoNext; otherwise the state chosen in ShowInterstitial
                // runs here, which is how a shown interstitial continues the game.
                if (!crosspromoOnScene)
                {
                    if (useBanners)
                        ShowBanner();
                    DoNext();
                }
                else
                {
                    crosspromoOnScene = false;
                }
            }

        };

        HZInterstitialAd.SetDisplayListener(listener);

        //Set up of Rewardes
        HZIncentivizedAd.AdDisplayListener listenerVideo = delegate (string adState, string adTag)
        {
            if (adState.Equals("incentivized_result_complete"))
            {
                // The user has watched the entire video and should be given a reward.
                GetGift();
            }

            // An incomplete view grants nothing but still restores sound and hides the shutter
            // that ShowRewardedVideo showed.
            if (adState.Equals("incentivized_result_incomplete"))
            {
                // The user has not watched the entire video and should NOT be given a reward.
                UnPause();
            }

            if (adState.Equals("show"))
            {
                if (SoundManager.instance != null)
                    SoundManager.instance.Pause(true);

            }

            // Hide only restores sound; the shutter is hidden through GetGift or UnPause from the
            // result states.
            if (adState.Equals("hide"))
            {
                if (SoundManager.instance != null)
                    SoundManager.instance.Pause(false);

            }

        };

        HZIncentivizedAd.SetDisplayListener(listenerVideo);

    }


    //What to do after the video.
    void DoNext()
    {
        if (verbose)
            Debug.Log("Do: Next, Exit, Restart");

        // Hides the shutter shown by ShowInterstitial, which reaches DoNext either directly or
        // through the interstitial hide listener.
        hideHalfShutter.Invoke();
        if (state == StateAfterAd.Next)
            next.Invoke();
        else if (state == StateAfterAd.Restart)
            restart.Invoke();
        else if (state == StateAfterAd.Exit)
            exit.Invoke();

        // Requests a new interstitial after each continuation so one is cached for the next call.
        CacheInterstitial(); //Catche interstitial just for just after playing.

    }

    /// <summary>
    /// _state picks the event DoNext fires; strings other than next, exit or restart leave the
    /// previous state in place, and position is not read here.
    /// </summary>
    public void ShowInterstitial(string _state = "next", string position="default")
    {
        showHalfShutter.Invoke();

        if (verbose)
            Debug.Log("Should show ads or do state:" + _state + " with type of delay: " + typeDelay);


        if (_state == "next")
            state = StateAfterAd.Next;
        else if (_state == "exit")
            state = StateAfterAd.Exit;
        else if (_state == "restart")
            state = StateAfterAd.Restart;

        //------------ADS

        if (Progress.Ads != 1)
        {

            // Reached only when Progress.Ads is not 1; when it equals 1 no ad is attempted and the
            // game continues at once.
            if (typeDelay == TypeDelay.Count)
            {
                if (countOfAttempts >= adsCount)
                {
                    _ShowInterstitialAd();
                    // The counter resets even when no interstitial is cached and
                    // _ShowInterstitialAd falls straight through to DoNext.
                    countOfAttempts = 0;
                }
                else
                {
                    countOfAttempts++;

                    DoNext();
                }
            }
            else if (typeDelay == TypeDelay.Delay)
            {
                // The difference turns zero or negative once startTime has passed; e.g. with
                // adsDelay 60, a call 61 seconds after a reset shows an ad and starts a new
                // 60-second window.
                if ((startTime - DateTime.Now).TotalSeconds <= 0)
                {
                    _ShowInterstitialAd();
                    ResetTimer();

                }
                else
                {
                    DoNext();
                }
            }
            else
            {
                DoNext();
            }
        }
        else
        {
            DoNext();
        }
    }
    void _ShowInterstitialAd()
    {

        // With no cached interstitial, the call does not wait for one, so the caller's state still
        // runs.
        if (HZInterstitialAd.IsAvailable())
        {

            if (verbose)
                Debug.Log("Show interstitial");

            HZInterstitialAd.Show();
        }
        else
        {
            if (verbose)
                Debug.Log("There is not interstitial");

            if (verbose)
                Debug.Log("Do Next");
            DoNext();
        }
    }


    public void ShowTestAds()
    {
        HeyzapAds.ShowMediationTestSuite();
    }

    public void ShowRewardedVideo(string gift)
    {
        // Stored before showing because the completion listener receives only the ad state and
        // tag, not the gift.
        currentGift = gift;

        if (!isFake)
        {
            if (HZIncentivizedAd.IsAvailable())
            {
                showHalfShutter.Invoke();
                //The built-in placement "default"
                HZIncentivizedAd.Show();
            }
            else //There is not videoifi avaailable
            {
                // The shutter was not shown on this path, so only noVideoAds fires.
                noVideoAds.Invoke();
            }
        }
        else
        {
            // isFake grants the gift at once without any ad, through the same GetGift path as a
            // completed video.
            GetGift();
        }
    }

    public void UnPause()
    {
        if (SoundManager.instance != null)
            SoundManager.instance.Pause(false);
        hideHalfShutter.Invoke();
    }

    public void GetGift()
    {

        UnPause();

        // Linear search by exact name where the first match wins; an unknown gift name fires
        // nothing but still runs the counter and timer updates below.
        int j = -1;
        for (int i = 0; i < rewardedItem.Length; i++)
        {
            if (currentGift == rewardedItem[i].Name)
            {
                j = i;
                break;
            }
        }
        if (j >= 0)
            rewardedItem[j].giftEvent.Invoke();

        // Lowering the counter delays the next Count-mode interstitial by one call, and ResetTimer
        // restarts the Delay window, so a rewarded view also postpones interstitials.
        countOfAttempts--;
        //Set up timer to show next ads.
        ResetTimer();
    }


    void ResetTimer()
    {
        //Reset Count of ad delay
        startTime = System.DateTime.Now.AddSeconds(adsDelay);

    }

    //Cache rewarded video.
    public void CacheRewarded()
    {

        if (!HZIncentivizedAd.IsAvailable())
            HZIncentivizedAd.Fetch();

    }
    //Catche full screen interstitial
    public void CacheInterstitial()
    {

        // Interstitial caching and banners are skipped when Progress.Ads equals 1, while rewarded
        // videos are not gated by it.
        if (Progress.Ads != 1)
        {
            if (!HZInterstitialAd.IsAvailable())
                HZInterstitialAd.Fetch();
        }
    }

    public void ShowBanner()
    {
        if (Progress.Ads != 1)
        {
            // As with show, the options parameter gives you a way to specify a placement tag.
            // To use more than one tag (placement) in your game, follow the instructions at http://support.heyzap.com/hc/en-us/articles/204744205
            HZBannerShowOptions showOptions = new HZBannerShowOptions();

            // Sets the banner position.
            showOptions.Position = HZBannerShowOptions.POSITION_BOTTOM;
            HZBannerAd.ShowWithOptions(showOptions);
        }
    }

    public void HideBanner()
    {
        if (Progress.Ads != 1)
        {
            HZBannerAd.Hide();
        }
    }

    void getRemoteconfig()
    {
        try
        {
            string json = HeyzapAds.GetRemoteData();
            // A reply of two characters or fewer, such as an empty JSON object, counts as no
            // configuration and leaves every setting unchanged.
            if (json == null || json.Length <= 2)
                Debug.LogWarning("Ads Had not been setup on Heyzap. Please contact us to setup Ads count of server. This can be ignored. Remoteconfig Response:" + json);
            else
            {
                // JsonUtility leaves fields missing from the JSON at their defaults, so a reply
                // without count sets adsCount to 0, and Count-mode calls then attempt an ad
                // whenever countOfAttempts is not negative.
                RemoteConfig remoteData = JsonUtility.FromJson<RemoteConfig>(json);

                if (remoteData.typeOfDelay != null)
                {
                    // Only the exact lowercase strings count and delay switch modes; any other
                    // value keeps the current mode.
                    if (remoteData.typeOfDelay == "count")
                        typeDelay = TypeDelay.Count;
                    else if (remoteData.typeOfDelay == "delay")
                        typeDelay = TypeDelay.Delay;

                    if (verbose)
                        Debug.Log("New Type of delay from Heyzap Servers is:" + remoteData.typeOfDelay);
                }
                // A changed delay applies from the next ResetTimer, not to the window already
                // running.
                adsDelay = remoteData.time;
                if (verbose)
                    Debug.Log("New Dealay for ads from Heyzap Servers is:" + remoteData.time);

                adsCount = remoteData.count;
                if (verbose)
                    Debug.Log("New Count for ads from Heyzap Servers is:" + remoteData.count);

            }


        }
        catch (Exception e)
        {
            // Any exception is logged and ends the update; settings assigned before it stay in
            // effect.
            Debug.LogWarning("Exception getting ads count:" + e);
        }


    }

}
