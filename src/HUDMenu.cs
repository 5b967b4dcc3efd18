/*
 * Keeps the top bar's star, coin and energy labels in step with Progress and GameManager, and
 * refreshes stars and energy every frame from Update. Show and Hide only drive the animator's
 * "state" parameter, with 0 for entering and 1 for leaving. The GameObject is deactivated later by
 * A_Hide, so calling Hide alone leaves the menu active.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// HUD menu.
/// </summary>
public class HUDMenu : Menu
{
    public Text countOfEnergy;
    public Text timerOfEnergy;
    public Text countOfStars;
    public Text countOfCoins;
    public Animator ani;

    //==============================================================================

    public override void Show()
    {
        base.Show ();
        this.ani.SetInteger ("state", 0);
        ManualUpdate ();
    }

    //==============================================================================

    #region BT_METHODS

    public void BT_AddEnergy ()
    {
        GameManager.instance.SoundClick ();
        (MenuManager.instance.energyMenu as EnergyMenu).typeOfMenu = 0;
        // typeOfMenu is set to 0 before Show, so the value is already in place when the energy
        // menu opens. The as-cast yields null if energyMenu is not an EnergyMenu.
        MenuManager.instance.energyMenu.Show ();
    }

    public void BT_Shop ()
    {
    }

    #endregion BT_METHODS

    //==============================================================================

    public void ManualUpdate ()
    {
        countOfStars.text = Progress.TotalStars (0).ToString ();
    }

    private void Update ()
    {
        countOfStars.text = Progress.TotalStars (0).ToString ();
        ManualUpdateEnergy ();
    }

    public void ManualUpdateCoins ()
    {
        // Bumps the displayed number instead of reading a stored total, so "12" becomes "13". The
        // label must already hold an integer, or int.Parse throws.
        countOfCoins.text = (int.Parse (countOfCoins.text) + 1).ToString ();
    }

    public void ManualUpdateStars ()
    {
        countOfStars.text = (int.Parse (countOfStars.text) + 1).ToString ();
    }

    public void ManualUpdateEnergy ()
    {
        // The countdown label shows only while energy differs from the GameManager maximum, and
        // the count reads like "3/5".
        if (Progress.Energy == GameManager.instance.countOfEnergy)
            timerOfEnergy.gameObject.SetActive (false);
        else
            timerOfEnergy.gameObject.SetActive (true);

        countOfEnergy.text = Progress.Energy.ToString () + "/" + GameManager.instance.countOfEnergy;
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
