/*
 * Tests, each run on a fresh world set up by World, check several behaviours. The menu scene
 * creates its shared objects once and counts sessions in PlayerPrefs, and the game counters track
 * balance and streaks. Pausing schedules reminders and resuming clears them. App state messages
 * reach dispatcher events, sounds scale with the options volume, and vertical swipes set the brake
 * and nitro flags. Input goes through Engine.SendToAll or through Do, which splits a command on
 * spaces for Program.Execute.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class StorageTests : World
{
    /// <summary>
    /// Loads the menu and advances one 0.02 second frame so its objects run before anything is
    /// checked.
    /// </summary>
    static void StartMenu()
    {
        Application.LoadLevel("Menu");
        Engine.Frame(0.02f);
    }

    [Fact]
    public void GlobalInitsOnceAndCountsSessionsGamesAndStreaks()
    {
        StartMenu();
        // A second menu load must not duplicate these objects, and the stored session count must
        // stay at 1.
        StartMenu();
        Assert.Single(Engine.Components<EscapeButtonHandler>());
        Assert.Single(Engine.Components<SFXManager>());
        Assert.Equal(1, PlayerPrefs.GetInt("GameSession"));
        Assert.Equal(2, Global.AddSession(true));

        // Reset leaves PlayerPrefs alone, so the stored count of 2 becomes 3 once the menu starts
        // again.
        Engine.Reset();
        Scenes.Register();
        StartMenu();
        Assert.Equal(3, Global.Session);

        Global.AddGameCount();
        Global.AddGameBalance();
        Global.AddGameBalance();
        Assert.Equal(2, Global.WonInARow);
        // Balance 2 minus three removals ends at 0, not -1, and the streak drops to 0 as well.
        Global.RemoveGameBalance();
        Global.RemoveGameBalance();
        Global.RemoveGameBalance();
        Assert.Equal(0, Global.WonInARow);
        Assert.Equal(0, Global.GameBalance);
        Assert.Equal(1, Global.GameCounter);
    }

    [Fact]
    public void PauseSchedulesTwoRemindersOnceAndResumeClearsThem()
    {
        StartMenu();
        // Pausing twice still leaves two reminders, at 17:00 seven and fourteen days from today.
        Do("pause");
        Do("pause");
        List<DateTime> dates = NotificationsAndroid.scheduled.Values.Select(n => n.date).OrderBy(d => d).ToList();
        Assert.Equal(new[] { DateTime.Today.AddDays(7).AddHours(17), DateTime.Today.AddDays(14).AddHours(17) }, dates);

        Do("resume");
        Assert.Empty(NotificationsAndroid.scheduled);

        Notifications.AskForNotifs();
        Assert.Equal(2, NotificationsAndroid.scheduled.Count);
        // After ClearAll, asking again schedules nothing, though the asked flag stays set.
        Notifications.ClearAll();
        Notifications.AskForNotifs();
        Assert.Empty(NotificationsAndroid.scheduled);
        Assert.True(Notifications.AskedForNotifs);
    }

    [Fact]
    public void AppStateEventsReachSubscribers()
    {
        List<string> seen = new List<string>();
        AppStateEventDispatcher.Create();
        AppStateEventDispatcher.WillPause += () => seen.Add("pause");
        AppStateEventDispatcher.WillResume += () => seen.Add("resume");
        AppStateEventDispatcher.WillLoseFocus += () => seen.Add("lose");
        AppStateEventDispatcher.WillRegainFocus += () => seen.Add("regain");
        AppStateEventDispatcher.WillQuit += () => seen.Add("quit");
        // Pause true and false map to pause and resume, and focus false and true map to lose and
        // regain.
        Engine.SendToAll("OnApplicationPause", true);
        Engine.SendToAll("OnApplicationPause", false);
        Engine.SendToAll("OnApplicationFocus", false);
        Engine.SendToAll("OnApplicationFocus", true);
        Engine.SendToAll("OnApplicationQuit");
        Assert.Equal(new[] { "pause", "resume", "lose", "regain", "quit" }, seen);
    }

    [Fact]
    public void SoundsPlayAtTheirVolumeTimesTheOptionsVolume()
    {
        StartMenu();
        SFXManager sfx = SFXManager.Instance;
        // The same instance must survive the reload, parented under the persistent anchor.
        StartMenu();
        Assert.True(sfx);
        Assert.Equal(PersistentAnchor.Get(), sfx.transform.parent);

        Options.SoundVolume = 0.5f;
        sfx.PlayButtonSound();
        sfx.PlayBonusSound();
        Assert.True(sfx.buttonSound.isPlaying && sfx.bonusSound.isPlaying);
        // At options volume 0.5, the results imply base volumes of 0.8 and 0.5.
        Assert.Equal(0.4f, sfx.buttonSound.volume, 3);
        Assert.Equal(0.25f, sfx.bonusSound.volume, 3);
    }

    [Fact]
    public void SwipeUpBrakesSwipeDownNitroLiftClears()
    {
        SwipeControl swipe = new GameObject("Swipe").AddComponent<SwipeControl>();
        // Going from y 100 to y 250 is an upward swipe of 150 pixels.
        Do("touch began 100 100");
        Do("touch moved 100 250");
        Assert.True(swipe.brake);
        Assert.False(swipe.nitro);
        Do("touch ended 100 250");
        Assert.False(swipe.brake);

        Do("touch began 100 300");
        Do("touch moved 100 100");
        Assert.True(swipe.nitro);
        Do("touch ended 100 100");
        Assert.False(swipe.nitro);

        Do("touch began 100 300");
        // Moves of 10 and 20 pixels are too small to set either flag.
        Do("touch moved 100 290");
        Do("touch moved 100 310");
        Assert.False(swipe.brake || swipe.nitro);
    }
}
