/*
 * Pause screen. Show freezes time, blocks taps and pauses sound. BT_Play only starts exit state 1,
 * after which A_Hide undoes the pause and returns to the game menu. Exit and restart charge energy
 * only when Universe.firstTap is set.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// Pause menu.
/// </summary>
public class PauseMenu : Menu
{
    public Animator ani;
    public SoundButton soundButton;
    public Text currentLevel;
    public GameObject buttoNoAds;

    public override void Show()
    {
        // The label reads stage then level, e.g. "2-7" for stage 2, level 7.
        this.currentLevel.text = GameManager.instance.currentStage + "-" + GameManager.instance.currentLevel;
        // Freezing time also stops scaled-time coroutines and animations until A_Hide, BT_Exit or
        // BT_Restart sets it back to 1.
        Time.timeScale = 0;
        Universe.instance.canTap = false;
        SoundManager.instance.Pause (true);
        base.Show ();
        this.soundButton.ManualUpdate ();
    }

    private void Update ()
    {
        // Polled every frame, so the no-ads button disappears as soon as Progress.Ads becomes 1.
        if (Progress.Ads == 1)
            this.buttoNoAds.SetActive (false);
        else
            this.buttoNoAds.SetActive (true);
    }

    #region BT_METHODS

    public void BT_Play ()
    {
        GameManager.instance.SoundClick ();
        this.ani.SetInteger ("state", 1);
    }

    public void BT_Exit ()
    {
        GameManager.instance.SoundClick ();
        MenuManager.instance.shutter.Show (sh_BT_Exit);
    }

    private void sh_BT_Exit ()
    {
        // Time and taps are restored before the level is left, so the map does not open frozen.
        Time.timeScale = 1;
        Universe.instance.canTap = true;

        if (Universe.instance.firstTap)
            GameManager.instance.DeductEnergy ();
        
        MenuManager.instance.pauseMenu.Hide ();
        MenuManager.instance.GetLevelMenu ().Show ();
        GameManager.instance.ExitLevel ();
    }

    public void BT_Restart ()
    {
        GameManager.instance.SoundClick ();
        Time.timeScale = 1;
        Universe.instance.canTap = true;

        if (Universe.instance.firstTap)
            GameManager.instance.DeductEnergy ();
        
        // The pause and HUD menus are hidden and the game menu is shown before RestartLevel runs.
        // Sound resumes last.
        MenuManager.instance.pauseMenu.Hide ();
        MenuManager.instance.HUDMenu.Hide();
        MenuManager.instance.gameMenu.Show ();
        GameManager.instance.RestartLevel ();
        SoundManager.instance.Pause (false);
    }

    #endregion BT_METHODS

    public void A_Hide ()
    {
        SoundManager.instance.Pause (false);
        Time.timeScale = 1;
        Universe.instance.canTap = true;
        base.Hide ();
        MenuManager.instance.HUDMenu.Hide();
        MenuManager.instance.gameMenu.Show ();
    }
}
