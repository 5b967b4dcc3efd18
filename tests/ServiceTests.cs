/*
 * Covers services outside the levels: sound muting and its saving, clearing progress from
 * settings, the settings and debug menus, the feedback and rate prompts, quit notifications,
 * screenshots, tweens, the shutter, two text mesh effects and the preloader. Most tests start a
 * fresh run of the game and then call menu button handlers directly. Results are checked through
 * mixer values, PlayerPrefs, Progress, Time.timeScale and Play's captured log lines. The tween and
 * mesh tests work on objects they build themselves and advance the tweens by hand.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using SimpleTween;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>Settings, sound, feedback, notifications; screenshot, tweens, text effects, preloader.</summary>
public class ServiceTests
{
    static float Mixer(string name)
    {
        float value;
        // Both volume parameters are read from the mixer behind the music group, so this mixer
        // must expose VolumeSFX as well.
        SoundManager.instance.MusicAudioMixerGroup.audioMixer.GetFloat(name, out value);
        return value;
    }

    [Fact]
    public void SoundButtonCyclesMuteAndTheChoiceSurvivesARestart()
    {
        Play.Start();
        SoundButton button = ((MainMenu)Play.Menus.mainMenu).soundButton;
        Assert.True(button.iconMusic.activeSelf);
        // The button cycles through three states. Music icon (both on) goes to sound icon (music
        // at -80 dB), then to mute (both at -80 dB), then back to music with both at 0 dB.
        button.BT_Click();
        Assert.True(button.iconSound.activeSelf);
        Assert.Equal(-80f, Mixer("VolumeMusic"));
        Assert.Equal(0f, Mixer("VolumeSFX"));
        button.BT_Click();
        Assert.True(button.iconMute.activeSelf);
        Assert.Equal(-80f, Mixer("VolumeSFX"));

        // After the restart both mutes are loaded from the save, so the button resumes at the mute
        // icon.
        Play.Start(keepSave: true);
        button = ((MainMenu)Play.Menus.mainMenu).soundButton;
        Assert.True(SoundManager.instance.musicMute && SoundManager.instance.sfxMute);
        Assert.Equal(-80f, Mixer("VolumeMusic"));
        Assert.True(button.iconMute.activeSelf);
        button.BT_Click();
        Assert.True(button.iconMusic.activeSelf);
        Assert.Equal(0f, Mixer("VolumeMusic"));
    }

    [Fact]
    public void ClearingProgressKeepsTalesAdsAndSound()
    {
        Play.Start();
        ((MainMenu)Play.Menus.mainMenu).soundButton.BT_Click();
        Progress.SaveLevel(1, 1, true, new List<int> { 1, 1, 1 }, 0, 10);
        Progress.SetTale(2);
        Progress.Ads = 1;
        GameSettingsMenu settings = (GameSettingsMenu)Play.Menus.gameSettingsMenu;
        settings.Show();
        settings.BT_ClearProgress();
        ((ResetMenu)Play.Menus.resetMenu).BT_Ok();
        Assert.Equal(0, Progress.TotalStars(0));
        Assert.True(Progress.GetTale(2));
        Assert.Equal(1, Progress.Ads);
        Assert.Equal(1, PlayerPrefs.GetInt("music"));

        settings.BT_EULA();
        Assert.True(Play.Logged("OpenURL: http://studio.example/PrivacyPolicy.html"));
        settings.BT_Credits();
        Assert.True(Play.OnScreen(Play.Menus.creditsMenu));
        Assert.False(Play.OnScreen(settings));
    }

    [Fact]
    public void SettingsSlidersApplyOnCloseAndDebugMenuActs()
    {
        Play.Start();
        SettingsMenu settings = (SettingsMenu)Play.Menus.settingsMenu;
        CreditsMenu credits = (CreditsMenu)Play.Menus.creditsMenu;
        credits.Show();
        // Eight taps on the credits logo make closing the credits open the hidden settings menu.
        for (int i = 0; i < 8; i++) credits.BT_Logo();
        credits.BT_Close();
        Play.Wait(0.5f);
        Assert.True(Play.OnScreen(settings));
        settings.SL_quiality.value = 4;
        settings.SL_currentFPS.value = 30;
        settings.SL_sizeOfScreen.value = 50;
        Assert.Equal("Quality: 4", settings.qualityText.text);
        Assert.Equal("Scale 50% of screen", settings.scaleText.text);
        // The quality label updates at once, but the quality level stays at 2 until the menu
        // closes. Closing applies quality 4, 30 FPS and a 50% scale, which gives the 540 width the
        // test expects.
        Assert.Equal(2, QualitySettings.GetQualityLevel());
        settings.BT_Close();
        Assert.Equal(4, QualitySettings.GetQualityLevel());
        Assert.Equal(30, Application.targetFrameRate);
        Assert.Equal(540, Screen.width);
        settings.BT_IDDQDID();
        Assert.Equal(1000, Progress.Coins);

        DebugMenu debug = (DebugMenu)Play.Menus.debugMenu;
        debug.BT_FPS();
        Assert.False(debug.fps.activeSelf);
        debug.BT_DisableMenu();
        Assert.Equal(0f, Play.Menus.gameMenu.GetComponent<CanvasGroup>().alpha);
        debug.BT_OpenLevels();
        // Opening all levels sets even the third star of stage 5 level 30.
        Assert.Equal(1, Progress.LoadLevel(5, 30, "star3"));
        debug.BT_Ads();
        Assert.True(Play.Logged("Heyzap: mediation test suite"));
    }

    [Fact]
    public void FeedbackAsksAfterItsTimeAndStopsOnceRated()
    {
        Play.Start();
        FeedbackMenu feedback = (FeedbackMenu)Play.Menus.feedbackMenu;
        // The first attempt shows nothing because the wait time has not passed. Setting the
        // minutes to 0 and the private start time to now lets the second attempt open the menu.
        feedback.ShowAuto();
        Assert.False(Play.OnScreen(feedback));
        feedback.minutesBeforeAutoShow = 0;
        Play.Set(feedback, "startTime", DateTime.Now);
        feedback.ShowAuto();
        Assert.True(Play.OnScreen(feedback));

        feedback.BT_Ok();
        Assert.True(Play.Logged("OpenURL: market://details?id=com.example.monsterlandfairytails"));
        Engine.SendToAll("OnApplicationPause", true);
        // Returning from pause 5 seconds after going to the store does not count as rated, but
        // returning after 11 seconds does. Once rated, ShowAuto stays hidden.
        PlayerPrefs.SetString("rateTime", DateTime.Now.AddSeconds(-5).ToString());
        Engine.SendToAll("OnApplicationPause", false);
        Assert.False(Progress.Rated);
        feedback.BT_Ok();
        Engine.SendToAll("OnApplicationPause", true);
        PlayerPrefs.SetString("rateTime", DateTime.Now.AddSeconds(-11).ToString());
        Engine.SendToAll("OnApplicationPause", false);
        Assert.True(Progress.Rated);
        Play.Wait(0.5f);
        feedback.ShowAuto();
        Assert.False(Play.OnScreen(feedback));
    }

    [Fact]
    public void RateStarsLeadToFeedbackAndCloseCountsASkip()
    {
        Play.Start();
        RateMenu rate = Play.Find<RateMenu>();
        rate.Show();
        // Two stars count as a bad rating, which is logged and leads to the feedback menu.
        rate.BT_Star(2);
        Assert.True(Play.Logged("Analytics: rateMenu_Bad"));
        Assert.True(Play.OnScreen(Play.Menus.feedbackMenu));
        Assert.False(Play.OnScreen(rate));
        rate.Show();
        rate.BT_Close();
        // Closing the rate menu adds one skip, and "never" in feedback marks the game as rated.
        Assert.Equal(1, Progress.RatedSkiped);
        ((FeedbackMenu)Play.Menus.feedbackMenu).BT_Never();
        Assert.True(Progress.Rated);
    }

    [Fact]
    public void QuitSchedulesTheEnergyNotificationOnlyWithConsent()
    {
        bool quit = false;
        Application.quitting += () => quit = true;
        Play.Start();
        Level.Register("Level_1_1");
        Level.Start(1, 1);
        GameManager.instance.DeductEnergy();
        GameManager.instance.DeductEnergy();
        QuitMenu quitMenu = Play.Find<QuitMenu>();
        quitMenu.BT_Ok();
        Assert.True(quit);
        // Without notification consent, quitting schedules nothing.
        Assert.False(Play.Logged("Notification scheduled"));

        Play.Menus.notificationMenu.Show();
        ((NotificationMenu)Play.Menus.notificationMenu).BT_Ok();
        Assert.True(Play.Logged("Analytics: notification_Registered"));
        quitMenu.BT_Ok();
        // Two energy units were deducted, so the "full" notice fires two restore periods after the
        // saved time.
        string fire = Convert.ToDateTime(Progress.Time).AddMinutes(2 * GameManager.instance.timeToRestoreEnergy).ToString("yyyy-MM-dd HH:mm:ss");
        Assert.True(Play.Logged("Notification scheduled on 'energy': Energy is full at " + fire));
    }

    [Fact]
    public void AScreenshotHidesTheGameMenuAndStopsTimeWhileItIsTaken()
    {
        Play.Start();
        Level.Register("Level_1_1");
        Level.Start(1, 1);
        Play.Find<Screenshoter>().MakeScreenshot();
        // While the screenshot is being taken the game menu is hidden and time is stopped. Both
        // are restored within 1.1 seconds.
        Assert.False(Play.OnScreen(Play.Menus.gameMenu));
        Assert.Equal(0f, Time.timeScale);
        // The file is written under this run's save folder with index 0.
        Assert.True(File.Exists(Path.Combine(Application.persistentDataPath, "Screenshot_0.png")));
        Play.Wait(1.1f);
        Assert.True(Play.OnScreen(Play.Menus.gameMenu));
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void TweensBlendToTheirEndAfterTheDelayAndCallBack()
    {
        float f = 0; int i = 0; Vector2 v2 = Vector2.zero; Vector3 v3 = Vector3.zero; Color c = new Color(0, 0, 0);
        bool done = false;
        Tween[] tweens =
        {
            new TweenFloat(x => f = x, 2, 10, 1).Delay(0.5f).OnCompleted(() => done = true),
            new TweenInt(x => i = x, 0, 10, 1),
            new TweenVector2(x => v2 = x, Vector2.zero, new Vector2(4, 8), 1),
            new TweenVector3(x => v3 = x, Vector3.zero, new Vector3(4, 8, 2), 1),
            new TweenColor(x => c = x, new Color(0, 0, 0), Color.white, 1)
        };
        // Each tween gets 0.55 s. The float has a 0.5 s delay, so it is at 2 + 8 × 0.05 = 2.4. The
        // int is at 5 for 5.5, so the fraction is not rounded up. v3.y is 8 × 0.55 = 4.4 and c.r
        // is 0.55.
        foreach (Tween t in tweens) t.Update(0.55f);
        Assert.Equal(2.4f, f, 3);
        Assert.Equal(5, i);
        Assert.Equal(4.4f, v3.y, 3);
        Assert.Equal(0.55f, c.r, 3);
        // Update returns true once a tween ends. After 1.55 s the float has finished its delay
        // plus 1 s, calls back and lands on 10. The int at 0.95 s is not done. The Vector2 at 1.05
        // s is done, with y = 8.
        Assert.True(tweens[0].Update(1f));
        Assert.True(done);
        Assert.Equal(10f, f);
        Assert.False(tweens[1].Update(0.4f));
        Assert.True(tweens[2].Update(0.5f));
        Assert.Equal(8f, v2.y);
    }

    [Fact]
    public void TheShutterFadesWhileTheGameIsPaused()
    {
        Play.Start();
        // The shutter still fades with timeScale at 0, reaching an alpha between 0.5 and 0.7 at
        // 0.3 s and calling back by 0.6 s.
        Time.timeScale = 0;
        bool covered = false;
        Play.Menus.shutter.Show(() => covered = true);
        Play.Wait(0.3f);
        Assert.InRange(Play.Menus.shutter.GetComponent<CanvasGroup>().alpha, 0.5f, 0.7f);
        Play.Wait(0.3f);
        Assert.True(covered);
        Play.Menus.shutter.Hide();
        Play.Wait(0.6f);
        Assert.False(Play.Menus.shutter.gameObject.activeSelf);
    }

    static List<UIVertex> Quad()
    {
        // Builds two triangles with corners (0,0), (10,0), (10,0) and (0,5), (0,5), (10,5), all
        // white.
        return new[] { 0f, 10f, 10f, 0f, 0f, 10f }.Select((x, n) => new UIVertex { position = new Vector3(x, n < 3 ? 0 : 5), color = Color.white }).ToList();
    }

    [Fact]
    public void OutlineAddsEightShadowsBeforeTheText()
    {
        Play.Start();
        GameObject label = new GameObject("label");
        label.AddComponent<Text>().material = new Material(Shader.Find("Text Effects/Fancy Text"));
        BetterOutline outline = label.AddComponent<BetterOutline>();
        outline.effectColor = Color.red;
        outline.effectDistance = new Vector2(2, 2);
        VertexHelper mesh = new VertexHelper();
        mesh.AddUIVertexTriangleStream(Quad());
        outline.ModifyMesh(mesh);
        List<UIVertex> verts = new List<UIVertex>();
        mesh.GetUIVertexStream(verts);
        // Eight red shadow copies of the 6 vertices are put first (48 vertices), and the original
        // 6 follow, for 54 in total.
        Assert.Equal(54, verts.Count);
        Assert.Equal(Quad().Select(v => v.position.x), verts.Skip(48).Select(v => v.position.x));
        Assert.True(verts.Take(48).All(v => v.color == Color.red));
        // Reading the first vertex of each copy, the x offsets are ±2 along the axes, ±1.414 (2 ×
        // cos 45°) on the diagonals, and 0 for the vertical shifts.
        Assert.Equal(new[] { -1.414f, 1.414f, -2f, 2f, 0f }, verts.Take(48).Where((v, n) => n % 6 == 0).Select(v => (float)Math.Round(v.position.x, 3)).Distinct());
    }

    [Fact]
    public void CurveEffectRaisesTheTextAlongItsCurve()
    {
        Play.Start();
        GameObject label = new GameObject("label");
        label.AddComponent<Text>();
        CurveEffect curve = label.AddComponent<CurveEffect>();
        curve.strength = 2;
        VertexHelper mesh = new VertexHelper();
        List<UIVertex> quad = Quad();
        // A seventh vertex at x = 5 sits midway between the ends at 0 and 10.
        quad.Add(new UIVertex { position = new Vector3(5, 0) });
        mesh.AddUIVertexTriangleStream(quad);
        curve.ModifyMesh(mesh);
        List<UIVertex> verts = new List<UIVertex>();
        mesh.GetUIVertexStream(verts);
        // With strength 2 the curve leaves the left end at its y, lifts the midpoint from 0 to 1,
        // and leaves the (0,5) vertex at 5.
        Assert.Equal(0f, verts[0].position.y, 3);
        Assert.Equal(1f, verts[6].position.y, 3);
        Assert.Equal(5f, verts[4].position.y, 3);
    }

    [Fact]
    public void TheAnimatedPreloaderHoldsTimeUntilItsSceneIsLoaded()
    {
        Play.Start();
        Engine.RegisterScene("Menus", () => new GameObject("Loaded"));
        Engine.RegisterScene("Intro", () =>
        {
            GameObject go = new GameObject("Intro");
            go.AddComponent<Animator>();
            go.AddComponent<Preloader>().sceneToLoad = "Menus";
        });
        SceneManager.LoadScene("Intro", LoadSceneMode.Additive);
        Play.Wait(0.1f);
        // Load stops time until the target scene exists. Time returns to 1 once "Loaded" appears.
        Play.Find<Preloader>().SendMessage("Load");
        Assert.Equal(0f, Time.timeScale);
        Play.Wait(0.3f);
        Assert.NotNull(Play.Find<Transform>("Loaded"));
        Assert.Equal(1f, Time.timeScale);
        // Desrtoy unloads the Preloader scene, and PreloaderScript goes with it.
        Play.Find<Preloader>().Desrtoy();
        Play.Wait(0.1f);
        Assert.False(SceneManager.GetSceneByName("Preloader").isLoaded);
        Assert.Null(Play.Find<PreloaderScript>());
    }
}
