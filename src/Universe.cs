/*
 * Holds per-level state as a singleton: tap permission, the tutorial step, pop and cookie star
 * tracking, and the win and lose flags that other objects set. Awake reads the optional
 * CountOfPops and Cookie objects to decide which stars the level offers, refreshes the game menu,
 * and starts looping sounds for elevators and portals; Start then enables tapping. MakePop is
 * called on every counted tap. Update turns isWin or isLose into the win menu or a level restart
 * exactly once, guarded by stateDone. Without a GameManager the level runs on its own, and R
 * reloads the scene.
 */
using UnityEngine;
using System.Collections;

public class Universe : MonoBehaviour {

	public static Universe instance = null;

	public int countOfCandies = 10;
	/// <summary>
	/// Pops left before the pop star is lost. It starts from CountOfPops and goes negative once the
	/// limit is exceeded.
	/// </summary>
	private int countOfPops;

	[HideInInspector] public bool cookieCollected;

	/// <summary>
	/// Counts pops only when no MenuManager exists.
	/// </summary>
	private int madeCountOfPops;
	public bool isWin;
	public bool isLose;

	public Camera mainCamera;

	public bool firstTap;
	public bool canTap;

	public bool preWin;

    public bool isPopStar;
    public bool isCookieStar;

	/// <summary>
	/// Incremented by each MakePop; Junior and Monster show or hide their tutorials by comparing it
	/// with their own tutorialQue.
	/// </summary>
	public int tutorialQue;

    /// <summary>
    /// While isAlarmy is set, Junior ignores seniors, spikes, the DeadLine and the win check.
    /// </summary>
    public bool isAlarmy;
    public bool isDoings;

    void Awake()
    {
		//check singleton
		if (instance == null) 
		{	
			// A later Universe destroys its own object, and the first one stays as instance.
			instance = this;
		} else if (instance != this) 
		{		
			Destroy (gameObject);    
		}

		if(GameManager.instance != null)
		{
			mainCamera.clearFlags = CameraClearFlags.Depth;
		}else
		{
			mainCamera.clearFlags = CameraClearFlags.SolidColor;

		}
		//try find CountOfPops
		if(FindObjectOfType<CountOfPops>() != null)
		{
			isPopStar = true;
			CountOfPops popsCounter = FindObjectOfType<CountOfPops>();

			countOfPops = popsCounter.countOfPop;

			// The counter object is disabled once its value has been read.
			popsCounter.gameObject.SetActive(false);
		}else
		{
			isPopStar = false;
			countOfPops = 0;
		}
		//try find Cookie
		if(FindObjectOfType<Cookie>() != null)
		{
			isCookieStar = true;
		}else
		{
			isCookieStar = false;
		}

        // The game menu is refreshed with the level and the starting pop count.
        if(MenuManager.instance != null)
        {
            ((MenuManager.instance.gameMenu) as GameMenu).ManualUpdate();
            ((MenuManager.instance.gameMenu) as GameMenu).ManualUpdateLevel();
            ((MenuManager.instance.gameMenu) as GameMenu).ManualUpdateCount(countOfPops);
        }

		FoundLoopSounds ();
    }

	void FoundLoopSounds()
	{
		if(FindObjectsOfType<Elevator>().Length > 0)
		{
			SoundManager.instance.PlayFX("elevator_loop", SoundManager.SoundFXChannel.First, true);
			SoundManager.instance.PlayFX("elevator_loop_2", SoundManager.SoundFXChannel.First, true);
		}

		if(FindObjectsOfType<Portal>().Length > 0)
		{
			SoundManager.instance.PlayFX("portal_loop", SoundManager.SoundFXChannel.First, true);
		}
	}

    void Start () 
	{
		if(GameManager.instance != null)
		{
			GameManager.instance.SetActiveScene ();

            MenuManager.instance.shutter.Hide();

			AnalyticsSystem.Send("Level_"+GameManager.instance.currentStage + "_" + GameManager.instance.currentLevel, new System.Collections.Generic.Dictionary<string, object>{
				{"stars", Progress.TotalStars(1)}});


			canTap = true;
			// Time.timeScale is reset to 1 so that a level always starts unpaused.
			Time.timeScale = 1;

            (MenuManager.instance.feedbackMenu as FeedbackMenu).ShowAuto();
		}else
		{
			canTap = true;
			Time.timeScale = 1;
		}
	}

    /// <summary>
    /// Each c_Show coroutine waits 0.5 s, then shows its menu and disables tapping.
    /// </summary>
    IEnumerator c_ShowAlarmy()
    {
        yield return new WaitForSeconds(0.5f);

        MenuManager.instance.newBoostersMenu.Show();
        canTap = false;
    }

    IEnumerator c_ShowRateMenu()
    {
        yield return new WaitForSeconds(0.5f);

        canTap = false;
        MenuManager.instance.feedbackMenu.Show();
    }

    IEnumerator c_ShowNotificationMenu()
    {
        yield return new WaitForSeconds(0.5f);
        Progress.Notification++;

        MenuManager.instance.notificationMenu.Show();
        canTap = false;
    }

	/// <summary>
	/// Waits the given number of seconds, then pauses time and swaps the game menu for the energy
	/// menu in mode 1.
	/// </summary>
	IEnumerator c_ShowEnergyMenu(float time)
    {
		yield return new WaitForSeconds(time);
        
        Time.timeScale = 0;

        ((MenuManager.instance.energyMenu) as EnergyMenu).typeOfMenu = 1;

        MenuManager.instance.energyMenu.Show();
        MenuManager.instance.gameMenu.Hide();
    }

	public void MakePop()
	{
        firstTap = true;
		tutorialQue++;
        
		// Achievements are reported one per fixed update, and only while a GameManager exists.
		StartCoroutine(CheckAchievement ());

		if(MenuManager.instance != null)
		{	
            // Counts down the remaining pops shown in the game menu.
            countOfPops--;
            ((MenuManager.instance.gameMenu) as GameMenu).ManualUpdateCount(countOfPops);
		}else
		{
			madeCountOfPops++;
		}
	}

	IEnumerator CheckAchievement()
	{
		if(GameManager.instance != null)
		{
			SocialManager.instance.ReportAchievemnt ("YOUR_ACHIEVEMENT_ID_1");
		}
            yield return new WaitForFixedUpdate();

		if(GameManager.instance != null)
		{
			SocialManager.instance.ReportAchievemnt ("YOUR_ACHIEVEMENT_ID_2");
		}
            yield return new WaitForFixedUpdate();

		if(GameManager.instance != null)
		{
			SocialManager.instance.ReportAchievemnt ("YOUR_ACHIEVEMENT_ID_3");
		}
		yield return new WaitForFixedUpdate();
	}

    void Restart()
    {
        print("------");
        // Sounds are cleared before the active scene is reloaded by name.
        SoundManager.instance.ClearSounds();

        string currentSceneName = UnityEngine.SceneManagement.SceneManager.GetActiveScene ().name;
        
        UnityEngine.SceneManagement.SceneManager.UnloadSceneAsync (currentSceneName);
        UnityEngine.SceneManagement.SceneManager.LoadScene (currentSceneName);
    }

	void Update () {

        // Restarting by key works only when running without a GameManager.
        if(GameManager.instance == null && Input.GetKey (KeyCode.R))
        {
            Restart();
        }

        //lose
        if (isLose && !stateDone)
		{

            stateDone = true;

            if (GameManager.instance != null)
            {
                // In managed play, a loss restarts the level and deducts energy.
                GameManager.instance.RestartLevel();
                GameManager.instance.DeductEnergy();
            }
		}

        if (isWin && !stateDone)
        {
            //show calc
            if (GameManager.instance != null)
            {
                instance.canTap = false;

                // The cookie and pop star slots are shown only if the level has those objects.
                if (!isCookieStar)
                {
                    ((MenuManager.instance.winMenu) as WinMenu).starPosition3.SetActive(false);
                }
                else
                {
                    ((MenuManager.instance.winMenu) as WinMenu).starPosition3.SetActive(true);
                }

                if (!isPopStar)
                {
                    ((MenuManager.instance.winMenu) as WinMenu).starPosition2.SetActive(false);
                }
                else
                {
                    ((MenuManager.instance.winMenu) as WinMenu).starPosition2.SetActive(true);
                }

                // One star is given for winning, plus 1 if pops stayed within the limit, plus 1
                // for the cookie. A limit of 3 with 3 taps leaves 0 and earns the star; 4 taps
                // leave -1. With no CountOfPops the count starts at 0, so any pop loses that star.
                int countStar = 1;

                if (countOfPops >= 0)
                {
                    countStar++;
                }

                if (cookieCollected)
                {
                    countStar++;
                }

                ((MenuManager.instance.winMenu) as WinMenu).countOfStars = countStar;

                MenuManager.instance.winMenu.Show(); 
                MenuManager.instance.gameMenu.Hide(); 
            } 

            // stateDone is set even without a GameManager, so a win is handled only once.
            stateDone = true;
		}
	}

    private bool stateDone;
}
