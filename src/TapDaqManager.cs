/*
 * Initializes Tapdaq, loads the bootup interstitial once its config arrives, and shows it the
 * first time any ad becomes available.
 */
using Tapdaq;
using UnityEngine;

public class TapDaqManager : MonoBehaviour
{
    private bool showed;

    void Start()
    {
        AdManager.Init();
    }

    void OnEnable()
    {
        TDCallbacks.TapdaqConfigLoaded += OnTapdaqConfigLoaded;
        TDCallbacks.AdAvailable += OnAdAvailable;
    }

    private void OnTapdaqConfigLoaded()
    {
        AdManager.LoadInterstitial("bootup");
    }

    private void OnAdAvailable(TDAdEvent e)
    {
        // showed limits this to one show per component.
        if (!showed)
        {
            showed = true;
            AdManager.ShowInterstitial("bootup");
        }
    }
}
