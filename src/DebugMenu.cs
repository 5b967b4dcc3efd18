/*
 * Debug menu whose buttons open the mediation test suite, toggle an FPS object, unlock all
 * progress and show a Tapdaq interstitial.
 */
using UnityEngine;

public class DebugMenu : Menu
{

    public GameObject fps;

    public override void Show()
    {
        base.Show();
    }

    public override void Hide()
    {
        base.Hide();
    }

    public void BT_Ads()
    {
        AdsManager.instance.ShowTestAds();
    }

    public void BT_FPS()
    {
        fps.SetActive(!fps.activeSelf);
    }

    public void BT_DisableMenu()
    {
        // Alpha 0 only hides the game menu visually; its CanvasGroup still takes input unless
        // other settings change.
        MenuManager.instance.gameMenu.GetComponent<CanvasGroup>().alpha = 0;
    }

    public void BT_OpenLevels()
    {
        Progress.OpenAllProgress();
    }

    public void BT_ShowTapdaq()
    {
        Tapdaq.AdManager.ShowInterstitial("bootup");
    }


}
