/*
 * Level-complete screen. Show pauses the game and blocks taps. It turns countOfStars into a
 * three-slot star list and a coin value, and marks which stars are new compared with the saved
 * record. It credits only coins beyond the level's saved amount, saves the result, sends
 * completion analytics and starts the achievement checks. Stars animate later through ShowStars,
 * and GetOneMoreStar can add a star after a rewarded video. Next, restart and exit go through
 * interstitial requests, and every exit path in this class ends in A_Hide, which restores time and
 * clears effects.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using SimpleTween;

public class WinMenu : Menu
{
    public Animator ani;

    public GameObject starPosition1;
    public GameObject starPosition2;
    public GameObject starPosition3;

    public Animator star1;
    public Animator star2;
    public Animator star3;

    public Text completeText;

    public GameObject burst_fx;

    public CoinsAnimation coinAnimation;

    /// <summary>
    /// Burst effects made by DoEffect, kept so A_Hide can destroy any that are still alive.
    /// </summary>
    private List<GameObject> fxs = new List<GameObject>();

    /// <summary>
    /// Stars earned on this run, from 0 to 3; it must be set before Show, and GetOneMoreStar raises
    /// it by one.
    /// </summary>
    public int countOfStars;

    public GameObject plateWinMenu;
    public GameObject plateTimerAds;
    public Text timerAds;

    /// <summary>
    /// Coin value for the current star count: 0, 2, 6 or 10.
    /// </summary>
    int coins;

    /// <summary>
    /// Coins already saved for this level, read at the start of Show.
    /// </summary>
    int savedCoins;

    /// <summary>
    /// True for each star slot earned on this run whose saved value was still 0.
    /// </summary>
    bool shouldStar1;
    bool shouldStar2;
    bool shouldStar3;

    public GameObject oneMoreStar;

    /// <summary>
    /// Makes sure the ads-timer plate is removed and the win plate centered only once.
    /// </summary>
    private bool disabled;
  
    public override void Show()
    {
        List<int> liststars = new List<int>();
        
        Universe.instance.canTap = false;
        // timeScale 0 freezes physics and scaled time while the menu is open; A_Hide sets it back
        // to 1.
        Time.timeScale = 0;

        savedCoins = Progress.LoadLevel(GameManager.instance.currentStage, GameManager.instance.currentLevel, "coins");

        oneMoreStar.SetActive(false);

        // Values of countOfStars outside 0 to 3 add nothing to liststars, and the liststars[0]
        // read below then throws.
        if (countOfStars == 0)
        {
            liststars.Add(0);
            liststars.Add(0);
            liststars.Add(0);
            coins = 0;
            completeText.text = LocalisationManager.GetValue("win_0");
            // The extra-star offer is considered only for 0, 1 or 2 stars, never for 3.
            ShowOneMoreStar();
        }
        if (countOfStars == 1)
        {
            liststars.Add(1);
            liststars.Add(0);
            liststars.Add(0);
            completeText.text = LocalisationManager.GetValue("win_1");
            coins = 2;
            ShowOneMoreStar();
        }
        if (countOfStars == 2)
        {
            liststars.Add(1);
            liststars.Add(1);
            liststars.Add(0);
            completeText.text = LocalisationManager.GetValue("win_2");
            coins = 6;
            ShowOneMoreStar();
        }
        if (countOfStars == 3)
        {
            liststars.Add(1);
            liststars.Add(1);
            liststars.Add(1);
            completeText.text = LocalisationManager.GetValue("win_3");
            coins = 10;
        }

        // Example: if the saved star1 is 0 and this run earned at least one star, shouldStar1 is
        // true; if the record already had star1, it stays false.
        if(Progress.LoadLevel(GameManager.instance.currentStage, GameManager.instance.currentLevel, "star1") == 0 && liststars[0] == 1)
        {
            shouldStar1 = true;
        }
        else
        {
            shouldStar1 = false;
        }
        
        if (Progress.LoadLevel(GameManager.instance.currentStage, GameManager.instance.currentLevel, "star2") == 0 && liststars[1] == 1)
        {
            shouldStar2 = true;
        }
        else
        {
            shouldStar2 = false;
        }

        if (Progress.LoadLevel(GameManager.instance.currentStage, GameManager.instance.currentLevel, "star3") == 0 && liststars[2] == 1)
        {
            shouldStar3 = true;
        }
        else
        {
            shouldStar3 = false;
        }



        // The base Show runs after the star flags are computed and before any coins are credited.
        base.Show();

        int maxCoins = 0;

        // Only the gain over the saved coins is paid. Saved 2 with 6 now (two stars) adds 4. A run
        // with no more coins than before adds nothing, and maxCoins stays 0 for the animation.
        if (savedCoins < coins)
        {
            maxCoins = coins - savedCoins;
            Progress.Coins += maxCoins;
        }

        // The coin animation gets the credited amount, a 1 second delay and a 0.5 second duration,
        // then is reset; DoCoinAnimation starts it.
        coinAnimation.countOfCoins = maxCoins;
        coinAnimation.delay = 1f;
        coinAnimation.time = 0.5f;
        coinAnimation.Reset();

        // Records this run's star list and coin value for the current stage and level through
        // Progress.SaveLevel.
        Progress.SaveLevel(GameManager.instance.currentStage, GameManager.instance.currentLevel, true, liststars, 0, coins);
        // Analytics are sent after the coins are credited, so the coin counts they report already
        // include this reward.
        SendAnalytics();
        ManualUpdate();
        // CheckAwards waits in real time, because scaled time is frozen while this menu is shown.
        StartCoroutine(CheckAwards());
    }

    public void BT_OneMoreStar()
    {
        GameManager.instance.SoundClick();
        // Only requests the "star" rewarded video; the extra star itself is granted in
        // GetOneMoreStar.
        AdsManager.instance.ShowRewardedVideo("star");
    }

    /// <summary>
    /// Fills the slot after the stars already earned. With countOfStars 1 the list becomes 1,1,0
    /// and star2 animates; at 2 the third star fills and the offer button is hidden. Coins are
    /// saved with the unchanged coin value. countOfStars goes up only after the save, so each call
    /// adds one star.
    /// </summary>
    public void GetOneMoreStar()
    {
        List<int> liststars = new List<int>();

        if (countOfStars == 0)
        {
            liststars.Add(1);
            liststars.Add(0);
            liststars.Add(0);
            star1.SetInteger("state", 1);
            DoEffect(star1.gameObject);
        }

        if (countOfStars == 1)
        {
            liststars.Add(1);
            liststars.Add(1);
            liststars.Add(0);
            star2.SetInteger("state", 1);
            DoEffect(star2.gameObject);
        }

        if (countOfStars == 2)
        {
            liststars.Add(1);
            liststars.Add(1);
            liststars.Add(1);
            star3.SetInteger("state", 1);
            DoEffect(star3.gameObject);
            oneMoreStar.SetActive(false);
        }

        Progress.SaveLevel(GameManager.instance.currentStage, GameManager.instance.currentLevel, true, liststars, 0, coins);

        countOfStars++;

        StartCoroutine(CheckAwards());
    }

    /// <summary>
    /// In stage 1 the offer appears only after level 5; in any other stage it always appears.
    /// </summary>
    void ShowOneMoreStar()
    {
        if (GameManager.instance.currentStage == 1)
        {
            if (GameManager.instance.currentLevel > 5)
            {
                oneMoreStar.SetActive(true);
            }
        }
        else
        {
            oneMoreStar.SetActive(true);
        }

    }

    /// <summary>
    /// Sends the tutorial event after stage 1 level 7. It also sends a stage-complete event with
    /// current coins after a stage's last level: level 15 for stage 1 and level 30 for stages 2 to
    /// 5. It runs on every win, replays included.
    /// </summary>
    void SendAnalytics()
    {
        Dictionary<string, object> parameters;

        if (GameManager.instance.currentStage == 1)
        {
            if (GameManager.instance.currentLevel == 7)
            {
                parameters = new Dictionary<string, object>();
                parameters.Add("energy", Progress.Energy);
                AnalyticsSystem.Send("tutorial_Complete", parameters);
            }
            if (GameManager.instance.currentLevel == 15)
            {
                parameters = new Dictionary<string, object>();
                parameters.Add("coins", Progress.Coins);
                AnalyticsSystem.Send("stage1_Complete", parameters);
            }
        }
        if (GameManager.instance.currentStage == 2)
        {
            if (GameManager.instance.currentLevel == 30)
            {
                parameters = new Dictionary<string, object>();
                parameters.Add("coins", Progress.Coins);
                AnalyticsSystem.Send("stage2_Complete", parameters);
            }
        }
        if (GameManager.instance.currentStage == 3)
        {
            if (GameManager.instance.currentLevel == 30)
            {
                parameters = new Dictionary<string, object>();
                parameters.Add("coins", Progress.Coins);
                AnalyticsSystem.Send("stage3_Complete", parameters);
            }
        }

        if (GameManager.instance.currentStage == 4)
        {
            if (GameManager.instance.currentLevel == 30)
            {
                parameters = new Dictionary<string, object>();
                parameters.Add("coins", Progress.Coins);
                AnalyticsSystem.Send("stage4_Complete", parameters);
            }
        }

        if (GameManager.instance.currentStage == 5)
        {
            if (GameManager.instance.currentLevel == 30)
            {
                parameters = new Dictionary<string, object>();
                parameters.Add("coins", Progress.Coins);
                AnalyticsSystem.Send("stage5_Complete", parameters);
            }
        }
    }

    /// <summary>
    /// After a half-second real-time delay, achievements are reported with short gaps between them.
    /// The thresholds are 37 total stars in stage 1, 90 in each of stages 2 to 5, and finishing
    /// stage 1 level 6. Any condition that holds is reported again on every win and on every extra
    /// star.
    /// </summary>
    IEnumerator CheckAwards()
    {
        yield return new WaitForSecondsRealtime(0.5f);

        if (Progress.TotalStars(1) >= 37)
        {
            SocialManager.instance.ReportAchievemnt("ACHIEVEMENT_ID_1");
        }

        yield return new WaitForSecondsRealtime(0.01f);

        if (Progress.TotalStars(2) >= 90)
        {
            SocialManager.instance.ReportAchievemnt("ACHIEVEMENT_ID_2");
        }

        yield return new WaitForSecondsRealtime(0.01f);

        if (Progress.TotalStars(3) >= 90)
        {
            SocialManager.instance.ReportAchievemnt("ACHIEVEMENT_ID_3");
        }

        yield return new WaitForSecondsRealtime(0.01f);

        if (Progress.TotalStars(4) >= 90)
        {
            SocialManager.instance.ReportAchievemnt("ACHIEVEMENT_ID_4");
        }

        yield return new WaitForSecondsRealtime(0.01f);

        if (Progress.TotalStars(5) >= 90)
        {
            SocialManager.instance.ReportAchievemnt("ACHIEVEMENT_ID_5");
        }

        yield return new WaitForSecondsRealtime(0.01f);

        if (GameManager.instance.currentStage == 1 && GameManager.instance.currentLevel == 6)
        {
            SocialManager.instance.ReportAchievemnt("ACHIEVEMENT_ID_6");
        }
    }

    void ManualUpdate()
    {
    }

    /// <summary>
    /// ShowStars(n) animates star n only when countOfStars is at least n; with two stars,
    /// ShowStars(3) does nothing.
    /// </summary>
    public void ShowStars(int star)
    {
        if(star == 1)
        {
            if (countOfStars > 0)
            {
                star1.SetInteger("state", 1);
                DoEffect(star1.gameObject);
            }
        }

        if (star == 2)
        {
            if (countOfStars > 1)
            {
                star2.SetInteger("state", 1);
                DoEffect(star2.gameObject);
            }
        }

        if (star == 3)
        {
            if (countOfStars > 2)
            {
                star3.SetInteger("state", 1);
                DoEffect(star3.gameObject);
            }
        }
    }

    void DoCoinAnimation()
    {
        coinAnimation.ManualStart();
    }

    void DoEffect(GameObject s)
    {
        // Each burst is placed on the given star, tracked in fxs and scheduled for removal after 2
        // seconds.
        GameObject fx = Instantiate(burst_fx);
        fx.transform.position = s.transform.position;
        fxs.Add(fx);
        Destroy(fx, 2f);
    }

    public void BT_RemoveAds()
    {
        GameManager.instance.SoundClick();
        MenuManager.instance.removeAdsMenu.Show();
    }

    public void BT_Next()
    {
        // Stage 1 levels 1 to 7 advance directly. Other levels only request the "next"
        // interstitial, and NextLevel is not called here.
        if (GameManager.instance.currentStage == 1 && GameManager.instance.currentLevel <= 7)
        {
            NextLevel();
        }
        else
        {
            AdsManager.instance.ShowInterstitial("next", "default");
        }
    }

    public void NextLevel()
    {
        // && binds tighter than ||, so this reads (stage 1 and level 15) or (stage 2 or later and
        // level 30). A stage's last level moves to the next stage behind the shutter; any other
        // level loads the next one directly.
        if (GameManager.instance.currentStage == 1 && GameManager.instance.currentLevel == 15 || GameManager.instance.currentStage >= 2 && GameManager.instance.currentLevel == 30)
        {
            GameManager.instance.SoundClick();
            MenuManager.instance.shutter.Show(sh_BT_LevelsMenuEnd, 0);
        }
        else
        {
            GameManager.instance.SoundClick();
            A_Hide();
            GameManager.instance.NextLevel();
            MenuManager.instance.HUDMenu.Hide();
            MenuManager.instance.gameMenu.Show();
        }
    }

    public void BT_Restart()
    {
        AdsManager.instance.ShowInterstitial("restart", "default");
    }

    public void Restart()
    {
        GameManager.instance.SoundClick();
        // Restarting costs energy through DeductEnergy before the level reloads.
        GameManager.instance.DeductEnergy();
        A_Hide();
        GameManager.instance.RestartLevel();
        MenuManager.instance.HUDMenu.Hide();
        MenuManager.instance.gameMenu.Show();
    }

    public void BT_LevelsMenu()
    {
        AdsManager.instance.ShowInterstitial("exit", "default");
    }

    public void Exit()
    {
        GameManager.instance.SoundClick();
        // The shutter runs sh_BT_LevelsMenu, which hides this menu, exits the level and opens the
        // level menu.
        MenuManager.instance.shutter.Show(sh_BT_LevelsMenu, 0);
    }

    void sh_BT_LevelsMenu()
    {
        A_Hide();
        GameManager.instance.ExitLevel();
        MenuManager.instance.GetLevelMenu().Show();
    }

    void sh_BT_LevelsMenuEnd()
    {
        A_Hide();
        GameManager.instance.ExitLevel();
        // Used after a stage's final level: it exits the level and moves on to the next stage
        // instead of the level menu.
        MenuManager.instance.GoToNextStage();
    }

    /// <summary>
    /// Shared by every exit path here. It sets timeScale back to 1, destroys the coin animation and
    /// any remaining bursts, and stops animator playback before the base Hide.
    /// </summary>
    public void A_Hide()
    {
        Time.timeScale = 1;
        coinAnimation.Destroy();
        foreach(GameObject fx in fxs)
        {
            Destroy(fx);
        }
        fxs.Clear();
        ani.StopPlayback();
        base.Hide();
    }

    void Update()
    {
        // Once Progress.Ads equals 1, the ads-timer plate is hidden and the win plate moved to the
        // center.
        if(Progress.Ads == 1)
        {
            if (!disabled)
            {
                plateTimerAds.SetActive(false);
                plateWinMenu.transform.localPosition = new Vector3(0, 0, 0);
                disabled = true;
            }
        }
    }
}
