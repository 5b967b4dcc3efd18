/*
 * Runs whole games through Play and checks the economy: shop packs and a store purchase that is
 * declined, free candies from a video under a countdown, boosters and tales paid in candies or
 * sent to the shop, the remove-ads menu, how the store grants purchases, social sign-in and
 * achievements, and how often interstitials come. Each test begins with Play.Start, either
 * directly or through StartWithRemoteData. It then moves game time with Play.Wait and checks
 * results through Play.Logged, Play.OnScreen and the Progress balances. The remote-data tests hand
 * their JSON to the start through an environment variable.
 */
using System;
using System.Linq;
using System.Threading;
using GooglePlayGames;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Purchasing;
using UnityEngine.SocialPlatforms;
using UnityEngine.UI;
using Xunit;

/// <summary>Shop, boosters, tales, ads menus and store; social; ads.</summary>
public class EconomyTests
{
    /// <summary>
    /// Finds a menu by its object name through Play.Find; used for ProcessingMenu, BoostersMenu and
    /// UnlockTaleMenu3.
    /// </summary>
    static Menu Named(string name) { return Play.Find<Menu>(name); }

    [Fact]
    public void ShopShowsThePacksAndBuyingGoesToTheStoreWhichDeclines()
    {
        Play.Start();
        ShopMenu shop = (ShopMenu)Play.Menus.shopMenu;
        shop.Show();
        Assert.Equal("The pack of 500 candies.", shop.Value1_Description_text.text);
        Assert.Equal("2000", shop.countValue_2_text.text);
        Assert.Equal("$0.99", shop.Bt3_text.text);
        // Buying pack_1 sends the store the product candies_500, which the store declines, and
        // logs the analytics event.
        shop.BT_Buy("pack_1");
        Assert.True(Play.Logged("OnPurchaseFailed: FAIL. Product: 'candies_500', PurchaseFailureReason: PaymentDeclined"));
        Assert.True(Play.Logged("Analytics: shopMenu_buyPack1"));
        Assert.True(Play.OnScreen(Named("ProcessingMenu")));
        // ProcessingMenu is up right after the buy and gone 1.5 s of game time later, so it closes
        // by itself within that time.
        Play.Wait(1.5f);
        Assert.False(Play.OnScreen(Named("ProcessingMenu")));
        // The declined purchase grants nothing, so the coins stay at 0.
        Assert.Equal(0, Progress.Coins);

        // With Progress.Ads set to 1, ManualUpdate turns the ads offer into 'Accured' and makes
        // its button non-interactable.
        Progress.Ads = 1;
        shop.ManualUpdate();
        Assert.Equal("Accured", shop.Bt3_text.text);
        Assert.False(shop.buttonAds.GetComponent<Button>().interactable);
    }

    [Fact]
    public void FreeCandiesComeWithAVideoOncePerCountdown()
    {
        Play.Start();
        ShopMenu shop = (ShopMenu)Play.Menus.shopMenu;
        shop.Show();
        Play.Wait(0.1f);
        Program.Execute("ShopMenu BT_Buy pack_free");
        Assert.True(Play.Logged("Heyzap: rewarded video shown"));
        Assert.Equal(50, Progress.Coins);
        // The free pack gives 50 coins and starts a countdown shown as 00:29:ss, just under 30
        // minutes. A second request inside it gives nothing, so the coins stay at 50.
        Assert.StartsWith("00:29:", shop.Bt4_text.text);
        Program.Execute("ShopMenu BT_Buy pack_free");
        Assert.Equal(50, Progress.Coins);
    }

    [Fact]
    public void BoostersAreBoughtForCandiesOrSendToTheShop()
    {
        Play.Start();
        Level.Register("Level_1_1");
        Level.Start(1, 1);
        BoostersMenu boosters = (BoostersMenu)Named("BoostersMenu");
        boosters.Show();
        Play.Wait(0.1f);
        // With 0 coins the first price shows red, and buying then opens the shop instead of
        // granting anything.
        Assert.Equal(Color.red, boosters.Bt1_text.color);
        boosters.BT_Buy("alarmy_buy_2");
        Assert.True(Play.OnScreen(Play.Menus.shopMenu));

        int alarmy = Progress.Alarmy;
        // With 150 coins the first price turns white while the second stays red. Buying
        // alarmy_buy_1 takes 100 (150 → 50) and adds 3 Alarmy.
        Progress.Coins = 150;
        Play.Wait(0.1f);
        Assert.Equal(Color.white, boosters.Bt1_text.color);
        Assert.Equal(Color.red, boosters.Bt2_text.color);
        boosters.BT_Buy("alarmy_buy_1");
        Assert.Equal(alarmy + 3, Progress.Alarmy);
        Assert.Equal(50, Progress.Coins);
        // Half a second after the buy, the boosters menu is gone, the time scale is back to 1 and
        // the game menu shows.
        Play.Wait(0.5f);
        Assert.False(Play.OnScreen(boosters));
        Assert.Equal(1f, Time.timeScale);
        Assert.True(Play.OnScreen(Play.Menus.gameMenu));
    }

    [Fact]
    public void ATaleIsUnlockedForCandiesAndTheStageMenuFollows()
    {
        Play.Start();
        StageMenu stages = (StageMenu)Play.Menus.stageMenu;
        stages.Show();
        UnlockTaleMenu tale = (UnlockTaleMenu)Named("UnlockTaleMenu3");
        tale.Show();
        Assert.Equal("Unlock the tale \"Junior Returns\"", tale.Value1_Description_text.text);
        tale.BT_Buy("tale_buy");
        Assert.True(Play.OnScreen(Play.Menus.shopMenu));
        Assert.False(Progress.GetTale(3));

        // Coins set to exactly priceOfUnlockStage are enough for the unlock and leave the balance
        // at 0.
        Progress.Coins = GameManager.instance.priceOfUnlockStage;
        tale.BT_Buy("tale_buy");
        Assert.True(Progress.GetTale(3));
        Assert.Equal(0, Progress.Coins);
        // Only the newly opened button becomes interactable: stages[2] opens while stages[1] stays
        // locked.
        Assert.True(stages.stages[2].GetComponent<Button>().interactable);
        Assert.False(stages.stages[1].GetComponent<Button>().interactable);
    }

    [Fact]
    public void RemoveAdsMenuTellsItsOffersWithTheVideoTimer()
    {
        Play.Start();
        RemoveAdsMenu menu = (RemoveAdsMenu)Play.Menus.removeAdsMenu;
        menu.Show();
        // Showing the menu fills its texts and also logs the click event.
        Assert.Equal("Watch Video to keep ads for 30 minutes", menu.Value2_Description_text.text);
        Assert.True(Play.Logged("Analytics: buttonAds_Clicked"));
        menu.BT_Buy("pack_free");
        Play.Wait(0.1f);
        // The free video starts the same 00:29 countdown as the shop's free pack.
        Assert.StartsWith("00:29:", menu.Bt2_text.text);
        menu.BT_Close();
        Play.Wait(0.5f);
        Assert.False(Play.OnScreen(menu));
    }

    [Fact]
    public void StoreGrantsACompletedPurchaseByItsEntryAndRestoresNothingOnAndroid()
    {
        Play.Start();
        // The store must already be initialised by Play.Start before any purchase below is
        // processed.
        Assert.True(Play.Logged("Purchasing OnInitialized: PASS"));
        StoreManager store = StoreManager.instance;
        // Each product id maps to a grant: candies_2000 adds 2000 coins, world_5 unlocks tale 5,
        // and an unknown id only logs a failure.
        Assert.Equal(PurchaseProcessingResult.Complete, store.ProcessPurchase(new PurchaseEventArgs(new Product(new ProductDefinition("candies_2000", ProductType.Consumable)))));
        Assert.Equal(2000, Progress.Coins);
        store.ProcessPurchase(new PurchaseEventArgs(new Product(new ProductDefinition("world_5", ProductType.NonConsumable))));
        Assert.True(Progress.GetTale(5));
        store.ProcessPurchase(new PurchaseEventArgs(new Product(new ProductDefinition("unknown", ProductType.Consumable))));
        Assert.True(Play.Logged("ProcessPurchase: FAIL. Unrecognized product: 'unknown'"));

        // Buying an id that has no product logs a failure. Restoring logs that it is unsupported,
        // because the current platform is Android.
        store.Buy("no such pack");
        Assert.True(Play.Logged("BuyProductID: FAIL."));
        store.RestorePurchases();
        Assert.True(Play.Logged("RestorePurchases FAIL. Not supported on this platform. Current = Android"));
        Play.Wait(1.5f);
        Assert.False(Play.OnScreen(Play.Find<Menu>("ProcessingMenu")));
    }

    [Fact]
    public void SignInComesTwoSecondsAfterStartAndAchievementsAreReportedOnlyThen()
    {
        Play.Start();
        SocialManager social = SocialManager.instance;
        // The user is unauthenticated right after start and authenticated 1.5 s of game time
        // later.
        Assert.False(Social.localUser.authenticated);
        // Reported before sign-in, ACHIEVEMENT_ID_1 is dropped; the loaded list below does not
        // contain it.
        social.ReportAchievemnt("ACHIEVEMENT_ID_1");
        Play.Wait(1.5f);
        Assert.True(Social.localUser.authenticated);

        social.ReportAchievemnt("ACHIEVEMENT_ID_2");
        social.ReportAchievemnt("YOUR_ACHIEVEMENT_ID_2");
        social.ReportAchievemnt("YOUR_ACHIEVEMENT_ID_2");
        IAchievement[] loaded = null;
        // The asserts read loaded at once, so this relies on the callback running before
        // LoadAchievements returns.
        Social.LoadAchievements(a => loaded = a);
        Assert.DoesNotContain(loaded, a => a.id == "ACHIEVEMENT_ID_1");
        // One report completes ACHIEVEMENT_ID_2. YOUR_ACHIEVEMENT_ID_2, reported twice, has
        // currentSteps 2, so each report adds one step. The cast needs the loaded item to be a
        // PlayGamesAchievement.
        Assert.True(loaded.Single(a => a.id == "ACHIEVEMENT_ID_2").completed);
        Assert.Equal(2, ((PlayGamesAchievement)loaded.Single(a => a.id == "YOUR_ACHIEVEMENT_ID_2")).currentSteps);

        ((MainMenu)Play.Menus.mainMenu).BT_Liderboard();
        Assert.True(Play.Logged("Play Games: default leaderboard 'leaderboard_score'"));
        social.ReportScore(120);
        Assert.True(Play.Logged("Social: score 120 reported to 'leaderboard_score'"));
    }

    [Fact]
    public void InterstitialsComeEverySixthCallAndNeverOnceAdsAreRemoved()
    {
        Play.Start();
        AdsManager ads = AdsManager.instance;
        int nexts = 0, exits = 0;
        // Fresh events replace next and exit, so the counters see only the calls made here.
        ads.next = new UnityEvent();
        ads.next.AddListener(() => nexts++);
        ads.exit = new UnityEvent();
        ads.exit.AddListener(() => exits++);
        // Six 'next' calls invoke next six times but log a single interstitial; the 'exit' call
        // invokes exit instead.
        for (int i = 0; i < 6; i++) ads.ShowInterstitial("next");
        Assert.Equal(6, nexts);
        Assert.Equal(1, Play.Log.Count(l => l == "Heyzap: interstitial shown"));
        ads.ShowInterstitial("exit");
        Assert.Equal(1, exits);

        // Once ads are removed, six more calls still invoke next (12 in all) but add no
        // interstitial, and ShowBanner shows nothing.
        Progress.Ads = 1;
        for (int i = 0; i < 6; i++) ads.ShowInterstitial("next");
        Assert.Equal(1, Play.Log.Count(l => l == "Heyzap: interstitial shown"));
        Assert.Equal(12, nexts);
        ads.ShowBanner();
        Assert.False(Play.Logged("Heyzap: banner shown"));
        // The bootup interstitial was logged once at start, and the later calls do not repeat it.
        Assert.Equal(1, Play.Log.Count(l => l == "Tapdaq: interstitial 'bootup' shown"));
        Play.Wait(5f);
        // After 5 s the remote config reply has arrived; it is empty because no remote data was
        // set.
        Assert.True(Play.Logged("Remoteconfig Response:{}"));
    }

    [Fact]
    public void RemoteDataSwitchesInterstitialsToTheDelayRule()
    {
        // Delay rule with count 2 and time 1. Of two calls in a row only one shows an ad, and
        // after 1.1 s of real time (Thread.Sleep, not game time) the next call shows another.
        AdsManager ads = StartWithRemoteData("{\"typeOfDelay\":\"delay\",\"count\":2,\"time\":1}");
        ads.next = new UnityEvent();
        ads.ShowInterstitial("next");
        ads.ShowInterstitial("next");
        Assert.Equal(1, Play.Log.Count(l => l == "Heyzap: interstitial shown"));
        Thread.Sleep(1100);
        ads.ShowInterstitial("next");
        Assert.Equal(2, Play.Log.Count(l => l == "Heyzap: interstitial shown"));
    }

    [Fact]
    public void RemoteCountSetsHowOftenInterstitialsCome()
    {
        AdsManager ads = StartWithRemoteData("{\"typeOfDelay\":\"count\",\"count\":2,\"time\":30}");
        ads.next = new UnityEvent();
        for (int i = 0; i < 6; i++) ads.ShowInterstitial("next");
        // With the count rule and count 2, six calls log two interstitials.
        Assert.Equal(2, Play.Log.Count(l => l == "Heyzap: interstitial shown"));
    }

    /// <summary>
    /// Sets the remote data only for the start and the 5 s wait in which the reply is read. The
    /// finally clears the variable even if the start throws, so it cannot reach later tests.
    /// </summary>
    static AdsManager StartWithRemoteData(string json)
    {
        Environment.SetEnvironmentVariable("HEYZAP_REMOTE_DATA", json);
        try
        {
            Play.Start();
            Play.Wait(5f);
        }
        finally
        {
            Environment.SetEnvironmentVariable("HEYZAP_REMOTE_DATA", null);
        }
        return AdsManager.instance;
    }

    [Fact]
    public void AFakeRewardedVideoGivesTheGiftWithoutAVideo()
    {
        Play.Start();
        // With isFake set, the rewarded video for 'candies' grants its 50 coins at once and logs
        // no video as shown.
        AdsManager.instance.isFake = true;
        AdsManager.instance.ShowRewardedVideo("candies");
        Assert.Equal(50, Progress.Coins);
        Assert.False(Play.Logged("Heyzap: rewarded video shown"));
    }
}
