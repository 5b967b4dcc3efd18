// The host's part: what the Unity scenes "Preloader" and "Game" hold, built from the game's own
// classes and joined as the scene files join them. Public fields that a scene fills in the
// inspector are filled with plain child objects.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.Events;
using UnityEngine.Purchasing;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// BuildSound makes one silent clip per name, in this order.
    /// </summary>
    static readonly string[] clips = { "click", "musicGame", "musicCartoon_2", "tapByOther", "portal", "portal_loop", "elevator", "elevator_loop", "elevator_loop_2", "cookie", "candy_1", "candy_2", "candy_3" };

    // Objects that the code reads a component from.
    static readonly Dictionary<string, Type[]> parts = new Dictionary<string, Type[]>
    {
        { "paidCoins", new[] { typeof(Image), typeof(Button) } },
        { "paidCoins_1", new[] { typeof(Image), typeof(Button) } },
        { "paidCoins_2", new[] { typeof(Image), typeof(Button) } },
        { "freeCoins", new[] { typeof(Image), typeof(Button) } },
        { "buttonAds", new[] { typeof(Image), typeof(Button) } },
        { "iconCookieUp", new[] { typeof(Image) } },
        { "iconCookieDown", new[] { typeof(Image) } },
        { "levelText", new[] { typeof(Text) } },
        { "loading", new[] { typeof(Text) } }
    };

    /// <summary>The free-video buttons by the typed call that they send: a click on one that is not interactable does nothing.</summary>
    public static readonly Dictionary<string, Button> buttons = new Dictionary<string, Button>();

    /// <summary>
    /// The builder runs when the scene of that name is loaded, as in Start and Execute.
    /// </summary>
    public static void Register()
    {
        Engine.RegisterScene("Preloader", BuildPreloader);
        Engine.RegisterScene("Game", BuildGame);
    }

    static void BuildPreloader()
    {
        PreloaderScript preloader = Fill(new GameObject("Preloader").AddComponent<PreloaderScript>());
        // Fill gives the preloader a child for each of its public GameObject fields; these two
        // start hidden, and "loading" also carries a Text, as listed in parts.
        preloader.dots.SetActive(false);
        preloader.loading.SetActive(false);
    }

    /// <summary>
    /// Builds the manager objects first, then the menus under a Canvas, and wires store and ads
    /// last, because their events call methods on menus built before them.
    /// </summary>
    static void BuildGame()
    {
        GameManager game = new GameObject("GameManager").AddComponent<GameManager>();
        BuildSound();
        BuildSocial();
        StoreManager store = new GameObject("StoreManager").AddComponent<StoreManager>();
        AdsManager ads = new GameObject("AdsManager").AddComponent<AdsManager>();
        new GameObject("TapDaqManager").AddComponent<TapDaqManager>();
        new GameObject("EnergyTimer").AddComponent<EnergyTimer>();
        new GameObject("TimerCoins").AddComponent<TimerCoins>();
        new GameObject("TimerVideo").AddComponent<TimerVideo>();
        new GameObject("TimerVideoTrick").AddComponent<TimerVideoTrick>();
        new GameObject("LocalNotification").AddComponent<LocalNotification>();
        Background background = new GameObject("Background").AddComponent<Background>();
        // Six backgrounds: index 0 "bg_menu" and 1 to 5 "bg_stage_1" to "bg_stage_5", so
        // Background.Set(stage) shows that stage's background and Set(0) the menu background.
        background.backgrounds = Enumerable.Range(0, 6).Select(i => Child<Transform>(background.transform, i == 0 ? "bg_menu" : "bg_stage_" + i).gameObject).ToList();
        // Only the menu background is active at start.
        background.backgrounds.Skip(1).ToList().ForEach(b => b.SetActive(false));
        new GameObject("Screenshoter").AddComponent<Screenshoter>();

        Transform canvas = new GameObject("Canvas").transform;

        MenuManager menus = new GameObject("MenuManager").AddComponent<MenuManager>();
        foreach (FieldInfo field in typeof(MenuManager).GetFields().Where(f => f.FieldType == typeof(Menu)))
        {
            // Each public Menu field of MenuManager gets a menu of the type named by the field
            // with its first letter capitalised: mainMenu gives MainMenu, HUDMenu stays HUDMenu.
            // newBoostersMenu is the one field whose type name differs.
            string typeName = field.Name == "newBoostersMenu" ? "NewBoosterMenu" : char.ToUpper(field.Name[0]) + field.Name.Substring(1);
            field.SetValue(menus, AddMenu(typeof(Menu).Assembly.GetType(typeName), canvas));
        }
        // Stage 1 gets one page of levels and stages 2 to 5 get two. They are added in stage order
        // so that levelsMenus[currentStage - 1] in GetLevelMenu is that stage's menu.
        for (int stage = 1; stage <= 5; stage++) menus.levelsMenus.Add(BuildLevelsMenu(canvas, stage, stage == 1 ? 1 : 2));
        BuildStageMenu((StageMenu)menus.stageMenu);
        BuildWinMenu((WinMenu)menus.winMenu);
        ((FeedbackMenu)menus.feedbackMenu).minutesBeforeAutoShow = 5;
        ((GameMenu)menus.gameMenu).cookies = Enumerable.Range(1, 5).Select(i => new Sprite { name = "cookie_" + i }).ToList();
        // CurrentVersion and a Text go on the main menu's "version" child.
        Child<CurrentVersion>(menus.mainMenu.transform, "version").gameObject.AddComponent<Text>();

        // These menus are not fields of MenuManager; the store and ads events below reach
        // processing and inform directly.
        Menu processing = AddMenu(typeof(ProcessingMenu), canvas);
        InformMenu inform = (InformMenu)AddMenu(typeof(InformMenu), canvas);
        inform.info.text = "There is no video now. Please try again later.";
        RateMenu rate = (RateMenu)AddMenu(typeof(RateMenu), canvas);
        rate.stars = Enumerable.Range(1, 5).Select(i => new GameObject("star_" + i)).ToList();
        rate.stars.ForEach(s => s.transform.SetParent(rate.transform));
        foreach (Type type in new[] { typeof(BoostersMenu), typeof(QuitMenu), typeof(DeductEnergyMenu) }) AddMenu(type, canvas);
        // Four menus named UnlockTaleMenu2 to UnlockTaleMenu5; each typeOfMenu is the enum value
        // tale - 1, so tale 2 gets value 1.
        for (int tale = 2; tale <= 5; tale++)
            ((UnlockTaleMenu)AddMenu(typeof(UnlockTaleMenu), canvas, "UnlockTaleMenu" + tale)).typeOfMenu = (UnlockTaleMenu.Type)(tale - 1);
        // Engine.Objects includes the menus just built while they are still inactive. Each menu
        // with a public freeCoins field registers that button under the typed call for it: "<menu
        // name> BT_Buy energy_free" for EnergyMenu and "<menu name> BT_Buy pack_free" for the
        // others.
        foreach (Menu menu in Engine.Objects().Select(g => g.GetComponent<Menu>()).Where(m => m != null))
        {
            FieldInfo free = menu.GetType().GetField("freeCoins");
            if (free != null) buttons[menu.name + " BT_Buy " + (menu is EnergyMenu ? "energy_free" : "pack_free")] = ((GameObject)free.GetValue(menu)).GetComponent<Button>();
        }

        SettingsMenu settings = (SettingsMenu)menus.settingsMenu;
        // Each slider's listener ignores the new value v and passes the slider itself to the
        // settings handler.
        settings.SL_quiality.onValueChanged.AddListener(v => settings.SL_Quality(settings.SL_quiality));
        settings.SL_currentFPS.onValueChanged.AddListener(v => settings.SL_FPS(settings.SL_currentFPS));
        settings.SL_sizeOfScreen.onValueChanged.AddListener(v => settings.SL_SizeOfScreen(settings.SL_sizeOfScreen));

        GameObject shutterObject = new GameObject("Shutter");
        // The Shutter sits under the Canvas and gets its CanvasGroup before Fill; Show reads that
        // CanvasGroup's alpha.
        shutterObject.transform.SetParent(canvas);
        shutterObject.AddComponent<CanvasGroup>();
        menus.shutter = Fill(shutterObject.AddComponent<Shutter>());

        // Store and ads come last because their events point to menus built above.
        BuildStore(store, game, menus, processing);
        BuildAds(ads, game, menus, processing, inform);
    }

    static void BuildSound()
    {
        SoundManager sound = new GameObject("SoundManager").AddComponent<SoundManager>();
        // AudioClip.Create takes a sample count, so at 44100 samples a second a music clip gets
        // 44100 × 120 = 5,292,000 samples (120 s) and the others 44100 (1 s), all mono and not
        // streamed.
        sound.sounds = clips.Select(c => AudioClip.Create(c, 44100 * (c.StartsWith("music") ? 120 : 1), 1, 44100, false)).ToArray();
        // All five groups belong to the same mixer.
        AudioMixer mixer = new AudioMixer { name = "Mixer" };
        sound.MusicAudioMixerGroup = new AudioMixerGroup { name = "Music", audioMixer = mixer };
        sound.SoundsAudioMixerGroup = new AudioMixerGroup { name = "Sounds", audioMixer = mixer };
        sound.SoundFX1AudioMixerGroup = new AudioMixerGroup { name = "FX1", audioMixer = mixer };
        sound.SoundFX2AudioMixerGroup = new AudioMixerGroup { name = "FX2", audioMixer = mixer };
        sound.SoundFX3AudioMixerGroup = new AudioMixerGroup { name = "FX3", audioMixer = mixer };
    }

    static void BuildSocial()
    {
        SocialManager social = new GameObject("SocialManager").AddComponent<SocialManager>();
        social.boardID = "leaderboard_score";
        // Three counted achievements of 10, 100 and 1000 steps with IDs ending 1 to 3, followed by
        // six one-step awards, nine entries in all.
        var steps = new[] { 10, 100, 1000 }.Select((n, i) => new AchievementMap.AchievementEntry { Name = "Pop " + n + " monsters", ID = "YOUR_ACHIEVEMENT_ID_" + (i + 1), countOfSteps = n });
        var once = Enumerable.Range(1, 6).Select(i => new AchievementMap.AchievementEntry { Name = "Award " + i, ID = "ACHIEVEMENT_ID_" + i, countOfSteps = 1 });
        social.achievements = steps.Concat(once).ToArray();
    }

    static void BuildStore(StoreManager store, GameManager game, MenuManager menus, Menu processing)
    {
        var entries = new List<StoreMap.StoreEntry>
        {
            Entry("500", "candies_500", ProductType.Consumable, 0.99f, () => Progress.Coins += game.packOfCoins1),
            Entry("2000", "candies_2000", ProductType.Consumable, 2.99f, () => Progress.Coins += game.packOfCoins2),
            Entry("noads", "no_ads", ProductType.NonConsumable, 0.99f, () => Progress.Ads = 1)
        };
        for (int tale = 2; tale <= 5; tale++)
        {
            // The for variable is shared by every iteration, so each lambda gets its own copy;
            // without it every World purchase would see the value the loop ended with.
            int t = tale;
            entries.Add(Entry("World" + t, "world_" + t, ProductType.NonConsumable, 1.99f, () =>
            {
                // Unlocks the tale in Progress and then refreshes the stage menu so the unlock
                // shows at once.
                Progress.SetTale(t);
                ((StageMenu)menus.stageMenu).ManualUpdate();
            }));
        }
        store.purchases = entries.ToArray();
        // The store's half-shutter events show and hide the ProcessingMenu.
        store.showHalfShutter = Event(processing.Show);
        store.hideHalfShutter = Event(processing.Hide);
    }

    static StoreMap.StoreEntry Entry(string name, string id, ProductType type, float price, UnityAction grant)
    {
        // The grant action becomes the entry's purchaseEvent through a one-listener UnityEvent.
        return new StoreMap.StoreEntry { name = name, id = id, type = type, price = price, purchaseEvent = Event(grant) };
    }

    static void BuildAds(AdsManager ads, GameManager game, MenuManager menus, Menu processing, Menu inform)
    {
        ads.verbose = true;
        WinMenu win = (WinMenu)menus.winMenu;
        // The ads manager's next, restart and exit events go to the WinMenu's own buttons.
        ads.next = Event(win.NextLevel);
        ads.restart = Event(win.Restart);
        ads.exit = Event(win.Exit);
        ads.showHalfShutter = Event(processing.Show);
        ads.hideHalfShutter = Event(processing.Hide);
        // noVideoAds shows the InformMenu, whose text says there is no video.
        ads.noVideoAds = Event(inform.Show);
        // Rewards are matched by Name. E.g. "candies" adds packOfFreeCoins (50 by default) and
        // restarts TimerCoins, and "energy" refills Progress.Energy to countOfEnergy (5 by
        // default) and restarts TimerVideo.
        ads.rewardedItem = new[]
        {
            new AdsGiftMap.AdsGiftEntry { Name = "star", giftEvent = Event(win.GetOneMoreStar) },
            new AdsGiftMap.AdsGiftEntry { Name = "skip", giftEvent = Event(((GameMenu)menus.gameMenu).ShowAlarmy) },
            new AdsGiftMap.AdsGiftEntry { Name = "candies", giftEvent = Event(() => { Progress.Coins += game.packOfFreeCoins; TimerCoins.instance.SetTimer(); }) },
            new AdsGiftMap.AdsGiftEntry { Name = "energy", giftEvent = Event(() => { Progress.Energy = game.countOfEnergy; TimerVideo.instance.SetTimer(); }) },
            new AdsGiftMap.AdsGiftEntry { Name = "ads", giftEvent = Event(() => TimerVideoTrick.instance.SetTimer()) }
        };
    }

    /// <summary>
    /// Wraps one action in a new UnityEvent.
    /// </summary>
    static UnityEvent Event(UnityAction call)
    {
        UnityEvent e = new UnityEvent();
        e.AddListener(call);
        return e;
    }

    /// <summary>
    /// Without a name the object takes the type's name, which is how Program finds menus such as
    /// "WinMenu".
    /// </summary>
    static Menu AddMenu(Type type, Transform canvas, string name = null)
    {
        GameObject go = new GameObject(name ?? type.Name);
        go.transform.SetParent(canvas);
        Animator animator = go.AddComponent<Animator>();
        // Unscaled time lets menu animations run even when Time.timeScale is 0.
        animator.updateMode = AnimatorUpdateMode.UnscaledTime;
        animator.runtimeAnimatorController = Controller(type == typeof(WinMenu));
        // The Animator is added first so that Fill sets a field named "ani" to it; the menu starts
        // inactive until it is shown.
        Menu menu = Fill((Menu)go.AddComponent(type));
        go.SetActive(false);
        return menu;
    }

    /// <summary>A menu's animations: state 1 closes it with "A_Hide" at its end; WinMenu's state 0 shows the stars.</summary>
    static RuntimeAnimatorController Controller(bool win)
    {
        RuntimeAnimatorController controller = new RuntimeAnimatorController();
        // State 1 plays a 0.25 s "hide" clip whose event calls A_Hide at its end, the way
        // AddItemsMenu.BT_Close closes a menu.
        controller.AddState("state", 1, Clip("hide", 0.25f, At("A_Hide", 0.25f)));
        if (win)
            controller.AddState("state", 0, Clip("show", 1f, At("ShowStars", 0.4f, 1), At("ShowStars", 0.6f, 2), At("ShowStars", 0.8f, 3), At("DoCoinAnimation", 1f)));
        return controller;
    }

    public static AnimationClip Clip(string name, float length, params AnimationEvent[] events)
    {
        AnimationClip clip = new AnimationClip { name = name, length = length };
        foreach (AnimationEvent e in events) clip.AddEvent(e);
        return clip;
    }

    public static AnimationEvent At(string function, float time, int value = 0)
    {
        // intParameter is the number passed to the function, 0 unless given.
        return new AnimationEvent { functionName = function, time = time, intParameter = value };
    }

    static LevelsMenu BuildLevelsMenu(Transform canvas, int stage, int pages)
    {
        LevelsMenu menu = (LevelsMenu)AddMenu(typeof(LevelsMenu), canvas);
        menu.stage = stage;
        for (int page = 0; page < pages; page++)
        {
            // Pages sit side by side, each WW further along the x axis: page 0 at 0, page 1 at WW.
            Transform plate = Child<Transform>(menu.levelsMenu.transform, "page_" + (page + 1));
            plate.localPosition = new Vector3(menu.WW * page, 0);
            // 15 LevelButtons per page, named "1" to "15", so a two-page stage has 30.
            for (int level = 1; level <= 15; level++)
            {
                LevelButton button = Fill(Child<LevelButton>(plate, level.ToString()));
                // The three stars go under plateStars.
                foreach (GameObject star in new[] { button.star1, button.star2, button.star3 }) star.transform.SetParent(button.plateStars.transform);
                button.gameObject.AddComponent<Image>();
                button.gameObject.AddComponent<Button>();
            }
            menu.levelPlates.Add(plate.gameObject);
        }
        // Every levels menu gets two toggles, whatever its page count.
        menu.toggles = Toggles(menu.transform, 2);
        return menu;
    }

    static void BuildStageMenu(StageMenu menu)
    {
        // Six toggles and six stages named Stage_1 to Stage_6, each WW further along the x axis.
        menu.toggles = Toggles(menu.transform, 6);
        for (int i = 0; i < 6; i++)
        {
            Stage stage = Fill(Child<Stage>(menu.stageMenu.transform, "Stage_" + (i + 1)));
            stage.countOfStars.transform.SetParent(stage.plateStars.transform);
            stage.transform.localPosition = new Vector3(menu.WW * i, 0);
            stage.gameObject.AddComponent<Image>();
            stage.gameObject.AddComponent<Button>();
            menu.stages.Add(stage.gameObject);
        }
        // The "plateNew" marker goes on the fifth stage (index 4).
        Child<PlateNew>(menu.stages[4].transform, "plateNew");
    }

    static List<GameObject> Toggles(Transform parent, int count)
    {
        // Toggles are named toggle_1 to toggle_count and filled like any other component.
        return Enumerable.Range(1, count).Select(i => Fill(Child<BToggle>(parent, "toggle_" + i)).gameObject).ToList();
    }

    static void BuildWinMenu(WinMenu menu)
    {
        // Ten coins, coin_1 to coin_10, at x = 20 to 200 in steps of 20.
        for (int i = 1; i <= 10; i++)
        {
            Coin coin = Child<Coin>(menu.coinAnimation.transform, "coin_" + i);
            coin.gameObject.AddComponent<Image>();
            coin.transform.localPosition = new Vector3(i * 20, 0);
            menu.coinAnimation.coins.Add(coin.gameObject);
        }
    }

    /// <summary>
    /// A Transform cannot be added to an object, so for Transform the new object's own transform is
    /// returned.
    /// </summary>
    static T Child<T>(Transform parent, string name) where T : Component
    {
        GameObject go = new GameObject(name);
        go.transform.SetParent(parent);
        return typeof(T) == typeof(Transform) ? (T)(Component)go.transform : go.AddComponent<T>();
    }

    /// <summary>Fills the unset public object fields of a component with plain child objects.</summary>
    static T Fill<T>(T component) where T : Component
    {
        // Only public instance fields are filled, in the order reflection returns them.
        foreach (FieldInfo field in component.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            Type type = field.FieldType;
            // Fields already set are left as they are, and Menu fields are left for BuildGame,
            // which fills MenuManager's with real menus.
            if (field.GetValue(component) != null || typeof(Menu).IsAssignableFrom(type)) continue;
            // A UnityEvent gets a fresh empty event; an Animator field gets the object's own
            // Animator only when it is named "ani"; fields of other types stay unset.
            if (type == typeof(UnityEvent)) field.SetValue(component, new UnityEvent());
            else if (type == typeof(Animator) && field.Name == "ani") field.SetValue(component, component.GetComponent<Animator>());
            else if (type == typeof(GameObject))
            {
                // A GameObject field becomes a child named after the field, with the components
                // listed for that name in parts.
                GameObject go = Child<Transform>(component.transform, field.Name).gameObject;
                if (parts.ContainsKey(field.Name)) foreach (Type part in parts[field.Name]) go.AddComponent(part);
                field.SetValue(component, go);
            }
            else if (typeof(Component).IsAssignableFrom(type))
            {
                GameObject go = Child<Transform>(component.transform, field.Name).gameObject;
                // A field of any other Component type becomes a child carrying that component,
                // which is filled in turn, so nested fields get children too.
                field.SetValue(component, Fill(go.AddComponent(type)));
            }
        }
        return component;
    }
}
