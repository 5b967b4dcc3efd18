/*
 * Announces a newly unlocked booster. Show fills the fixed texts and plays the click sound. BT_Ok
 * sets Progress.IsAlarmyAvailable, starts exit state 1, re-enables taps and calls the game menu's
 * ManualUpdate. A_Hide deactivates the object at the end.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

/// <summary>
/// New booster menu.
/// </summary>
public class NewBoosterMenu : Menu
{
    public Animator ani;
    public Text Header_text;
    public Text Description_text;
    public Text Bt1_text;

    public override void Show()
    {
        base.Show ();

        ManualUpdate ();

        GameManager.instance.SoundClick ();
    }

    private void ManualUpdate ()
    {
        Header_text.text = "Booster is unlocked!";        
        Description_text.text = "When you are stuck you can use Alarmy - most energetic alarm clock in the World. He immediately will wake Senior!";
        Bt1_text.text = "Okay";
    }
    public void BT_Ok ()
    {
        GameManager.instance.SoundClick ();
        Progress.IsAlarmyAvailable = true;
        ani.SetInteger ("state", 1);
        Universe.instance.canTap = true;
        (MenuManager.instance.gameMenu as GameMenu).ManualUpdate ();
    }

    public void A_Hide ()
    {
        base.Hide ();
    }
}
