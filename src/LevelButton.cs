/*
 * Drives one level tile on the map. Awake takes the level number from the digits in the
 * GameObject's name, ManualUpdate reads Progress to show the tile locked or open with up to three
 * stars, and BT_StartLevel hands loading to the shutter. LevelsMenu.Awake also assigns
 * numberOfLevel, stage and the label text.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// Level button.
/// </summary>
public class LevelButton : MonoBehaviour
{
    private Button button;                      // button component
    public GameObject plateStars;               // plate with stars
    public GameObject levelText;                // text with number of level
    
    public int stage;                           // stage of level
    public GameObject star1, star2, star3;      // stars (its images)
    
    private string overText;
    public int numberOfLevel;
    
    private void Awake ()
    {
        // Collects every digit character in name order, so "Level (12)" gives "12". The out value
        // of TryParse is overwritten by the int.Parse below. A name with no digits leaves overText
        // null, and int.Parse then throws.
        foreach (var symbol in this.gameObject.name)
            if (int.TryParse (symbol.ToString (), out numberOfLevel))
                overText += symbol.ToString ();

        numberOfLevel = int.Parse (overText);

        this.levelText.GetComponent<Text> ().text = numberOfLevel.ToString ();
        this.button = this.gameObject.GetComponent<Button> ();
    }

    //==============================================================================

    #region BT_METHODS

    public void BT_StartLevel ()
    {
        // Taps are ignored while the levels menu has canClickButton false, which On_Swipe sets
        // during a drag. Each accepted tap also locks swiping for half a second.
        if ((MenuManager.instance.GetLevelMenu () as LevelsMenu).canClickButton)
        {
            StartCoroutine ((MenuManager.instance.GetLevelMenu () as LevelsMenu).Canswipe ());
            MenuManager.instance.shutter.Show (t_StartLevel);
            SoundManager.instance.PlayMusic ("musicGame", true);
            GameManager.instance.SoundClick ();
        }
    }

    /// <summary>
    /// Passed to the shutter's Show. It loads the level by number, then swaps the HUD and the map
    /// for the game menu.
    /// </summary>
    private void t_StartLevel ()
    {
        GameManager.instance.LoadLevel (this.numberOfLevel);
        MenuManager.instance.HUDMenu.Hide ();
        MenuManager.instance.GetLevelMenu ().Hide ();
        MenuManager.instance.gameMenu.Show ();
    }

    #endregion BT_METHODS

    //==============================================================================

    public void ManualUpdate ()
    {
        // The Progress entries "open", "star1", "star2" and "star3" are read as flags, where 1
        // means set.
        if (Progress.LoadLevel (this.stage, this.numberOfLevel, "open") == 1)
        {
            this.plateStars.SetActive (true);
            this.levelText.gameObject.SetActive (true);

            if (this.button != null)
                this.button.interactable = true;
            
            if (Progress.LoadLevel (this.stage, this.numberOfLevel, "star1") == 1)
                this.star1.SetActive (true);
            else
                this.star1.SetActive (false);
            if (Progress.LoadLevel (this.stage, this.numberOfLevel, "star2") == 1)
                this.star2.SetActive (true);
            else
                this.star2.SetActive (false);
            if (Progress.LoadLevel (this.stage, this.numberOfLevel, "star3") == 1)
                this.star3.SetActive (true);
            else
                this.star3.SetActive (false);
        }
        else
        { 
            // Locked tiles are dimmed only when a Button was found in Awake.
            if (this.button != null)
            {
                this.levelText.gameObject.SetActive (false);
                this.button.interactable = false;
                this.plateStars.SetActive (false);
            }
        }
    }
}
