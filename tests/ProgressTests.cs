/*
 * Checks the rules of saved progress on a fresh save. It covers the defaults written on first
 * start, keeping them over a restart, star and score merging in SaveLevel, star totals per stage,
 * and what Clear removes. Each test calls Play.Start first so that GameManager's Awake has
 * initialised Progress. The arguments passed to SaveLevel are the stage, the level, a flag, the
 * three star flags, the score and the coins.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>The rules the saved progress rests on, with Progress initialised by GameManager's Awake.</summary>
public class ProgressTests
{
    /// <summary>
    /// Each argument is a 0/1 flag for one of the three stars of a level.
    /// </summary>
    static List<int> Stars(int a, int b, int c) { return new List<int> { a, b, c }; }

    [Fact]
    public void FirstStartSetsDefaultsOnceAndKeepsThemAfterARestart()
    {
        Play.Start();
        GameManager game = GameManager.instance;
        Assert.Equal(game.countOfEnergy, Progress.Energy);
        Assert.Equal(game.countOfStartBoosters, Progress.Alarmy);
        for (int stage = 1; stage <= 5; stage++)
        {
            // Level 1 of each of the five stages is open on first start, and level 2 is not.
            Assert.Equal(1, Progress.LoadLevel(stage, 1, "open"));
            Assert.Equal(0, Progress.LoadLevel(stage, 2, "open"));
        }
        Assert.Equal(1, Progress.AvailableLevel(1));

        Progress.Coins = 70;
        Progress.SaveLevel(1, 1, true, Stars(1, 1, 0), 0, 6);
        // The restart keeps the save folder, so coins, the opened level 2 and the 2 stars all
        // survive.
        Play.Start(keepSave: true);
        Assert.Equal(70, Progress.Coins);
        Assert.Equal(2, Progress.AvailableLevel(1));
        Assert.Equal(2, Progress.TotalStars(0));
    }

    [Fact]
    public void SaveLevelNeverTakesAStarBackAndOpensTheNextLevel()
    {
        Play.Start();
        Progress.SaveLevel(2, 3, true, Stars(1, 1, 1), 0, 10);
        // A worse result never clears a star: star2 and star3 from the three-star run stay at 1.
        // Completing level 3 opens only level 4.
        Progress.SaveLevel(2, 3, true, Stars(1, 0, 0), 0, 2);
        Assert.Equal(1, Progress.LoadLevel(2, 3, "star2"));
        Assert.Equal(1, Progress.LoadLevel(2, 3, "star3"));
        Assert.Equal(1, Progress.LoadLevel(2, 4, "open"));
        Assert.Equal(0, Progress.LoadLevel(2, 5, "open"));
    }

    [Fact]
    public void BestScoreAndCoinsOfALevelOnlyRise()
    {
        Play.Start();
        Progress.SaveLevel(1, 2, true, Stars(1, 0, 0), 500, 6);
        // Score and coins keep their best values, 500 and 6, not the latest ones. TotalScore sums
        // the kept best scores.
        Progress.SaveLevel(1, 2, true, Stars(1, 0, 0), 300, 2);
        Assert.Equal(500, Progress.LoadLevel(1, 2, "score"));
        Assert.Equal(6, Progress.LoadLevel(1, 2, "coins"));
        Assert.Equal(500, Progress.TotalScore());
    }

    [Fact]
    public void TotalStarsCountsEachStageAndAll()
    {
        Play.Start();
        Progress.SaveLevel(1, 1, true, Stars(1, 1, 0), 0, 0);
        Progress.SaveLevel(1, 2, true, Stars(1, 1, 1), 0, 0);
        Progress.SaveLevel(3, 1, true, Stars(1, 0, 0), 0, 0);
        // Stage 1 totals 2 + 3 = 5 stars and stage 3 has 1. Stage 0 means all stages, which gives
        // 6.
        Assert.Equal(5, Progress.TotalStars(1));
        Assert.Equal(1, Progress.TotalStars(3));
        Assert.Equal(6, Progress.TotalStars(0));
    }

    [Fact]
    public void ClearResetsProgressButKeepsTalesAndAds()
    {
        Play.Start();
        Progress.SaveLevel(1, 1, true, Stars(1, 1, 1), 0, 10);
        Progress.Coins = 700;
        Progress.SetTale(3);
        Progress.Ads = 1;
        Progress.Clear();
        Assert.Equal(0, Progress.TotalStars(0));
        Assert.Equal(0, Progress.Coins);
        Assert.Equal(0, Progress.LoadLevel(1, 2, "open"));
        // Clear keeps bought tales and the ads flag but resets stars, coins, opened levels, and
        // energy back to its default.
        Assert.True(Progress.GetTale(3));
        Assert.False(Progress.GetTale(2));
        Assert.Equal(1, Progress.Ads);
        Assert.Equal(GameManager.instance.countOfEnergy, Progress.Energy);
    }
}
