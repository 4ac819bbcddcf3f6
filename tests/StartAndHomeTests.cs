// The start, the home view and what it opens (quit prompt, settings, chapters, shop, the ads reward
// dialog) and the saved profile, each played from StartScene as a player would.
using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using ZendaRa;

/// <summary>
/// Plays the start and home screens from StartScene through the GameTest helpers, as a player
/// would. The tests click, press keys and wait by UI path, then check the shown text, the active
/// scene, GameData, CustomData and what Saved returns. Restart lets a test check what carries over
/// into a new run. Because the quit confirm ends the process, that test runs Example.dll as a child
/// process and scripts it through standard input.
/// </summary>
public class StartAndHomeTests : GameTest
{
    static int Clock()
    {
        // Turns the hourglass text into seconds: "09" and "55" give 9 × 60 + 55 = 595.
        return int.Parse(TextAt(Home + "Hourglass/Min")) * 60 + int.Parse(TextAt(Home + "Hourglass/Sec"));
    }

    [Fact]
    public void StartLoadsTablesThenTheButtonGoesHome()
    {
        // On a device whose locale writes decimals with a comma, the tables read the same.
        CultureInfo culture = CultureInfo.CurrentCulture;
        // de-DE writes 0,3 for 0.3. The tables load under it and must still read 0.3 and 0.8. The
        // culture is restored in finally so other tests keep their own.
        CultureInfo.CurrentCulture = new CultureInfo("de-DE");
        try
        {
            SceneManager.LoadScene("StartScene");
            Engine.RunFrame(Step);
        }
        finally
        {
            CultureInfo.CurrentCulture = culture;
        }
        Assert.Equal((0.3f, 0.8f), (GameData.Instance.attackDataDictionary["1001"].Cd, GameData.Instance.monsterDataDictionary["100"].AttackInitDelay));
        Assert.Equal("Tap to start", TextAt("StartSceneView/StartSceneView/Text"));
        Assert.Equal(1500, GameData.Instance.profileList[0].Gold);
        Assert.Equal(3, GameData.Instance.stageDataList.Count);
        // The click plays the click sound, and the switch to HomeScene finishes within the next
        // second.
        string printed = Printed(() => Click("StartSceneView/StartSceneView"));
        Assert.Contains("[audio] UI_Click", printed);
        Wait(1);
        Assert.Equal("HomeScene", SceneManager.GetActiveScene().name);
        Assert.True(Shown(Home + "GoldDisplay"));
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void HomeShowsGoldGiftCountdownAndQuitPrompt()
    {
        Assert.Contains("[audio] HomeSceneView", Printed(StartToHome));
        Assert.Equal("1500", TextAt(Home + "GoldDisplay/Text"));
        Assert.False(Shown(Home + "Hourglass"));
        // Claiming the gift plays a video and adds 1000 gold (1500 to 2500), written to the save
        // at once. A 600 s countdown then replaces the gift.
        Assert.Contains("[ads] reward video watched", Printed(() => Click(Home + "Gift")));
        Assert.Equal("2500", TextAt(Home + "GoldDisplay/Text"));
        Assert.Equal(2500, Saved().Gold);
        Assert.False(Shown(Home + "Gift"));
        int first = Clock();
        Assert.InRange(first, 599, 600);
        Wait(3);
        // After 3 s the clock reads 2 to 4 seconds less, which allows for frame timing.
        Assert.InRange(Clock(), first - 4, first - 2);

        // The quit prompt freezes time with timeScale 0; cancel sets it back to 1.
        Key(KeyCode.Escape);
        Assert.Equal("Quit the game?", TextAt("Canvas/QuitGameView/bg/Title"));
        Assert.Equal("Yes", TextAt("Canvas/QuitGameView/bg/confirm/Text"));
        Assert.Equal("No", TextAt("Canvas/QuitGameView/bg/cancel/Text"));
        Assert.Equal(0, Time.timeScale);
        Click("Canvas/QuitGameView/bg/cancel");
        Assert.False(Shown("Canvas/QuitGameView"));
        Assert.Equal(1, Time.timeScale);
        Assert.Empty(Engine.Errors);
    }

    /// <summary>The quit prompt's confirm kills the process, so it is played by the start program.</summary>
    [Fact]
    public void QuitConfirmEndsTheProgram()
    {
        // Uses the host running the tests when DOTNET_HOST_PATH is set, and dotnet from the path
        // otherwise. It also passes this test's save file.
        ProcessStartInfo start = new ProcessStartInfo(Environment.GetEnvironmentVariable("DOTNET_HOST_PATH") ?? "dotnet", new[] { Path.Combine(AppContext.BaseDirectory, "Example.dll"), "--save", Save })
        {
            RedirectStandardInput = true,
            RedirectStandardOutput = true,
        };
        using Process process = Process.Start(start);
        // Each line is one command. The final wait comes after confirm and is never reached if the
        // confirm ends the process.
        process.StandardInput.Write("click StartSceneView/StartSceneView\nwait 1\nkey Escape\nclick Canvas/QuitGameView/bg/confirm\nwait 1\n");
        process.StandardInput.Close();
        // Output is read to the end before waiting, so a full pipe cannot stall the child.
        string output = process.StandardOutput.ReadToEnd();
        Assert.True(process.WaitForExit(60000));
        Assert.Contains("> click Canvas/QuitGameView/bg/confirm", output);
        // Searching from the confirm echo, no wait echo follows, and the exit code is nonzero: the
        // process ended on confirm.
        Assert.DoesNotContain("> wait 1\n", output.Substring(output.IndexOf("bg/confirm")));
        Assert.NotEqual(0, process.ExitCode);
    }

    [Fact]
    public void SettingsSwitchesAreKeptAndLinksOpen()
    {
        const string Set = "Canvas/SettingView/bg1/bg2/";
        StartToHome();
        Click(Home + "Setting");
        // Both switches turn off and both AudioManager flags follow.
        Click(Set + "MusicOnOrOff");
        Click(Set + "SoundOnOrOff");
        Assert.True(Shown(Set + "MusicOnOrOff/Off") && Shown(Set + "SoundOnOrOff/Off"));
        Assert.False(AudioManager.Instance.MusicStatus || AudioManager.Instance.SoundStatus);
        // With sound off, none of these clicks prints an audio line.
        string links = Printed(() =>
        {
            Click(Set + "Share");
            Click(Set + "MyFavourite");
            Click(Set + "Message");
            Click(Set + "NoAds");
        });
        Assert.Contains("[url] https://play.google.com/store/apps/details?id=" + Application.identifier, links);
        Assert.Contains("[url] market://details?id=" + Application.identifier, links);
        Assert.Contains("[url] mailto:feedback@sidescroller.example", links);
        // The default store reports not paid, so NoAds stays enabled and ads stay on.
        Assert.Contains("[store] purchase noads: not paid", links);
        Assert.DoesNotContain("[audio]", links);
        Assert.True(Find(Set + "NoAds").GetComponent<Button>().interactable);
        Assert.False(PluginManager.Instance.AdsDisable);
        Click("Canvas/SettingView/bg1/Back");
        Assert.False(Shown("Canvas/SettingView"));
        Assert.Empty(Engine.Errors);

        // After a restart the home music stays silent and both switches still read Off, so they
        // were kept. Turning them back on restores both flags.
        Restart();
        Assert.DoesNotContain("[audio] HomeSceneView", Printed(StartToHome));
        Click(Home + "Setting");
        Assert.True(Shown(Set + "MusicOnOrOff/Off") && Shown(Set + "SoundOnOrOff/Off"));
        Click(Set + "MusicOnOrOff");
        Click(Set + "SoundOnOrOff");
        Assert.False(Shown(Set + "MusicOnOrOff/Off") || Shown(Set + "SoundOnOrOff/Off"));
        Assert.True(AudioManager.Instance.MusicStatus && AudioManager.Instance.SoundStatus);
        Assert.Empty(Engine.Errors);
    }
    [Fact]
    public void ChaptersShowBannersAndLoadTheFight()
    {
        const string View = "Canvas/ChapterView/";
        StartToHome();
        Click(Home + "ModeOne");
        Assert.Equal("Chapter1", TextAt(View + "Chapter1/Text"));
        Assert.Equal("Chapter2", TextAt(View + "Chapter2/Text"));
        Assert.Equal("chapter2", Find(View + "Chapter2/Confirm").GetComponent<Image>().sprite.name);
        Assert.False(Shown(View + "Chapter1/LockBanner") || Shown(View + "Chapter1/VedioBanner"));
        Assert.True(Shown(View + "Chapter2/LockBanner"));
        // Chapter 2 is locked: its lock banner covers the button, so the click lands on the
        // banner, and a second later the scene is still HomeScene.
        Assert.False(EventSystem.Click(Find(View + "Chapter2/Confirm"), out GameObject cover));
        Assert.Equal("LockBanner", cover.name);
        Wait(1);
        Assert.Equal("HomeScene", SceneManager.GetActiveScene().name);
        // Chapter 1 loads fight_1 and records scene id "100" in CustomData.
        Click(View + "Chapter1/Confirm");
        Wait(1);
        Assert.Equal("fight_1", SceneManager.GetActiveScene().name);
        Assert.Equal("100", CustomData.Instance.dataUnion.currEnterScene);
        Assert.True(Shown("Canvas/FightSceneView"));
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void ShopSellsBulletsAndStartsTheArena()
    {
        const string Shop = "Canvas/ShopView/";
        StartToHome();
        Click(Home + "ModeTwo");
        Assert.Equal("1500", TextAt(Shop + "Gold"));
        Assert.Equal("100", TextAt(Shop + "Buyer0/Value"));
        Assert.Equal("24", TextAt(Shop + "Buyer0/Count"));
        Assert.Equal("20", TextAt(Shop + "Buyer0/Current"));
        Assert.Equal("400", TextAt(Shop + "Buyer5/Value"));
        // Buying highlights the slot. Slot 0 adds 24 bullets (20 to 44) for 100 gold, and slot 5
        // adds 80 for 400, leaving 1500 − 500 = 1000.
        Click(Shop + "Buyer0/Confirm");
        Assert.True(Shown(Shop + "Buyer0/HighLight"));
        Click(Shop + "Buyer5/Confirm");
        Assert.Equal("44", TextAt(Shop + "Buyer0/Current"));
        Assert.Equal("80", TextAt(Shop + "Buyer5/Current"));
        Assert.Equal("1000", TextAt(Shop + "Gold"));
        // The spend reaches the save only when Start is clicked.
        Assert.Equal(1500, Saved().Gold);
        Click(Shop + "Start");
        Assert.Equal(1000, Saved().Gold);
        Wait(1);
        Assert.Equal("fight_arena", SceneManager.GetActiveScene().name);
        Assert.Equal("102", CustomData.Instance.dataUnion.currEnterScene);
        // Shop slots 0 to 5 land at bullet indexes 1 to 6, so index 0 is skipped.
        Assert.Equal(new[] { 44, 0, 0, 0, 0, 80 }, CustomData.Instance.dataUnion.bulletInfo.currentBulletNums.Skip(1).Take(6));
        Assert.Empty(Engine.Errors);
    }

    /// <summary>Nothing in the game opens the ads reward dialog: its context is pushed as a button would.</summary>
    [Fact]
    public void AdsRewardDialogConfirmAndCancel()
    {
        StartToHome();
        // The context is pushed directly and one frame runs, so the view exists before the click.
        ContextManager.Instance.Push(new AdsRewardViewContext());
        Engine.RunFrame(Step);
        Assert.Contains("[ads] reward video watched", Printed(() => Click("Canvas/AdsRewardView/bg/Button_confirm")));
        // Confirm writes the current time under stampKey (within a second), counts one ad view and
        // brings up the home countdown.
        Assert.InRange(TimeManager.Instance.TimeStamp - PlayerPrefs.GetInt("stampKey"), 0, 1);
        Assert.Equal(1, Saved().AdsCount);
        Assert.False(Shown("Canvas/AdsRewardView"));
        Assert.True(Shown(Home + "Hourglass"));
        ContextManager.Instance.Push(new AdsRewardViewContext());
        Engine.RunFrame(Step);
        // Cancel closes the dialog without counting an ad and leaves the home context on top.
        Click("Canvas/AdsRewardView/bg/Button_cancel");
        Assert.False(Shown("Canvas/AdsRewardView"));
        Assert.Equal(1, GameData.Instance.profileList[0].AdsCount);
        Assert.IsType<HomeSceneMainViewContext>(ContextManager.Instance.PeekOrNull());
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void ProfileSurvivesARestart()
    {
        StartToHome();
        Click(Home + "Gift");
        // These fields are set in memory only. After the restart the test expects them, along with
        // the gift's gold, and progress "101" removes chapter 2's lock.
        GameData.Instance.profileList[0].MainMissionProgress = "101";
        GameData.Instance.profileList[0].EndlessMaxKillNum = 7;
        Restart();
        StartToHome();
        Assert.Equal("2500", TextAt(Home + "GoldDisplay/Text"));
        Assert.Equal(7, GameData.Instance.profileList[0].EndlessMaxKillNum);
        Click(Home + "ModeOne");
        Assert.False(Shown("Canvas/ChapterView/Chapter2/LockBanner"));
        Assert.Empty(Engine.Errors);
    }
}
