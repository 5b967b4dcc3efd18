/*
 * Quit confirmation. BT_Close restores taps and time scale and starts exit state 1. BT_Ok does the
 * same, schedules a local notification and calls Application.Quit, which has no effect in the
 * editor.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Quit menu.
/// </summary>
public class QuitMenu : Menu
{
    public Animator ani;

    //==============================================================================

    public override void Show()
    {
        this.ani.SetInteger ("state", 0);
        base.Show();
    }

    //==============================================================================

    #region BT_METHODS

    public void BT_Ok ()
    {
        BT_Close ();
        LocalNotification.instance.SetNotification ();
        
        Application.Quit ();
    }

    public void BT_Close ()
    {
        GameManager.instance.SoundClick ();
        this.ani.SetInteger ("state", 1);

        // Universe.instance may be null here, so taps are re-enabled only when one exists.
        if (Universe.instance != null)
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
