using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Holds every menu of the Game scene and the shutter.
/// </summary>
public class MenuManager : MonoBehaviour
{
    public static MenuManager instance = null;

    public Menu mainMenu;
    public Menu stageMenu;
    public Menu gameMenu;
    public Menu winMenu;
    public Menu HUDMenu;
    public Menu shopMenu;
    public Menu feedbackMenu;
    public Menu energyMenu;
    public Menu pauseMenu;
    public Menu cartoonMenu;
    public Menu addItemsMenu;
    public Menu resetMenu;
    public Menu creditsMenu;
    public Menu skipLevelMenu;
    public Menu settingsMenu;
    public Menu removeAdsMenu;
    public Menu notificationMenu;
    public Menu newBoostersMenu;
    public Menu gameSettingsMenu;
    public Menu debugMenu;

    public List<Menu> levelsMenus = new List<Menu>();   // one per stage, stage 1 first

    public Shutter shutter;

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        mainMenu.Show();
    }

    public Menu GetLevelMenu()
    {
        return levelsMenus[GameManager.instance.currentStage - 1];
    }

    /// <summary>
    /// After the last level of a stage: the stage menu, turned to the next stage.
    /// </summary>
    public void GoToNextStage()
    {
        StageMenu menu = stageMenu as StageMenu;
        menu.curToggle = GameManager.instance.currentStage;
        Background.Set(0);
        menu.Show();
        menu.DoTween();
    }
}
