/*
 * Shows a menu whose text comes from typeOfMenu and countOfItems: only Energy sets the header, and
 * the description always shows countOfItems. BT_Close sets animator state 1, and the clip for that
 * state ends with an event that calls A_Hide, which hides the menu.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Tells the player what was added to the account.
/// </summary>
public class AddItemsMenu : Menu
{
    public Animator ani;
    public Text Header_text;
    public Text Description_text;

    public Type typeOfMenu;
    public string countOfItems;

    public enum Type
    {
        Energy
    }

    public override void Show()
    {
        base.Show();
        ManualUpdate();
    }

    void ManualUpdate()
    {
        if (typeOfMenu == Type.Energy)
        {
            Header_text.text = "Energy";
        }
        Description_text.text = countOfItems;
    }

    public void BT_Close()
    {
        GameManager.instance.SoundClick();
        ani.SetInteger("state", 1);
    }

    public void A_Hide()
    {
        base.Hide();
    }
}
