/*
 * Keeps tuning values for energy, boosters, the shop, ad timers and the screen, and tracks the
 * current stage and level. A level's scene name comes from both numbers: stage 2, level 7 loads
 * "Level_2_7", and a cartoon uses the stage only, such as "Cartoon_2". LoadScene always unloads
 * the previous scene first, so loadedScene names at most one scene, and SetActiveScene relies on
 * that name.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections.Generic;

/// <summary>
/// Holds the game's settings and the current stage and level. Level and cartoon scenes are loaded
/// additively beside the Game scene, one at a time.
/// </summary>
public class GameManager : MonoBehaviour
{
    public static GameManager instance = null;

    [Header("Energy")]
    public int countOfEnergy = 5;
    [Tooltip("Minutes to restore one point of energy")]
    public int timeToRestoreEnergy = 20;
    public int priceOfEnergy = 100;

    [Header("Boosters")]
    public int countOfStartBoosters = 3;
    public int countOfBoosters_Pack1 = 3;
    public int countOfBoosters_Pack2 = 10;
    public int price_countOfBoosters_Pack1 = 100;
    public int price_countOfBoosters_Pack2 = 300;

    [Header("Shop")]
    public int packOfCoins1 = 500;
    public int packOfCoins2 = 2000;
    public int packOfFreeCoins = 50;
    public int priceOfUnlockStage = 1000;
    public List<int> starsForOpenStage = new List<int> { 0, 30, 60, 90, 120 };

    [Header("Timers of ads, minutes")]
    public int incraseTimerOfAds = 30;
    public int timeAdsCoins = 30;
    public int timeAdsVideo = 30;
    public int timeAdsVideo2 = 30;

    [Header("Screen")]
    public float coefCamera = 0f;
    public float scaleOfScreen = 1f;

    public string version = "1.0";
    public bool debugMode = false;

    [HideInInspector] public int currentStage = 1;
    [HideInInspector] public int currentLevel = 1;
    [HideInInspector] public int countOfRestarts;

    private string loadedScene = string.Empty;

    void Awake()
    {
        instance = this;
        // Progress is initialised as soon as the manager wakes.
        Progress.Init();
    }

    void Start()
    {
        SoundManager.instance.CheckMute();
    }

    public void SoundClick()
    {
        SoundManager.instance.PlayFX("click", SoundManager.SoundFXChannel.First, false);
    }

    public void LoadLevel(int level)
    {
        currentLevel = level;
        LoadScene("Level_" + currentStage + "_" + currentLevel);
    }

    public void NextLevel()
    {
        LoadLevel(currentLevel + 1);
    }

    public void RestartLevel()
    {
        // Counts restarts in a row; ExitLevel sets the count back to 0.
        countOfRestarts++;
        LoadLevel(currentLevel);
    }

    public void ExitLevel()
    {
        UnloadScene();
        countOfRestarts = 0;
        // Time.timeScale goes back to 1 on leaving, whatever the level set it to.
        Time.timeScale = 1;
        SoundManager.instance.ClearSounds();
    }

    public void LoadCartoon()
    {
        LoadScene("Cartoon_" + currentStage);
    }

    public void StartLevelAfterCartoon()
    {
        MenuManager.instance.cartoonMenu.Hide();
        MenuManager.instance.gameMenu.Show();
        LoadLevel(currentLevel);
    }

    /// <summary>
    /// Called by the level or cartoon when it starts, so that objects it creates belong to it.
    /// </summary>
    public void SetActiveScene()
    {
        // Looks the scene up by the name LoadScene stored.
        SceneManager.SetActiveScene(SceneManager.GetSceneByName(loadedScene));

        if (Universe.instance != null && Progress.Energy == 0)
        {
            // When energy is 0, the energy menu is shown 0.5 s after the level starts.
            Universe.instance.StartCoroutine("c_ShowEnergyMenu", 0.5f);
        }
    }

    public void DeductEnergy()
    {
        // The timer starts only when a point is spent from full: with countOfEnergy 5, spending at
        // 5 starts it; at 4 it is already running.
        if (Progress.Energy == countOfEnergy)
        {
            EnergyTimer.instance.StartTimer();
        }
        Progress.Energy--;
    }

    void LoadScene(string sceneName)
    {
        UnloadScene();
        loadedScene = sceneName;
        SceneManager.LoadScene(sceneName, LoadSceneMode.Additive);
    }

    /// <summary>
    /// Unloads the level or cartoon; its sounds go with it.
    /// </summary>
    void UnloadScene()
    {
        // isLoaded makes this do nothing when no scene is loaded, such as on the first load;
        // loadedScene is cleared either way.
        if (SceneManager.GetSceneByName(loadedScene).isLoaded)
        {
            SoundManager.instance.ClearSounds();
            SceneManager.UnloadSceneAsync(loadedScene);
        }
        loadedScene = string.Empty;
    }
}
