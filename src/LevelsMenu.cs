/*
 * Paged level map: each entry in levelPlates is one page of up to 15 level buttons, and curToggle
 * selects the visible page. Awake numbers the buttons across pages. Button taps and EasyTouch
 * swipes change curToggle, then DoTween slides the levelsMenu container to that page while
 * CheckToggles updates the page dots and arrows. Canswipe drops canSwipe for half a second after
 * each move. On_Swipe clears canClickButton while a finger drags, and CanClickButton restores it
 * half a second after DoTween.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Map menu.
/// </summary>
public class LevelsMenu : Menu
{
    public Animator ani;
    public int stage;
    public GameObject levelsMenu;                       // container of level pages
    public GameObject leftButton, rightButton;          // buttons left, rights
    public GameObject buttoNoAds;                       // button no ads
    public int curToggle;                               // current toggle
    public int countOfStages;                           // count of stages
    public List<GameObject> toggles = new List<GameObject>();           // toggles
    public List<GameObject> levelPlates = new List<GameObject>();       // levels
    /// <summary>
    /// Levels per page, also used as the page offset when numbering, so page i starts at level
    /// i*15+1.
    /// </summary>
    private int countOfLevels = 15;                     // count of level on every page
    private float coef = 1;
    public bool canSwipe;
    /// <summary>
    /// Tween duration factor. On_Swipe resets it from the drag length to a value between 0.5 and 1.
    /// </summary>
    public float time = 1;
    /// <summary>
    /// Page width in local units, so page n sits at local x -WW*n.
    /// </summary>
    public int WW = 1000;
    private bool canSwipeManual = true;
    /// <summary>
    /// Screen pixels per page-width unit, set in OnEnable. A 2000-pixel screen with WW 1000 gives
    /// 2.
    /// </summary>
    private float coefScreen = 1;
    public bool canClickButton = true;
    
    //==============================================================================

    private void Start ()
    {
        CheckToggles ();
        InitLevelButtons ();
    }

    /// <summary>
    /// Get levels
    /// </summary>
    private void Awake ()
    {
        // Scratch value only, since TryParse overwrites it for every character examined.
        int numberOfLevel = 0;
        // One page per plate. Toggles beyond that count are hidden so the dots match the pages.
        this.countOfStages = this.levelPlates.Count;

        for (int i = 0; i < this.toggles.Count; i++)
        {
            if (i < this.countOfStages)
                this.toggles[i].SetActive (true);
            else
                this.toggles[i].SetActive (false);
        }
        
        for (int i = 0; i < this.levelPlates.Count; i++)
        {
            foreach (Transform child in this.levelPlates[i].transform)
            {
                string overText = string.Empty;
                
                foreach (var symbol in child.gameObject.name)
                    if (int.TryParse (symbol.ToString (), out numberOfLevel))
                        overText += symbol.ToString ();

                // On the second page (i = 1), a child named "Button 3" becomes level 3 + 15 = 18,
                // and both its name and its label change to "18".
                numberOfLevel = int.Parse (overText);

                // Children whose own digits exceed 15 are hidden instead of numbered.
                if (numberOfLevel <= this.countOfLevels)
                {
                    child.gameObject.name = (numberOfLevel + i * this.countOfLevels).ToString ();
                    child.gameObject.GetComponent<LevelButton> ().numberOfLevel = numberOfLevel + i * this.countOfLevels;
                    child.gameObject.GetComponent<LevelButton> ().stage = this.stage;
                    child.gameObject.GetComponent<LevelButton> ().levelText.GetComponent<Text> ().text = (numberOfLevel + i * this.countOfLevels).ToString ();
                }
                else
                    child.gameObject.SetActive (false);
            }
        }
    }

    //==============================================================================

    private void CheckToggles ()
    {
        // Needs at least countOfStages entries in toggles. Only the current page's BToggle is
        // switched on.
        for (int i = 0; i < this.countOfStages; i++)
        {
            if (this.curToggle == i)
                this.toggles[i].GetComponent <BToggle> ().isOn = true;
            else
                this.toggles[i].GetComponent<BToggle> ().isOn = false;
        }

        // The arrows hide at the ends. With 3 pages, the left arrow shows on pages 1 and 2 and the
        // right arrow on pages 0 and 1.
        if (this.curToggle == 0)
            this.leftButton.SetActive (false);
        else
            this.leftButton.SetActive (true);

        if (this.curToggle == (this.countOfStages - 1))
            this.rightButton.SetActive (false);
        else
            this.rightButton.SetActive (true);
    }

    private void InitLevelButtons ()
    {
        for (int i = 0; i < this.levelPlates.Count; i++)
        {
            // Each child of a plate is expected to carry a LevelButton, since GetComponent returns
            // null otherwise.
            foreach (Transform child in this.levelPlates[i].transform)
                child.GetComponent<LevelButton> ().ManualUpdate ();
        }
    }

    //==============================================================================

    public override void Show()
    {
        // The background follows GameManager.currentStage, not curToggle.
        Background.Set (GameManager.instance.currentStage);
        base.Show ();
        
        ManualUpdate ();
        
        MenuManager.instance.shutter.Hide(0.2f);
        // Resets canClickButton, which On_Swipe may have left false.
        this.canClickButton = true;
        MenuManager.instance.HUDMenu.Show ();
    }

    //==============================================================================

    private void ManualUpdate ()
    {
    }

    //==============================================================================

    #region BT_METHODS

    public void BT_Toggle (int toggle)
    {
        if (this.canClickButton)
        {
            StartCoroutine (Canswipe ());

            // The click sound plays only when the page changes. DoTween still runs and re-centres
            // the current page.
            if (this.curToggle != toggle)
                GameManager.instance.SoundClick ();

            this.curToggle = toggle;
            DoTween ();
        }
    }

    public void BT_Left ()
    {
        if (this.canClickButton)
        {
            GameManager.instance.SoundClick ();
            MoveLeft ();
        }
    }

    private void MoveLeft ()
    {
        StartCoroutine (Canswipe ());

        // On the first page DoTween still runs and snaps the container back to page 0. MoveRight
        // does the same on the last page.
        if (this.curToggle > 0)
        {
            this.curToggle--;
            DoTween ();
        }
        else
            DoTween ();
    }

    public void BT_Right ()
    {
        if (this.canClickButton)
        {
            GameManager.instance.SoundClick ();
            MoveRight ();
        }
    }

    private void MoveRight ()
    {
        StartCoroutine (Canswipe ());

        if (this.curToggle < (this.countOfStages - 1))
        {
            this.curToggle++;
            DoTween ();
        }
        else
            DoTween ();
    }

    public void DoTween()
    {
        // The target x is this menu's local point (-WW*curToggle, 0, 0) converted to world space.
        // With curToggle 2 and WW 1000 that is local x -2000. The duration is coef*time, between
        // 0.5 and 1 after a swipe.
        iTween.MoveTo (this.levelsMenu,
            iTween.Hash
            (
                "x" , transform.TransformPoint(-(this.WW * this.curToggle), 0, 0).x,
                "time",this.coef * 1 * this.time
            )
        );

        CheckToggles ();
        // canClickButton returns 0.5 s after each tween starts.
        StartCoroutine (CanClickButton());
    }

    public void BT_Cartoon()
    {
        if (this.canClickButton)
        {
            // Music stops at once, and t_StartCartoon is passed to the shutter to load the cartoon
            // and swap menus.
            MenuManager.instance.shutter.Show(t_StartCartoon);
            SoundManager.instance.StopMusic();
            GameManager.instance.SoundClick();
        }
    }

    private void t_StartCartoon()
    {
        GameManager.instance.LoadCartoon();

        MenuManager.instance.cartoonMenu.Show();
        MenuManager.instance.HUDMenu.Hide();
        MenuManager.instance.GetLevelMenu ().Hide();
    }

    public void BT_Back ()
    {
        if (this.canClickButton)
        {
            StartCoroutine (Canswipe ());
            GameManager.instance.SoundClick ();
            MenuManager.instance.shutter.Show (sh_BT_Back);
        }
    }

    private void sh_BT_Back()
    {
        // base.Hide deactivates the map immediately with no exit animation, and the background
        // returns to stage 0.
        base.Hide ();
        MenuManager.instance.stageMenu.Show ();
        Background.Set (0);
    }

    public void BT_Shop ()
    {
        if (this.canClickButton)
        {
            StartCoroutine (Canswipe ());
            GameManager.instance.SoundClick ();
            // Once the purchase sets Progress.Ads to 1, CheckMenusOnScene hides the no-ads button
            // on the next frame.
            StoreManager.instance.Buy ("noads");
        }
    }

    #endregion BT_METHODS

    public void A_Hide()
    {
        base.Hide ();
    }

    //==============================================================================

    private void Update ()
    {
        // Polled every frame, so the no-ads button reacts to Progress.Ads changes without a Show
        // call.
        CheckMenusOnScene ();
    }

    /// <summary>
    /// Shows the no ads button only while ads are not removed.
    /// </summary>
    private void CheckMenusOnScene ()
    {
        // if ads are removed then hide the no ads button
        if (Progress.Ads == 1)
            this.buttoNoAds.SetActive (false);
        else
            this.buttoNoAds.SetActive (true);
    }

    //==============================================================================

    private void OnDisable ()
    {
        // Removing handlers that were never added is harmless for C# events. This covers the
        // single-page case where OnEnable subscribed nothing.
        UnsubscribeEvent ();
    }

    private void OnEnable ()
    {
        // OnEnable runs after Awake on the same object, so countOfStages is already set here.
        InitLevelButtons ();

        // With a single page no swipe handlers are attached, and canSwipe keeps whatever value it
        // already had.
        if (countOfStages > 1)
        {
            this.canSwipe = true;
            this.coefScreen = (float)Screen.width / (float)this.WW;
            EasyTouch.On_Swipe += On_Swipe;
            EasyTouch.On_SwipeStart += On_SwipeStart;
            EasyTouch.On_SwipeEnd += On_SwipeEnd;
        }
    }

    void UnsubscribeEvent ()
    {
        EasyTouch.On_Swipe -= On_Swipe;
        EasyTouch.On_SwipeStart -= On_SwipeStart;
        EasyTouch.On_SwipeEnd -= On_SwipeEnd;
    }

    //==============================================================================

    private void On_SwipeStart( Gesture gesture )
    {
    }

    //==============================================================================


    private void BT_Return ()
    {
        // Re-tweens to the current page, snapping the container back after a short or undirected
        // drag.
        DoTween ();
    }

    //==============================================================================

    private void On_SwipeEnd( Gesture gesture )
    {
        if (this.canSwipe && this.canSwipeManual)
        {
            float deltaX = Mathf.Abs (gesture.startPosition.x - gesture.position.x);

            // A swipe must cover more than WW / 2.5 screen pixels (400 with WW 1000) to turn the
            // page. A left swipe goes to the next page through MoveRight and a right swipe to the
            // previous one. Anything shorter snaps back.
            if (deltaX > (this.WW / 2.5f))
            {
                if (gesture.swipe.ToString () == "Left")
                {
                    MoveRight ();
                    StartCoroutine (Canswipe ());
                }
                else
                    if (gesture.swipe.ToString () == "Right")
                    {
                        MoveLeft ();
                        StartCoroutine (Canswipe ());
                    }
                    else
                    {
                        BT_Return ();
                        StartCoroutine (Canswipe ());
                    }
            }
            else
            {
                BT_Return ();
                StartCoroutine (Canswipe ());
            }
        }
    }

    public IEnumerator Canswipe ()
    {
        // WaitForSeconds uses scaled time, so while Time.timeScale is 0, canSwipe stays false
        // until time resumes.
        this.canSwipe = false;
        yield return new WaitForSeconds (0.5f);
        this.canSwipe = true;
    }

    private IEnumerator CanClickButton ()
    {
        yield return new WaitForSeconds (0.5f);
        this.canClickButton = true;
    }

    /// <summary>
    /// Ons the swipe.
    /// </summary>
    /// <param name="gesture">Gesture.</param>
    private void On_Swipe( Gesture gesture )
    {
        if (this.canSwipeManual)
        {
            // s is the drag in page units, positive for a rightward drag. s1 is s halved and
            // divided again by coefScreen, giving a damped offset. Example: 2000-pixel screen, WW
            // 1000 (coefScreen 2), finger moved 400 px right gives deltaX -400, s 200, s1 50, time
            // 0.6.
            float s = -(gesture.startPosition.x - gesture.position.x) / this.coefScreen;
            float s1 = s / this.coefScreen / 2;

            float deltaX = gesture.startPosition.x - gesture.position.x;
            // Longer drags give shorter tweens. Beyond 500 px the time is clamped to 0.5.
            this.time = (this.WW - Mathf.Abs (deltaX)) / this.WW;

            if (this.time < 0.5f)
                this.time = 0.5f;

            // Taps stay blocked from the first drag frame until CanClickButton runs after the next
            // DoTween.
            this.canClickButton = false;

            // The container follows the finger only when EasyTouch reports a direction and s is
            // below one page width.
            if (gesture.swipe != EasyTouch.SwipeDirection.Other && s < this.WW)
            {
                // On the first page a rightward drag (deltaX < 0) uses the damped s1, so the
                // container resists being pulled past the start. The last page damps leftward
                // drags the same way, and middle pages follow the full s.
                if (this.curToggle == 0)
                {
                    if (deltaX < 0)
                        this.levelsMenu.transform.localPosition = new Vector3 (-this.WW * this.curToggle + s1,
                            this.levelsMenu.transform.localPosition.y,
                            this.levelsMenu.transform.localPosition.z);
                    else
                        this.levelsMenu.transform.localPosition = new Vector3 (-this.WW * this.curToggle + s,
                            this.levelsMenu.transform.localPosition.y,
                            this.levelsMenu.transform.localPosition.z);
                }
                else
                    if (this.curToggle == (this.countOfStages - 1))
                    {
                        if (deltaX > 0)
                            this.levelsMenu.transform.localPosition = new Vector3 (-this.WW * this.curToggle + s1,
                                this.levelsMenu.transform.localPosition.y,
                                this.levelsMenu.transform.localPosition.z);
                        else
                            this.levelsMenu.transform.localPosition = new Vector3 (-this.WW * this.curToggle + s,
                                this.levelsMenu.transform.localPosition.y,
                                this.levelsMenu.transform.localPosition.z);
                    }
                    else
                        this.levelsMenu.transform.localPosition = new Vector3 (-this.WW * this.curToggle + s
                            , this.levelsMenu.transform.localPosition.y
                            , this.levelsMenu.transform.localPosition.z);
            }
        }
    }

    //==============================================================================
}
