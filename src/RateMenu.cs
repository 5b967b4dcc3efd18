/*
 * Rating prompt. Show logs "rateMenu_Show" with the current stage and level. Picking a star logs a
 * good or bad rating and jumps to the feedback menu. BT_Close logs the dismissal, counts a skip
 * and starts the exit animation.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// Rate menu.
/// </summary>
public class RateMenu : Menu
{
    public Animator ani;
    public Text question;
    public List<GameObject> stars = new List<GameObject>();

    public override void Show ()
    {
        this.ani.SetInteger ("state", 0);
        base.Show ();
        ManualUpdate ();
        
        Dictionary<string, object> dict = new Dictionary<string, object> ();
        dict.Add ("stage", GameManager.instance.currentStage);
        dict.Add ("level", GameManager.instance.currentLevel);
        AnalyticsSystem.Send ("rateMenu_Show", dict);
    }

    //==============================================================================

    private void ManualUpdate ()
    {
        this.question.text = "Could you please let us know how do you like Monsterland?";
    }

    //==============================================================================

    #region BT_METHODS

    public void BT_Star (int count)
    {
        GameManager.instance.SoundClick ();
        Dictionary<string, object> dict;

        // Four or five stars count as good and one to three as bad, so count 3 logs
        // "rateMenu_Bad".
        if (count > 3)
        {
            dict = new Dictionary<string, object> ();
            dict.Add ("stage", GameManager.instance.currentStage);
            dict.Add ("level", GameManager.instance.currentLevel);
            AnalyticsSystem.Send ("rateMenu_Good", dict);
        }
        else
        {
            dict = new Dictionary<string, object> ();
            dict.Add ("stage", GameManager.instance.currentStage);
            dict.Add ("level", GameManager.instance.currentLevel);
            AnalyticsSystem.Send ("rateMenu_Bad", dict);
        }

        MenuManager.instance.feedbackMenu.Show ();
        // A_Hide deactivates the menu at once with no exit animation. Unlike BT_Close, it leaves
        // Time.timeScale and canTap as they are.
        A_Hide ();
    }

    public void BT_Close ()
    {
        Dictionary<string, object> dict = new Dictionary<string, object> ();
        dict.Add ("stage", GameManager.instance.currentStage);
        dict.Add ("level", GameManager.instance.currentLevel);
        AnalyticsSystem.Send ("rateMenu_Close", dict);

        // Only the close button adds to Progress.RatedSkiped, and star choices never do.
        Progress.RatedSkiped++;
        GameManager.instance.SoundClick ();
        this.ani.SetInteger ("state", 1);

        if (Universe.instance != null)
            Universe.instance.canTap = true;

        // Returns time to normal speed whatever it was before Show.
        Time.timeScale = 1;
    }

    #endregion BT_METHODS

    public void A_Hide ()
    {
        base.Hide ();
    }
}
