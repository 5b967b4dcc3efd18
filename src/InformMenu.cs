/*
 * Modal message box. Show plays the enter state, blocks taps on Universe when one exists and
 * freezes time. BT_Close reverses both and starts exit state 1, and A_Hide finally deactivates the
 * object.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Inform menu.
/// </summary>
public class InformMenu : Menu
{
    public Animator ani;
    public Text info;
    public Text buttonOk;

    public override void Show()
    {
        this.ani.SetInteger ("state", 0);
        base.Show ();

        if (Universe.instance != null)
            Universe.instance.canTap = false;
        
        Time.timeScale = 0;
    }

    #region BT_METHODS

    public void BT_Close()
    {
        GameManager.instance.SoundClick ();
        this.ani.SetInteger ("state", 1);

        if (Universe.instance != null)
            Universe.instance.canTap = true;
        
        Time.timeScale = 1;
    }

    #endregion BT_METHODS

    public void A_Hide ()
    {
        base.Hide ();
    }
}
