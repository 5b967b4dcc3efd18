/*
 * Asks the player to allow local notifications. Show and BT_Ok each log an analytics event
 * carrying the current stage and level. BT_Close starts exit state 1 and restores taps and time
 * scale, and BT_Ok does the same before registering for notifications. A_Hide deactivates the
 * object.
 */
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;

/// <summary>
/// Notification menu.
/// </summary>
public class NotificationMenu : Menu
{
    public Animator ani;
    public Text handler;
    public Text description;
    public Text buttonOk;
    public Text buttonCancel;

    //==============================================================================
    
    public override void Show()
    {
        this.ani.SetInteger ("state", 0);
        base.Show ();
        ManualUpdate ();

        Dictionary<string, object> dict = new Dictionary<string, object> ();
        dict.Add ("stage", GameManager.instance.currentStage);
        dict.Add ("level", GameManager.instance.currentLevel);
        AnalyticsSystem.Send ("notification_Show", dict);
    }

    //==============================================================================

    private void ManualUpdate ()
    {
        this.buttonOk.text = "Okay";
        this.buttonCancel.text = "Not Now";
        this.handler.text = "Let Junior notify you?";
        this.description.text = "We will send notifications when energy is full and Junior is ready to play again.";
    }

    #region BT_METHODS

    public void BT_Ok ()
    {
        // BT_Close runs first, so taps and time scale are restored before registration is
        // requested.
        BT_Close ();
        LocalNotification.instance.RegisterForNotif();
        
        Dictionary<string, object> dict = new Dictionary<string, object> ();
        dict.Add ("stage", GameManager.instance.currentStage);
        dict.Add ("level", GameManager.instance.currentLevel);
        AnalyticsSystem.Send ("notification_Registered", dict);
    }

    public void BT_Close ()
    {
        GameManager.instance.SoundClick ();
        this.ani.SetInteger ("state", 1);
        Universe.instance.canTap = true;
        Time.timeScale = 1;
    }

    #endregion BT_METHODS

    public void A_Hide ()
    {
        base.Hide ();
    }

    //==============================================================================
}
