/*
 * Plays levels built by Level to their end and checks the outcome: stars, candies and the next
 * level after a win, the skip offered after deaths, pause, and energy spent, shown, bought and
 * refilled over time. The win and restart tests begin through StartLevel. They then tap the
 * Monster and touch Junior either to the Senior's 'senior' child, to win, or to the Spike, to die.
 * Game time passes only through Play.Wait, menus are read through Play.Menus, and balances through
 * Progress.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>Win, lose, pause and energy, in a level started from its button.</summary>
public class LevelEndTests
{
    /// <summary>
    /// Begins level 1 of the stage with the next level registered and a Spike at (3, 0) as the
    /// extra. pops goes to CountOfPops.countOfPop and sets the limit that decides the stars.
    /// </summary>
    static void StartLevel(int pops = 1, bool cookie = false, int stage = 1)
    {
        Level.Begin(pops, cookie, () => Level.Body<Spike>("Spike", new Vector3(3, 0)), stage);
    }

    static void Tap(string name) { Level.Tap(name); }

    static GameMenu Game { get { return (GameMenu)Play.Menus.gameMenu; } }
    static WinMenu Win { get { return (WinMenu)Play.Menus.winMenu; } }

    /// <summary>
    /// Touching Junior to the Senior's 'senior' collider wins the level; the 1 s wait lets the win
    /// menu come up.
    /// </summary>
    static void Land()
    {
        Level.Touch("Junior", "senior");
        Play.Wait(1f);
    }

    /// <summary>
    /// Touching the Spike kills Junior; in the skip test each death costs one energy point.
    /// </summary>
    static void Die()
    {
        Level.Touch("Junior", "Spike");
        Play.Wait(1f);
    }

    [Fact]
    public void WinningShowsThreeStarsAddsCandiesAndOpensTheNextLevel()
    {
        // With one pop allowed, one tap and the Cookie earn 3 stars and 'Perfect!' and pay 10
        // candies. The win pauses time and opens level 1-2.
        StartLevel(pops: 1, cookie: true);
        Tap("Monster");
        Level.Touch("Junior", "Cookie");
        Assert.True(Game.iconCookieUp.activeSelf);
        Land();
        Assert.True(Play.OnScreen(Win));
        Assert.False(Play.OnScreen(Game));
        Assert.Equal(3, Win.countOfStars);
        Assert.Equal("Perfect!", Win.completeText.text);
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal(10, Progress.Coins);
        Assert.Equal(1, Progress.LoadLevel(1, 2, "open"));
        // After 1 s the third star's animator state is 1 and the tenth coin of the coin animation
        // is active.
        Play.Wait(1f);
        Assert.Equal(1, Win.star3.GetInteger("state"));
        Assert.True(Win.coinAnimation.coins[9].activeSelf);

        Win.BT_Next();
        Play.Wait(1f);
        Assert.Equal(2, GameManager.instance.currentLevel);
        Assert.Equal("Level 2", Game.levelText.text);
        Assert.False(Play.OnScreen(Win));
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void StarsFollowThePopLimitAndCandiesAreOnlyPaidForNewStars()
    {
        // With pops 0, one tap is over the limit and gives 1 star and 2 candies.
        StartLevel(pops: 0);
        Tap("Monster");
        Land();
        Assert.Equal(1, Win.countOfStars);
        Assert.Equal(2, Progress.Coins);

        Win.BT_Restart();
        Play.Wait(1f);
        // Landing without a tap gives 2 stars, and only the new star is paid: 2 → 6. A later
        // 1-star win adds nothing and keeps star2 saved.
        Land();
        Assert.Equal(2, Win.countOfStars);
        Assert.Equal(6, Progress.Coins);

        Win.BT_Restart();
        Play.Wait(1f);
        Tap("Monster");
        Land();
        Assert.Equal(6, Progress.Coins);
        Assert.Equal(1, Progress.LoadLevel(1, 1, "star2"));
        // Each BT_Restart from the win menu counts as a restart.
        Assert.Equal(2, GameManager.instance.countOfRestarts);
    }

    [Fact]
    public void LevelsMenuAndTheLastLevelOfAStageLeaveTheLevel()
    {
        StartLevel();
        Land();
        Win.BT_LevelsMenu();
        Play.Wait(1.5f);
        Assert.True(Play.OnScreen(Play.Menus.GetLevelMenu()));
        // Leaving for the levels menu unloads the level, so no Universe remains.
        Assert.Null(Level.Get<Universe>());

        // Saves level 1-14 so that 1-15 can be started from its button. Next after 1-15 leads to
        // the stage menu, with curToggle 1, instead of to another level.
        Progress.SaveLevel(1, 14, true, new List<int> { 1, 0, 0 }, 0, 0);
        Level.Register("Level_1_15");
        Level.Start(1, 15);
        Land();
        Win.BT_Next();
        Play.Wait(1.5f);
        StageMenu stages = (StageMenu)Play.Menus.stageMenu;
        Assert.True(Play.OnScreen(stages));
        Assert.Equal(1, stages.curToggle);
        Assert.Null(Level.Get<Universe>());
    }

    [Fact]
    public void OneMoreStarComesWithARewardedVideoOnEveryLevel()
    {
        // Both stage-2 levels allow no pops, so each tapped win has 1 star. The one-more-star
        // offer raises it to 2 and saves star2 for that level.
        StartLevel(pops: 0, stage: 2);
        Level.Register("Level_2_2", pops: 0);
        for (int level = 1; level <= 2; level++)
        {
            // The first pass begins from StartLevel and the second goes on with Next.
            if (level == 2) Win.BT_Next();
            Play.Wait(1f);
            Tap("Monster");
            Land();
            Assert.True(Win.oneMoreStar.activeSelf);
            Win.BT_OneMoreStar();
            Assert.Equal(2, Win.countOfStars);
            Assert.Equal(1, Progress.LoadLevel(2, level, "star2"));
        }
        Assert.Equal(1, Win.star2.GetInteger("state"));

        Win.BT_RemoveAds();
        Assert.True(Play.OnScreen(Play.Menus.removeAdsMenu));
    }

    [Fact]
    public void ThreeRestartsOfferTheSkipThatEndsTheLevelWithNoStars()
    {
        StartLevel();
        // Two deaths show no skip button and the third shows it; each death has taken one energy
        // point.
        int energy = Progress.Energy, alarmy = Progress.Alarmy;
        Die();
        Die();
        Assert.False(Game.skipButton.activeSelf);
        Die();
        Assert.True(Game.skipButton.activeSelf);
        Assert.Equal(energy - 3, Progress.Energy);

        // Skipping pauses time under its menu. OK sets isAlarmy and puts the Senior's animator in
        // state 10.
        Game.BT_SkipLevel();
        Assert.True(Play.OnScreen(Play.Menus.skipLevelMenu));
        Assert.Equal(0f, Time.timeScale);
        ((SkipLevelMenu)Play.Menus.skipLevelMenu).BT_Ok();
        Assert.True(Universe.instance.isAlarmy);
        Assert.Equal(10, Level.Get<Senior>().animator.GetInteger("state"));
        // 3.5 s later the win menu shows 0 stars and 'Level skipped'. One alarmy has been spent
        // and the restart count is back to 0.
        Play.Wait(3.5f);
        Assert.True(Play.OnScreen(Win));
        Assert.Equal(0, Win.countOfStars);
        Assert.Equal("Level skipped", Win.completeText.text);
        Assert.Equal(alarmy - 1, Progress.Alarmy);
        Assert.Equal(0, GameManager.instance.countOfRestarts);
    }

    [Fact]
    public void PauseResumesAndChargesEnergyOnlyAfterATap()
    {
        // The Portal extra supplies the looping sound checked after resuming.
        Level.Begin(extras: () => new GameObject("Portal").AddComponent<Portal>());
        int energy = Progress.Energy;
        Game.BT_Pause();
        PauseMenu pause = (PauseMenu)Play.Menus.pauseMenu;
        Assert.True(Play.OnScreen(pause));
        // The pause menu shows the level as stage-level, '1-1'.
        Assert.Equal("1-1", pause.currentLevel.text);
        Assert.Equal(0f, Time.timeScale);
        pause.BT_Play();
        Play.Wait(0.5f);
        Assert.False(Play.OnScreen(pause));
        Assert.True(Play.OnScreen(Game));
        Assert.Equal(1f, Time.timeScale);
        AudioSource portalLoop = Level.Get<AudioSource>("sound_portal_loop");
        Assert.True(portalLoop != null && portalLoop.isPlaying);

        // Exiting from pause before any tap leaves energy unchanged and unloads the level.
        Game.BT_Pause();
        pause.BT_Exit();
        Play.Wait(1f);
        Assert.Equal(energy, Progress.Energy);
        Assert.True(Play.OnScreen(Play.Menus.GetLevelMenu()));
        Assert.Null(Level.Get<Universe>());

        Level.Start(1, 1);
        // After a tap, restarting from pause takes one energy point and counts a restart, and the
        // new run waits for a first tap again.
        Tap("Monster");
        Game.BT_Pause();
        pause.BT_Restart();
        Play.Wait(0.5f);
        Assert.Equal(energy - 1, Progress.Energy);
        Assert.Equal(1, GameManager.instance.countOfRestarts);
        Assert.False(Universe.instance.firstTap);
    }

    [Fact]
    public void EnergyIsDeductedShownAndBoughtBack()
    {
        Play.Start();
        Play.Menus.GetLevelMenu().Show();
        // One deduction from 5 leaves 4/5, saves a time for the refill and shows the HUD timer.
        GameManager.instance.DeductEnergy();
        Assert.NotEqual(string.Empty, Progress.Time);
        Play.Wait(0.1f);
        HUDMenu hud = (HUDMenu)Play.Menus.HUDMenu;
        Assert.Equal("4/5", hud.countOfEnergy.text);
        Assert.True(hud.timerOfEnergy.gameObject.activeSelf);

        EnergyMenu energy = (EnergyMenu)Play.Menus.energyMenu;
        hud.BT_AddEnergy();
        // energy_buy with 0 coins opens the shop; with 150 coins it refills to 5 for 100 coins.
        energy.BT_Buy("energy_buy");
        Assert.True(Play.OnScreen(Play.Menus.shopMenu));
        Progress.Coins = 150;
        energy.BT_Buy("energy_buy");
        Assert.Equal(5, Progress.Energy);
        Assert.Equal(50, Progress.Coins);
        Assert.Equal("Full Energy", ((AddItemsMenu)Play.Menus.addItemsMenu).Description_text.text);
        Play.Wait(0.5f);
        Assert.False(Play.OnScreen(energy));
        Assert.Equal("5/5", hud.countOfEnergy.text);
    }

    [Fact]
    public void AVideoRefillsEnergyForFreeOncePerCountdown()
    {
        Play.Start();
        GameManager.instance.DeductEnergy();
        ((HUDMenu)Play.Menus.HUDMenu).BT_AddEnergy();
        Play.Wait(0.1f);
        // The free video refills to 5 and starts a countdown of just under 30 minutes. A second
        // use inside it gives nothing, so the new deduction stays at 4.
        Program.Execute("EnergyMenu BT_Buy energy_free");
        Assert.Equal(5, Progress.Energy);
        Assert.StartsWith("00:29:", ((EnergyMenu)Play.Menus.energyMenu).Bt2_text.text);
        GameManager.instance.DeductEnergy();
        Program.Execute("EnergyMenu BT_Buy energy_free");
        Assert.Equal(4, Progress.Energy);
    }

    [Fact]
    public void EnergyRefillsOnePointPerPeriodAlsoWhileClosed()
    {
        Play.Start();
        GameManager game = GameManager.instance;
        game.DeductEnergy();
        game.DeductEnergy();
        game.DeductEnergy();
        // Three deductions leave 2. Backdating the saved time by timeToRestoreEnergy + 1 minutes
        // and restarting with the save kept restores one point, 2 → 3.
        Progress.Time = DateTime.Now.AddMinutes(-game.timeToRestoreEnergy - 1).ToString();
        Play.Start(keepSave: true);
        Play.Wait(0.5f);
        Assert.Equal(3, Progress.Energy);

        // Backdating by two periods + 1 minute restores two more points, 3 → 5.
        Progress.Time = DateTime.Now.AddMinutes(-2 * game.timeToRestoreEnergy - 1).ToString();
        Play.Start(keepSave: true);
        Play.Wait(0.5f);
        Assert.Equal(5, Progress.Energy);
    }

    [Fact]
    public void ALevelStartedWithoutEnergySaysItIsOverAndCloseLeaves()
    {
        Play.Start();
        // Five deductions use all 5 points, so starting a level opens the energy menu with 'Energy
        // is over' and time paused.
        for (int i = 0; i < 5; i++) GameManager.instance.DeductEnergy();
        Level.Register("Level_1_1");
        Level.Start(1, 1);
        EnergyMenu energy = (EnergyMenu)Play.Menus.energyMenu;
        Assert.True(Play.OnScreen(energy));
        Assert.Equal("Energy is over", energy.Header_text.text);
        Assert.Equal(0f, Time.timeScale);
        // Closing the energy menu returns to the levels menu, and no Universe remains.
        energy.BT_Close();
        Play.Wait(1f);
        Assert.False(Play.OnScreen(energy));
        Assert.True(Play.OnScreen(Play.Menus.GetLevelMenu()));
        Assert.Null(Level.Get<Universe>());
    }
}
