// Tests of the game's rules: gift cooldown, shop limits, chapter banners, the view stack,
// pools, the profile file, TimerManager, CustomFunc.Sort, the store and the framework's load report.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using ZendaRa;
using ZendaRa.StrategyGameKit;

/// <summary>
/// Plays the game's rules through the shared GameTest helpers. Each test drives the UI by path with
/// Click, Key and Wait, or calls a manager directly. It then checks what is shown, the singletons'
/// state, and that Engine.Errors stayed empty. The gift and shop tests trace numbers through the
/// home and shop views, and the view-stack tests watch the top context of ContextManager as prompts
/// open and close. The pool, TimerManager and CustomFunc tests call those classes with no UI. Tests
/// that swap PluginManager.Instance or add an event listener undo it in finally, so later tests see
/// the usual store and listeners.
/// </summary>
public class RuleTests : GameTest
{

    /// <summary>A store that answers paid: test code only, to reach the no-ads success path.</summary>
    class PaidStore : PluginManager
    {
        public override void Purchase(string productKey, Action<bool> onResult)
        {
            // Answers at once, inside the call, so the click's outcome can be checked on the very
            // next line.
            onResult(true);
        }
    }

    /// <summary>
    /// Backdates the gift: stores the current TimeManager stamp minus secondsAgo under stampKey, so
    /// the home view reads the last claim as that many seconds old.
    /// </summary>
    static void Stamp(int secondsAgo)
    {
        PlayerPrefs.SetInt("stampKey", TimeManager.Instance.TimeStamp - secondsAgo);
    }

    [Fact]
    public void GiftCooldownShowsGiftOrCountdownRechecksOnResumeAndAtZero()
    {
        SceneManager.LoadScene("StartScene");
        // One frame lets the start scene finish loading before the stamp is written.
        Engine.RunFrame(Step);
        // 600 seconds is the full cooldown (a fresh claim shows 599 to 600 on the clock), so the
        // gift shows and the hourglass is hidden.
        Stamp(600);
        Click("StartSceneView/StartSceneView");
        Wait(1);
        Assert.True(Shown(Home + "Gift"));
        Assert.False(Shown(Home + "Hourglass"));

        // 595 seconds leaves 5 to run. The trip through settings makes the home view resume and
        // reread the stamp; the clock may already read 4 after the frames this takes.
        Stamp(595);
        Click(Home + "Setting");
        Click("Canvas/SettingView/bg1/Back");
        Assert.False(Shown(Home + "Gift"));
        Assert.Equal("00", TextAt(Home + "Hourglass/Min"));
        Assert.InRange(int.Parse(TextAt(Home + "Hourglass/Sec")), 4, 5);
        // The countdown runs out while the home view stays open: the gift is back.
        Wait(6);
        Assert.True(Shown(Home + "Gift"));
        Assert.False(Shown(Home + "Hourglass"));
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void ShopRefusesPastMaxBulletsOrGold()
    {
        const string Shop = "Canvas/ShopView/";
        StartToHome();
        Click(Home + "ModeTwo");
        // Each buy of slot 0 adds 24 bullets for 100 gold: 20 + 4 × 24 = 116, where the slot is
        // full, so its button greys out and its banner shows.
        for (int i = 0; i < 4; i++)
        {
            Click(Shop + "Buyer0/Confirm");
        }
        Assert.Equal("116", TextAt(Shop + "Buyer0/Current"));
        Assert.False(Find(Shop + "Buyer0/Confirm").GetComponent<Button>().interactable);
        Assert.True(Shown(Shop + "Buyer0/Banner"));
        // The buy handler refuses by itself too, whatever the button state.
        Find(Shop + "Buyer0/Confirm").GetComponent<Button>().onClick.Invoke();
        Assert.Equal(116, ShopView.Instance.currentBuyBullet[0]);
        Assert.False(Shown(Shop + "Buyer0/HighLight"));

        // Gold is now 1500 − 4 × 100 = 1100. Two buys of slot 5 at 400 leave 300, too little for a
        // third, so slot 5's banner shows while slot 3 stays buyable.
        Click(Shop + "Buyer5/Confirm");
        Click(Shop + "Buyer5/Confirm");
        Assert.Equal("300", TextAt(Shop + "Gold"));
        Assert.True(Shown(Shop + "Buyer5/Banner"));
        Assert.False(Shown(Shop + "Buyer3/Banner"));
        // A forced click leaves slot 5 at 160 bullets (80 per buy) and the gold at 300.
        Find(Shop + "Buyer5/Confirm").GetComponent<Button>().onClick.Invoke();
        Assert.Equal(160, ShopView.Instance.currentBuyBullet[5]);
        Assert.Equal("300", TextAt(Shop + "Gold"));
        // After slot 3 is bought, the test expects banners on both slot 3 and slot 4.
        Click(Shop + "Buyer3/Confirm");
        Assert.True(Shown(Shop + "Buyer3/Banner") && Shown(Shop + "Buyer4/Banner"));

        Click(Shop + "Quit");
        Assert.False(Shown("Canvas/ShopView"));
        // The profile's gold is still 1500 after quitting: the shop's spending is not written back
        // on Quit.
        Assert.Equal(1500, GameData.Instance.profileList[0].Gold);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void ChapterBannersFollowProgressAndIsAds()
    {
        const string View = "Canvas/ChapterView/";
        StartToHome();
        // Progress "101" unlocks chapter 2, which then shows a video banner instead of a lock;
        // chapter 1 shows neither.
        GameData.Instance.profileList[0].MainMissionProgress = "101";
        Click(Home + "ModeOne");
        Assert.False(Shown(View + "Chapter1/VedioBanner"));
        Assert.Contains("[ads] reward video watched", Printed(() => Click(View + "Chapter2/VedioBanner")));
        Assert.False(Shown(View + "Chapter2/VedioBanner"));
        Click(View + "Quit");
        Assert.False(Shown("Canvas/ChapterView"));
        // Quitting the chapter view pops back to the home context.
        Assert.IsType<HomeSceneMainViewContext>(ContextManager.Instance.PeekOrNull());
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void ViewStackInitsOncePausesResumesAndRemakesDestroyedViews()
    {
        StartToHome();
        // Escape at home opens the quit prompt; cancel closes it before settings is opened.
        Key(KeyCode.Escape);
        Click("Canvas/QuitGameView/bg/cancel");
        Click(Home + "Setting");
        // Escape over settings pushes the quit prompt on top, and cancel pops only that prompt,
        // leaving settings on top.
        Key(KeyCode.Escape);
        Assert.IsType<QuitGameContext>(ContextManager.Instance.PeekOrNull());
        Click("Canvas/QuitGameView/bg/cancel");
        Assert.IsType<SettingViewContext>(ContextManager.Instance.PeekOrNull());
        // The second prompt reuses its view: InitOnce ran once, so cancel pops once.
        Key(KeyCode.Escape);
        Click("Canvas/QuitGameView/bg/cancel");
        Assert.IsType<SettingViewContext>(ContextManager.Instance.PeekOrNull());
        // Back closes settings. Opening it again must give a working view, as its music switch
        // still toggles to Off.
        Click("Canvas/SettingView/bg1/Back");
        Assert.False(Shown("Canvas/SettingView"));
        Click(Home + "Setting");
        Click("Canvas/SettingView/bg1/bg2/MusicOnOrOff");
        Assert.True(Shown("Canvas/SettingView/bg1/bg2/MusicOnOrOff/Off"));
        Click("Canvas/SettingView/bg1/Back");
        Assert.IsType<HomeSceneMainViewContext>(ContextManager.Instance.PeekOrNull());
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void PoolReusesReturnedObjectsAndShellCasesReturnThemselves()
    {
        const string Path = "Prefab/ShellCase/ShellCasePistol";
        ZendaRaFramework.Create("Prefab/Framework");
        ResourceManager pool = ResourceManager.Instance;
        // Two gets with no return in between give two distinct, active objects, each carrying
        // ShellCase.
        GameObject a = pool.GetObjectFromPool(Path, true, 2, typeof(ShellCase));
        GameObject b = pool.GetObjectFromPool(Path, true, 2, typeof(ShellCase));
        Assert.NotSame(a, b);
        Assert.True(a.activeSelf && b.GetComponent<ShellCase>() != null);
        // A returned object is handed out again before a new one is made, and it comes back
        // inactive as requested.
        pool.ReturnObjectToPool(b, false);
        Assert.Same(b, pool.GetObjectFromPool(Path, false, 2, typeof(ShellCase)));
        Assert.False(b.activeSelf);
        // a has been active since the start, and b turns active at 0.5 s. a is off by 1.1 s, while
        // b is still on 0.6 s after activation and off 1.1 s after it. So a shell case puts itself
        // away between 0.6 and 1.1 s after becoming active.
        Wait(0.5f);
        b.SetActive(true);
        Wait(0.6f);
        Assert.False(a.activeSelf);
        Assert.True(b.activeSelf);
        Wait(0.5f);
        Assert.False(b.activeSelf);

        // With the last argument true, the object keeps the exact name given. The next get returns
        // the same box even though it was never returned.
        GameObject box = pool.GetObjectFromPool("damage_box", false, 1, typeof(DamageBox), true);
        Assert.Equal("damage_box", box.name);
        Assert.NotNull(box.GetComponent<DamageBox>());
        Assert.Same(box, pool.GetObjectFromPool("damage_box", false, 1, typeof(DamageBox), true));
        // Unity destroys objects at the end of the frame, so one frame runs before a and box
        // compare equal to null through Unity's overloaded ==. The next get then has to build a
        // new box.
        pool.ClearPool();
        Engine.RunFrame(Step);
        Assert.True(a == null && box == null);
        Assert.NotSame(box, pool.GetObjectFromPool("damage_box", false, 1, typeof(DamageBox), true));
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void TimerManagerCountsLoopsPausesAndDropsOvershoot()
    {
        TimerManager once = new TimerManager();
        // Non-looping: three 0.4 steps reach 1.2 ≥ 1, so the third call returns true. A later 5 s
        // step returns false because the timer is done.
        once.StartCountTime(1);
        Assert.Equal(new[] { false, false, true, false }, new[] { 0.4f, 0.4f, 0.4f, 5f }.Select(once.CountTime));

        TimerManager looping = new TimerManager();
        // Looping twice: steps of 0.9 and then 1.8 fire. The extra 0.8 is dropped, so the next
        // fire again needs two 0.9 steps, and after two fires the timer stops.
        looping.StartCountTime(1, true, 2);
        Assert.Equal(new[] { false, true, false, true, false, false }, new[] { 0.9f, 0.9f, 0.9f, 0.9f, 0.9f, 0.9f }.Select(looping.CountTime));
        // Restarting resets the loop count; a step of exactly 1 fires on each call until both
        // loops are used.
        looping.StartCountTime(1, true, 2);
        Assert.Equal(new[] { true, true, false }, new[] { 1f, 1f, 1f }.Select(looping.CountTime));

        TimerManager paused = new TimerManager();
        paused.StartCountTime(1);
        // While paused, a 5 s step neither fires nor accumulates, so after unpausing two 0.5 steps
        // are still needed.
        paused.IsPause = true;
        Assert.False(paused.CountTime(5));
        paused.IsPause = false;
        Assert.False(paused.CountTime(0.5f));
        Assert.True(paused.CountTime(0.5f));

        TimerManager never = new TimerManager();
        // A loop count of 0 never fires, even with a step well past the duration.
        never.StartCountTime(1, false, 0);
        Assert.False(never.CountTime(5));
    }

    [Fact]
    public void CustomFuncSortsNumbersDescending()
    {
        List<string> list = new List<string> { "3", "10", "-1", "2", "10", "100" };
        // The strings compare as numbers, not as text: "100" precedes "10", duplicates stay, and
        // "-1" sorts last.
        CustomFunc.Sort(list);
        Assert.Equal(new[] { "100", "10", "10", "3", "2", "-1" }, list);
    }

    [Fact]
    public void PaidNoAdsDisablesTheButton()
    {
        const string NoAds = "Canvas/SettingView/bg1/bg2/NoAds";
        // Keeps the real store so finally can put it back for the other tests.
        PluginManager unpaid = PluginManager.Instance;
        try
        {
            PluginManager.Instance = new PaidStore();
            StartToHome();
            Click(Home + "Setting");
            // A successful iap_event posted on its own leaves the button enabled; only the
            // purchase result from the click disables it.
            XJEventManager.Instance.PostNotification("iap_event", null, new IapEventArgs { Success = true, iapProductId = "1" });
            Assert.True(Find(NoAds).GetComponent<Button>().interactable);
            Click(NoAds);
            Assert.False(Find(NoAds).GetComponent<Button>().interactable);
            Assert.True(PluginManager.Instance.AdsDisable);
            Click("Canvas/SettingView/bg1/Back");
            // Reopening settings still shows the button disabled.
            Click(Home + "Setting");
            Assert.False(Find(NoAds).GetComponent<Button>().interactable);
            Assert.Empty(Engine.Errors);
        }
        finally
        {
            PluginManager.Instance = unpaid;
        }
    }

    [Fact]
    public void FrameworkReportsLoadOnceAndHomeInitsOnce()
    {
        int reports = 0, inits = 0;
        EventHandler init = (sender, args) => inits++;
        ZendaRaFramework framework = ZendaRaFramework.Create("Prefab/Framework");
        // A success adds 1 and any other result adds 100, so a total of 1 means exactly one
        // success and no failure report.
        framework.loadEvent += result => reports += result == LoadEvenetType.SUCCESS ? 1 : 100;
        // A second Create returns the existing framework instead of making another.
        Assert.Same(framework, ZendaRaFramework.Create("Prefab/Framework"));
        Wait(0.1f);
        Assert.Equal(1, reports);
        XJEventManager.Instance.AddListener("RESOURCES_LOAD_OVER", init);
        try
        {
            // Loading HomeScene with the framework already up raises RESOURCES_LOAD_OVER once and
            // no new load report, and the home view is still built.
            SceneManager.LoadScene("HomeScene");
            Wait(0.1f);
            Assert.Equal(1, inits);
            Assert.Equal(1, reports);
            Assert.True(Shown(Home + "Gift"));
        }
        finally
        {
            // Removed in finally so the counter cannot outlive this test.
            XJEventManager.Instance.RemoveListener("RESOURCES_LOAD_OVER", init);
        }
        Assert.Empty(Engine.Errors);
    }
}
