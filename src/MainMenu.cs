/*
 * Title screen whose buttons open other menus, the social leaderboard and achievements, a link or
 * a store search. BT_MoreGames sends an analytics event before opening its link. BT_Trick and
 * BT_RateMe together form a hidden tap sequence that reveals trickButton, and both counters reset
 * on Show.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Main menu.
/// </summary>
public class MainMenu : Menu
{
    public SoundButton soundButton;
    public Animator ani;
    public GameObject trickButton;
    public GameObject trickFPS;
    private int pressedTrick;
    private int pressedTrick2;

    //==============================================================================

    #region BT_METHODS

    public void BT_Trick()
    {
        // Tap BT_Trick three times and then BT_RateMe, so that PressTrick raises pressedTrick2 and
        // zeroes pressedTrick. After two such rounds, the next BT_Trick shows trickButton. A
        // fourth BT_Trick before BT_RateMe misses the exact ==3 check until Show resets the
        // counters.
        this.pressedTrick++;

        if (this.pressedTrick2 == 2)
        {
            GameManager.instance.SoundClick ();
            trickButton.SetActive (true);
        }

        if (this.pressedTrick2 == 3)
        {
        }
    }

    private void PressTrick ()
    {
        if (this.pressedTrick == 3)
        {
            this.pressedTrick2++;
            this.pressedTrick = 0;
        }
    }

    public override void Show()
    {
        base.Show ();
        ManualUpdate ();
        this.pressedTrick = 0;
        this.pressedTrick2 = 0;
        this.trickButton.SetActive (false);
        MenuManager.instance.shutter.Hide (0.2f);
    }

    public void BT_Ads ()
    {
        MenuManager.instance.debugMenu.Show();
    }

    public void BT_Play ()
    {
        // The menu deactivates at once, before the shutter runs sh_BT_Play.
        base.Hide ();
        GameManager.instance.SoundClick ();
        MenuManager.instance.shutter.Show(sh_BT_Play);
    }

    private void sh_BT_Play()
    {
        MenuManager.instance.stageMenu.Show ();
    }

    public void BT_Liderboard ()
    {
        GameManager.instance.SoundClick ();
        SocialManager.BT_ShowLiderboard ();
    }

    public void BT_Awards ()
    {
        GameManager.instance.SoundClick ();
        SocialManager.ShowAchievements ();
    }

    public void BT_RateMe ()
    {
        GameManager.instance.SoundClick ();
        MenuManager.instance.feedbackMenu.Show ();
        PressTrick ();
    }

    public void BT_FacebookLogin ()
    {
        GameManager.instance.SoundClick ();
        LinksManager.Facebook ();
    }

    public void BT_MoreGames ()
    {
        // count is how many of stages 1 to 5 have more than one star in total. If only stages 1
        // and 2 qualify, count is 2, and TotalStars(2) is sent as "level".
        int count = 0;

        for (int i = 1; i <= 5; i++)
        {
            if (Progress.TotalStars (i) > 1)
                count++;
        }

        int stars = Progress.TotalStars (count);

        Dictionary<string, object> dict = new Dictionary<string, object>();
        dict.Add("stage", count);
        dict.Add("level", stars);
        AnalyticsSystem.Send("moreGames", dict);

        // The store search opens only after the analytics event has been sent.
        Application.OpenURL("market://search?q=pub:SOLROZO%20Games");
    }

    public void BT_Credits ()
    {
        MenuManager.instance.creditsMenu.Show ();
    }

    public void BT_Settings ()
    {
        GameManager.instance.SoundClick ();
        MenuManager.instance.gameSettingsMenu.Show ();
    }

    #endregion BT_METHODS

    //==============================================================================

    private void ManualUpdate ()
    {
        this.soundButton.ManualUpdate ();
    }

    public void A_Hide()
    {
        base.Hide ();
    }

    //==============================================================================

}
