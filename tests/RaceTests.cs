/*
 * Runs races in the Race scene and checks driving, the HUD, damage, sounds, pausing, finishing and
 * debug tools. Each test loads the menu for one frame so game data is set up, then loads the race.
 * Go lets 3.1 seconds pass, just past the countdown. Input, collisions, triggers and GUI clicks go
 * through Do commands; cars[0] is the player and the rest are AI. DoTheLaps teleports the player
 * round the track point by point.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class RaceTests : World
{
    static Car[] cars { get { return GameController.instance.cars; } }
    static Car player { get { return cars[0]; } }

    // The menu starts the game (Global.Init), then the race level is loaded as CarPicked does.
    public RaceTests()
    {
        Application.LoadLevel("Menu");
        Engine.Frame(0.02f);
        Application.LoadLevel("Race");
    }

    static void Go()
    {
        Engine.Run(3.1f);
    }

    static void Hit(Car car, float speed, Car other = null)
    {
        // Without another car, the hit comes from a wall.
        Do("hit " + speed + " " + car.name + " with " + (other ? other.name : "Wall"));
    }

    static void DoTheLaps()
    {
        Transform[] points = TrackController.instance.points;
        // i % 4 over 1..8 visits points 1, 2, 3, 0 twice, one frame each. That makes two full laps
        // of the four-point track, matching LAP 1/2.
        for (int i = 1; i <= 8; i++)
        {
            player.transform.position = points[i % 4].position;
            Engine.Frame(0.02f);
        }
    }

    [Fact]
    public void RaceStartsAfterTheCountdownAndCarsDrive()
    {
        // Throttle held before the start does not move the car: at 2.5 seconds it is still at its
        // start, z = -8.
        Do("axis Vertical 1");
        Assert.Contains("countdown/display: 3", Program.Show());
        Engine.Run(2.5f);
        Assert.Equal(-8, player.transform.position.z);
        Engine.Run(0.6f);
        Assert.Contains("countdown/display: GO!", Program.Show());
        // After GO, throttle plus steering right moves the car forward and turns it to a positive
        // yaw.
        Do("axis Horizontal 1");
        Engine.Run(2);
        Assert.True(player.transform.position.z > -8 && player.transform.eulerAngles.y > 0);
        Engine.Run(8);
        // Eight more seconds take every AI car to at least path point 1.
        Assert.True(cars.Skip(1).All(ai => ai.racer.point >= 1));
    }

    [Fact]
    public void HudShowsTimeSpeedNitroHitpointsPositionLapsWrongWayGoldAndReset()
    {
        // Units are set before the race so the HUD reads MPH.
        Options.SpeedUnits = SpeedDisplayUnits.MPH;
        Go();
        Do("axis Vertical 1");
        Engine.Run(2);
        string hud = Program.Show();
        // Two seconds in, the HUD shows 100/100, third of three cars and lap 1 of 2.
        foreach (string s in new[] { "timeDisplay: 0:02.", "unitsDisplay: MPH", "hitpointDisplay/display: 100/100", "positionDisplay/display: 3rd", "lapDisplay/display: LAP 1/2" })
            Assert.Contains(s, hud);
        Assert.Matches("speedDisplay/display: [1-9]", hud);
        Assert.DoesNotContain("WRONG WAY", hud);
        Material bar = PlayerHUD.instance.nitroDisplay.barMats[0];
        float full = bar.GetFloat("_Progress");
        // Holding nitro lowers the bar's _Progress value.
        Do("key LeftShift down");
        Engine.Run(1);
        Assert.True(bar.GetFloat("_Progress") < full);
        // Facing backwards shows WRONG WAY and the RESET button.
        player.transform.eulerAngles = new Vector3(0, 180, 0);
        Engine.Run(0.5f);
        Assert.Contains("wrongWayDisplay/display: WRONG WAY", Program.Show());
        Assert.Contains("resetButton: RESET", Program.Show());
        // Collected gold adds up: 5 + 7 = 12.
        PlayerHUD.instance.CollectedGold(5);
        PlayerHUD.instance.CollectedGold(7);
        Assert.Contains("collectedGoldDisplay/display: 12", Program.Show());
    }

    [Fact]
    public void CheckpointTrackShowsCheckpointsInsteadOfPosition()
    {
        // After a frame, a checkpoint race replaces the position readout with a count of 8
        // checkpoints.
        TrackController.instance.checkpointRace = true;
        Engine.Frame(0.02f);
        Assert.Contains("checkpointDisplay/display: 8 CHECKPOINTS", Program.Show());
        Assert.DoesNotContain("positionDisplay", Program.Show());
    }

    [Fact]
    public void DamageByHitsUntilTheCarExplodesAndIsEliminated()
    {
        Go();
        // A speed-10 wall hit costs the player 6 hitpoints.
        Hit(player, 10);
        Assert.Equal(94, player.hitPoints);
        Car ai = cars[1];
        // A wall hit alone leaves an AI car undamaged. After the player hits it, that hit and the
        // next wall hit together cost 12. 2.1 seconds later, wall hits are ignored again.
        Hit(ai, 10);
        Assert.Equal(ai.maxHitPoints, ai.hitPoints);
        Hit(ai, 10, player);
        Hit(ai, 10);
        Assert.Equal(ai.maxHitPoints - 12, ai.hitPoints);
        Engine.Run(2.1f);
        Hit(ai, 10);
        Assert.Equal(ai.maxHitPoints - 12, ai.hitPoints);
        // Healing half of max from 94 stops at 100.
        player.HealPerc(0.5f);
        Assert.Equal(100, player.hitPoints);
        // A speed-500 hit wrecks the AI: hitpoints 0, drivetrain off, gravity on. The progress bar
        // still has an entry for each of the 3 cars.
        Hit(ai, 500, player);
        Assert.True(ai.hitPoints == 0 && !ai.GetComponent<Drivetrain>().enabled && ai.rigidbody.useGravity);
        Assert.Equal(3, PlayerHUD.instance.raceProgressBar.transform.childCount);
    }

    [Fact]
    public void ImpactsShakeTheHitCarsCameraAndPlayCrashSoundsByStrength()
    {
        Go();
        Hit(cars[1], 10, player);
        // Only hits on the player shake the follow camera.
        Assert.Equal(0, FollowCamera.instance.shake);
        Hit(player, 10, cars[1]);
        Assert.True(FollowCamera.instance.shake > 9.9f);
        CarSounds sounds = player.GetComponentInChildren<CarSounds>();
        // A speed-10 impact plays the high crash sound and a speed-3 impact the low one. The high
        // sound stops within a second and plays again on the next strong hit.
        Assert.True(sounds.crashHighSource.IsPlaying && !sounds.crashLowSource.IsPlaying);
        Hit(player, 3);
        Assert.True(sounds.crashLowSource.IsPlaying);
        Engine.Run(1);
        Assert.False(sounds.crashHighSource.IsPlaying);
        Hit(player, 10, cars[1]);
        Assert.True(sounds.crashHighSource.IsPlaying);
    }

    [Fact]
    public void ResetPutsTheCarOnThePathBlinkingAndOutOfTheCarLayerWhileOverlapping()
    {
        Go();
        // Moved off the path, the player is offered RESET.
        player.transform.position = new Vector3(50, 0, 100);
        Engine.Frame(0.02f);
        Assert.Contains("resetButton: RESET", Program.Show());
        PlayerHUD.instance.SendMessage("ResetAction");
        GameObject collider = player.GetComponentInChildren<MeshCollider>().gameObject;
        // Reset puts the car at the path's start and hides its mesh so it blinks.
        Assert.Equal(Vector3.zero, player.transform.position);
        Assert.False(player.GetComponentInChildren<MeshRenderer>().enabled);
        Do("trigger enter " + player.name + " with " + cars[1].name);
        Engine.Run(4.5f);
        // While overlapping another car, the collider stays out of the Car layer (30) even after
        // 4.5 seconds. A second after the overlap ends, it returns to layer 30 and
        // AfterRestartCheck is removed.
        Assert.NotEqual(30, collider.layer);
        Do("trigger exit " + player.name + " with " + cars[1].name);
        Engine.Run(1);
        Assert.Equal(30, collider.layer);
        Assert.Null(player.GetComponent<AfterRestartCheck>());
    }

    [Fact]
    public void EscapePausesAndResumesAndMenuGoesBack()
    {
        Go();
        Do("axis Vertical 1");
        Engine.Run(1);
        CarSounds sounds = player.GetComponentInChildren<CarSounds>();
        // Escape pauses the race: physics freezes, the engine sound stops, the pause window shows,
        // and the car does not move for a second.
        Do("key Escape down");
        Vector3 at = player.transform.position;
        Assert.True(GameController.instance.isPaused && player.rigidbody.isKinematic && !sounds.engineSource.IsPlaying);
        Assert.True(Object.FindObjectOfType<UIControl>().pauseWindow.activeSelf);
        Engine.Run(1);
        Assert.Equal(at, player.transform.position);
        // The key must be released and pressed again to resume.
        Do("key Escape up");
        Do("key Escape down");
        Assert.True(!GameController.instance.isPaused && sounds.engineSource.IsPlaying);
        Engine.Frame(0.02f);
        Assert.NotEqual(at, player.transform.position);
        // MenuAction leaves the race for the Menu scene.
        Object.FindObjectOfType<UIControl>().SendMessage("MenuAction");
        Assert.Equal("Menu", Application.loadedLevelName);
    }

    [Fact]
    public void FinishAfterTheLapsPaysTheRewardAndKeepsTheDamage()
    {
        Go();
        // The player takes 30 track damage before finishing.
        player.HitReceived(30, Car.DamageSource.Track);
        DoTheLaps();
        string screen = Program.Show();
        // First place pays 300, taking gold from 1000 to 1300, and the 70 remaining hitpoints are
        // written back to the chosen car.
        Assert.Contains("raceFinishedOverlay/display: 1st PLACE +300 GOLD", screen);
        Assert.DoesNotContain("gameStatus", screen);
        Assert.False(Object.FindObjectOfType<UIControl>().controlButtons.gameObject.activeSelf);
        Assert.Equal(1300, PlayerData.Gold);
        Assert.Equal(70, DataManager.Instance.carDataManager.LastChosen.RemainingPlayerHitpoints);
        // Both game counters count the win.
        Assert.True(Global.GameCounter == 1 && Global.GameBalance == 1);
    }

    [Fact]
    public void ThePlayersWreckEndsTheRaceWithoutReward()
    {
        Go();
        // A speed-500 hit wrecks the player. Finishing the laps then shows WRECKED and pays
        // nothing; the game is counted, but the balance and win streak stay at 0.
        Hit(player, 500);
        DoTheLaps();
        Assert.Contains("raceFinishedOverlay/display: WRECKED +0 GOLD", Program.Show());
        Assert.True(PlayerData.Gold == 1000 && Global.GameCounter == 1 && Global.GameBalance == 0 && Global.WonInARow == 0);
        // The chosen car's saved hitpoints are 0.
        Assert.Equal(0, DataManager.Instance.carDataManager.LastChosen.RemainingPlayerHitpoints);
    }

    [Fact]
    public void CarEffectsColorLightsShadowSoundsAndCulling()
    {
        Go();
        // The car's body takes the colour chosen in the menu.
        Assert.Equal(DataManager.Instance.carDataManager.LastChosen.CurrentPlayerMenuColor, player.GetComponentInChildren<MeshRenderer>().material.color);
        Material lights = player.GetComponent<CarMaterials>().lightsRenderer.material;
        // Space is the brake: held, the lights' tint alpha is 1; released, it is 0.
        Do("key Space down");
        Engine.Frame(0.02f);
        Assert.Equal(1, lights.GetColor("_TintColor").a);
        Do("key Space up");
        Engine.Frame(0.02f);
        Assert.Equal(0, lights.GetColor("_TintColor").a);
        CarSounds sounds = player.GetComponentInChildren<CarSounds>();
        float idle = sounds.engineSource.Volume;
        Do("axis Vertical 1");
        Engine.Run(1);
        // Throttle raises the engine volume, and the shadow sits 0.03 above the car.
        Assert.True(sounds.engineSource.Volume > idle);
        Assert.Equal(player.transform.position + new Vector3(0, 0.03f, 0), player.GetComponentInChildren<CarShadow>().transform.position);
        Do("key LeftShift down");
        Engine.Frame(0.02f);
        // Nitro plays its start sound at once, a looping idle after a second, and its end sound
        // once it runs out within another 2.5 seconds.
        Assert.True(sounds.nitroSource.start.IsPlaying);
        Engine.Run(1);
        Assert.True(sounds.nitroSource.idle.IsPlaying && sounds.nitroSource.idle.Looping);
        Engine.Run(2.5f);
        Assert.True(sounds.nitroSource.end.IsPlaying);
        // The camera culls layer 0 at 1000 and the Car layer (30) at 150.
        Assert.Equal(new[] { 1000f, 150f }, new[] { 0, 30 }.Select(i => Object.FindObjectOfType<Camera>().layerCullDistances[i]));
    }

    [Fact]
    public void DebugOverlayRepairsRefillsTogglesAndCyclesCars()
    {
        Go();
        player.HitReceived(10, Car.DamageSource.Track);
        Do("key LeftShift down");
        Engine.Run(1);
        Nitro nitro = player.GetComponent<Nitro>();
        Drivetrain dt = player.GetComponent<Drivetrain>();
        // Each label is a debug overlay button: repair, refill nitro, drift on, avoid walls off,
        // and > for the next car.
        foreach (string button in new[] { "Repair", "Refill Nitro", "DRIFT: NO", "AVOID WALLS: YES", ">" })
            Do("click " + button);
        Assert.True(player.hitPoints == 100 && nitro.FillPercent > 0.9f && dt.isDrifting && !dt.avoidWalls);
        Engine.Frame(0.02f);
        // After a frame, the overlay and HUD follow the next car, cars[1], and show its full
        // hitpoints.
        Assert.Contains(cars[1].name, GUI.drawn);
        Assert.Contains("hitpointDisplay/display: " + cars[1].maxHitPoints, Program.Show());
    }

    [Fact]
    public void ControllersDriveInputsAndRemovingTheAIRemovesItsParts()
    {
        Go();
        // AI cars have nitro enabled.
        Assert.True(cars[1].GetComponent<AICarController>().nitro);
        EditorCarController keys = player.GetComponent<EditorCarController>();
        Do("key Space down");
        Do("key LeftShift down");
        // Space and LeftShift set brake to 1 and turn nitro on; turning input off clears both.
        Assert.True(keys.brake == 1 && keys.nitro);
        player.ToggleInput(false);
        Assert.True(keys.brake == 0 && !keys.nitro);
        // Handing an AI car to the player adds the keyboard controller and removes AICar and
        // AISpeedLimitsSelector.
        cars[1].TogglePlayerControlled(true);
        Assert.True(cars[1].GetComponent<EditorCarController>() && !cars[1].GetComponent<AICar>() && !cars[1].GetComponent<AISpeedLimitsSelector>());
    }

    [Fact]
    public void PathGizmosDrawEachPointAfterTheFirst()
    {
        Object.FindObjectOfType<PointsGizmos>().SendMessage("OnDrawGizmos");
        // Drawing starts with a line from point 0 to point 1 at z 200 and a sphere there. The 6
        // items are a line and a sphere for each of the 3 points after the first.
        Assert.Equal(new[] { "line (0.00, 0.00, 0.00) (0.00, 0.00, 200.00)", "sphere (0.00, 0.00, 200.00)" }, Gizmos.drawn.Take(2));
        Assert.Equal(6, Gizmos.drawn.Count);
    }
}
