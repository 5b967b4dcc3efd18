/*
 * xUnit tests that drive the start and main menu: each test calls Play.Start, then presses menu
 * buttons or waits, and asserts which menus are on screen and which objects are active.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Start and main menu, through the player's own scenes.</summary>
public class StartTests
{
    [Fact]
    public void StartLoadsTheGameSceneAndShowsTheMainMenuWithFullEnergy()
    {
        Play.Start();
        Play.Wait(1f);
        Assert.Equal("Caching graphics..", Play.Find<PreloaderScript>().loading.GetComponent<Text>().text);
        Assert.True(Play.OnScreen(Play.Menus.mainMenu));
        Assert.False(Play.Menus.shutter.gameObject.activeSelf);
        // The energy read back through Progress must match the count set on GameManager's
        // instance.
        Assert.Equal(GameManager.instance.countOfEnergy, Progress.Energy);
    }

    [Fact]
    public void PlayGoesThroughTheShutterToTheStageMenu()
    {
        Play.Start();
        ((MainMenu)Play.Menus.mainMenu).BT_Play();
        Play.Wait(1f);
        Assert.True(Play.OnScreen(Play.Menus.stageMenu));
        Assert.True(Play.OnScreen(Play.Menus.HUDMenu));
        Assert.False(Play.OnScreen(Play.Menus.mainMenu));
    }

    [Fact]
    public void TrickButtonShowsAfterTwoRoundsOfThreeTricksAndARate()
    {
        Play.Start();
        MainMenu menu = (MainMenu)Play.Menus.mainMenu;
        // Each round checks the trick button is still hidden, then presses BT_Trick three times
        // and BT_RateMe once.
        for (int round = 0; round < 2; round++)
        {
            Assert.False(menu.trickButton.activeSelf);
            for (int i = 0; i < 3; i++) menu.BT_Trick();
            menu.BT_RateMe();
        }
        // After both rounds, one more BT_Trick must show the trick button and the feedback menu.
        menu.BT_Trick();
        Assert.True(menu.trickButton.activeSelf);
        Assert.True(Play.OnScreen(Play.Menus.feedbackMenu));
    }
}
