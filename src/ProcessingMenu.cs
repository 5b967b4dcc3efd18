/*
 * Busy overlay showing "Processing..". Show activates it and sets the text, Hide only sets the
 * animator to exit state 1, and A_Hide deactivates the object.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Processing menu.
/// </summary>
public class ProcessingMenu : Menu
{
    public Animator ani;
    public Text processingText;

    //==============================================================================

    public override void Show()
    {
        base.Show ();
        ManualUpdate ();
    }

    //==============================================================================

    private void ManualUpdate ()
    {
        this.processingText.text = "Processing..";
    }

    public override void Hide()
    {
        this.ani.SetInteger ("state", 1);
    }

    public void A_Hide ()
    {
        base.Hide ();
    }
}
