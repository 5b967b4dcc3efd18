/*
 * Drives the stage menu, the levels menu, the cartoon menu and level start through their button
 * handlers, starting from a fresh run of the game. OpenStageMenu goes through the main menu's Play
 * button and waits one second before returning the stage menu. EarnStars saves full three-star
 * results for the first levels of stage 1, which sets the star totals the stage lockers compare
 * against. Tests that change progress after a menu is open call ManualUpdate or Show again before
 * checking it.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Stage menu, levels menu, cartoon.</summary>
public class MenuTests
{
    static StageMenu OpenStageMenu()
    {
        // Play.Start begins a new run with an empty save folder, so every test starts with no
        // stars.
        Play.Start();
        ((MainMenu)Play.Menus.mainMenu).BT_Play();
        Play.Wait(1f);
        return (StageMenu)Play.Menus.stageMenu;
    }

    static void EarnStars(int levels)
    {
        // Each level gets three stars, so EarnStars(10) gives 30 stars, which is the "/30"
        // threshold of the second stage.
        for (int level = 1; level <= levels; level++) Progress.SaveLevel(1, level, true, new List<int> { 1, 1, 1 }, 0, 0);
    }

    [Fact]
    public void StagesOpenByTotalStarsOrByABoughtTale()
    {
        StageMenu menu = OpenStageMenu();
        Stage second = menu.stages[1].GetComponent<Stage>();
        Assert.False(menu.stages[1].GetComponent<Button>().interactable);
        Assert.True(second.locker.activeSelf);
        // The second stage shows "0/30" and stays locked, with a non-interactable button and its
        // locker visible.
        Assert.Equal("0/30", second.countOfStars.text);

        EarnStars(10);
        // Buying tale 4 opens stages[3] without stars, while stages[2] still needs 60 stars and
        // shows "30/60".
        Progress.SetTale(4);
        // Progress has changed since the menu opened, so the menu is refreshed before its buttons
        // are checked.
        menu.ManualUpdate();
        Assert.True(menu.stages[1].GetComponent<Button>().interactable);
        Assert.False(second.locker.activeSelf);
        Assert.False(menu.stages[2].GetComponent<Button>().interactable);
        Assert.Equal("30/60", menu.stages[2].GetComponent<Stage>().countOfStars.text);
        Assert.True(menu.stages[3].GetComponent<Button>().interactable);
    }

    [Fact]
    public void PagesTurnByButtonsTogglesAndSwipes()
    {
        StageMenu menu = OpenStageMenu();
        menu.BT_Right();
        Play.Wait(1.5f);
        Assert.Equal(1, menu.curToggle);
        // After one page to the right the strip has moved one menu width, WW, to the left.
        Assert.Equal(-menu.WW, menu.stageMenu.transform.position.x, 1);
        Assert.True(menu.leftButton.activeSelf);

        // The drag gesture turns one more page, which brings the toggle to 2 and switches that
        // toggle on.
        EasyTouch.Drag(900, 100);
        Play.Wait(1f);
        Assert.Equal(2, menu.curToggle);
        Assert.True(menu.toggles[2].GetComponent<BToggle>().isOn);

        menu.BT_Toggle(5);
        Play.Wait(1f);
        // Toggle 5 is the last page, so the right arrow is hidden.
        Assert.False(menu.rightButton.activeSelf);
    }

    [Fact]
    public void NoAdsButtonHidesOnceAdsAreRemoved()
    {
        StageMenu menu = OpenStageMenu();
        Assert.True(menu.buttoNoAds.activeSelf);
        // The menu notices the ads flag while running, which takes less than 0.1 seconds.
        Progress.Ads = 1;
        Play.Wait(0.1f);
        Assert.False(menu.buttoNoAds.activeSelf);
    }

    [Fact]
    public void LevelButtonsShowWhatIsOpenWithItsStars()
    {
        Play.Start();
        // Level 1 is saved with two stars. It shows star2 but not star3, level 2 opens with no
        // stars, and level 3 stays locked with its number hidden.
        Progress.SaveLevel(1, 1, true, new List<int> { 1, 1, 0 }, 0, 6);
        Play.Menus.GetLevelMenu().Show();
        Play.Wait(0.5f);
        LevelButton first = Play.Find<LevelButton>("1"), second = Play.Find<LevelButton>("2"), third = Play.Find<LevelButton>("3");
        Assert.True(first.star2.activeSelf);
        Assert.False(first.star3.activeSelf);
        Assert.True(second.GetComponent<Button>().interactable);
        Assert.False(second.star1.activeSelf);
        Assert.False(third.GetComponent<Button>().interactable);
        Assert.False(third.levelText.activeSelf);
    }

    [Fact]
    public void StageButtonPlaysTheCartoonFirstThenOpensTheLevelsMenu()
    {
        StageMenu menu = OpenStageMenu();
        menu.BT_Stage(1);
        Play.Wait(1f);
        // On the first entry to a stage, the cartoon plays before any level is won. No Cartoon_1
        // scene is registered, so the load failure is logged.
        Assert.True(Play.OnScreen(Play.Menus.cartoonMenu));
        Assert.True(Play.Logged("Scene 'Cartoon_1' couldn't be loaded"));

        // Once level 1 of stage 1 is saved, the same button skips the cartoon and opens the levels
        // menu for stage 1.
        Progress.SaveLevel(1, 1, true, new List<int> { 1, 0, 0 }, 0, 2);
        Play.Menus.cartoonMenu.Hide();
        menu.Show();
        menu.BT_Stage(1);
        Play.Wait(1f);
        Assert.True(Play.OnScreen(Play.Menus.GetLevelMenu()));
        Assert.Equal(1, ((LevelsMenu)Play.Menus.GetLevelMenu()).stage);
        Assert.False(Play.OnScreen(menu));
    }

    [Fact]
    public void LevelButtonStartsTheLevelWithItsNumberAndMusic()
    {
        Play.Start();
        // The level scene has to be registered before the start, or there would be no scene to
        // load.
        Level.Register("Level_1_1");
        Level.Start(1, 1);
        Assert.True(Play.OnScreen(Play.Menus.gameMenu));
        Assert.Equal("Level 1", ((GameMenu)Play.Menus.gameMenu).levelText.text);
        Assert.NotNull(Level.Get<Universe>());
        Assert.True(Universe.instance.canTap);
        Assert.True(Play.Find<AudioSource>("Music").isPlaying);
        // Once the level is running the shutter is hidden and music plays.
        Assert.False(Play.Menus.shutter.gameObject.activeSelf);
    }

    [Fact]
    public void CartoonShowsThePartTitleAndSkipStartsLevelOne()
    {
        Play.Start();
        Level.Register("Level_2_1");
        // The cartoon scene is registered with a SoundPlay, so the music for part 2 can be played
        // directly.
        Engine.RegisterScene("Cartoon_2", () => new GameObject("Cartoon").AddComponent<Cartoon>().gameObject.AddComponent<SoundPlay>());
        // The cartoon and its title follow currentStage, so setting 2 selects "Part 2".
        GameManager.instance.currentStage = 2;
        ((StageMenu)Play.Menus.stageMenu).BT_Cartoon();
        Play.Wait(1f);
        Play.Find<SoundPlay>().PlaySound("musicCartoon_2");
        CartoonMenu cartoonMenu = (CartoonMenu)Play.Menus.cartoonMenu;
        Assert.Equal("Part 2. Junior Revenge", cartoonMenu.tileName.text);

        cartoonMenu.BT_Skip();
        Play.Wait(1f);
        Assert.False(Play.OnScreen(cartoonMenu));
        Assert.Null(Play.Find<Cartoon>());
        // Skipping the cartoon starts level 1 of the current stage and closes the cartoon scene.
        Assert.Equal(1, GameManager.instance.currentLevel);
        Assert.NotNull(Level.Get<Universe>());
        Assert.True(Play.OnScreen(Play.Menus.gameMenu));
    }
}
