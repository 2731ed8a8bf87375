/*
 * Sets up and runs a race scene. It picks the current map and spawns one car per start point, with
 * the player's chosen car in slot 0 and other cars cycled into the rest. It sets up the UI, HUD,
 * camera and an optional debug view, then waits 3 seconds before enabling input and the timer.
 * During the race it handles pause, resume, car resets and eliminations. Finish runs once and only
 * for the player: it pays a reward by position, saves hit points and starts the map cooldown.
 */
using System.Linq;
using UnityEngine;

public class GameController : MonoBehaviour
{
    public static GameController instance;
    public static event System.Action RacePausedEvent;
    public static event System.Action RaceResumedEvent;

    public string carPrefab = "Prefabs/Car";
    public Transform startPoints;
    public Car[] cars;
    public bool isPaused;
    bool finished;
    UIControl ui;
    CarData carData;
    MapData map;

    void Awake ()
    {
        instance = this;
    }

    void Start ()
    {
        DataManager data = DataManager.Instance;
        map = data.currentMap;
        // Without a selected map, falls back to the first map of the first mode of the first
        // chapter.
        if (map == null) map = data.chapterDataManager[0].gameModes[0].maps[0];
        carData = data.carDataManager.LastChosen;
        // Every other car type, used for the AI racers.
        CarData[] others = data.carDataManager.datas.Where(d => d != carData).ToArray();
        TrackController.instance.lapCount = map.laps;
        cars = new Car[startPoints.childCount];
        for (int i = 0; i < cars.Length; i++)
        {
            // Slot 0 is always the player, and AI slots cycle through others, so with 3 other cars
            // slot 4 uses others[0] again. With two or more start points, at least one other car
            // must exist.
            CarData d = i == 0 ? carData : others[(i - 1) % others.Length];
            Car car = ((GameObject)Instantiate(Resources.Load<GameObject>(carPrefab))).GetComponent<Car>();
            car.transform.position = startPoints.GetChild(i).position;
            car.transform.eulerAngles = startPoints.GetChild(i).eulerAngles;
            car.racer = new RacePlayerData();
            car.Init(i, i == 0, d.displayName);
            // Only the player keeps saved damage, and AI cars start at full hit points.
            car.LoadParams(new CarParams
            {
                currentHitPoints = i == 0 ? d.RemainingPlayerHitpoints : d.maxHitPoints,
                hitPoints = d.maxHitPoints,
                color = d.CurrentPlayerMenuColor,
                dtParams = new DrivetrainParams { accelTime = d.dtData.accelTime.Value, maxSpeed = d.dtData.maxSpeed.Value },
                nitroParams = new NitroParams { maxSpeed = d.nitroData.maxSpeed.Value, tanks = (int)d.nitroData.tanks.Value }
            });
            cars[i] = car;
        }
        ui = FindObjectOfType<UIControl>();
        ui.Init();
        ui.LateInit();
        PlayerHUD.instance.SetTarget(cars[0]);
        FollowCamera.instance.SetTarget(cars[0]);
        CarDebug debug = FindObjectOfType<CarDebug>();
        if (debug)
        {
            debug.Init();
            debug.SetFor(0);
        }
        // The 3 passed to the UI countdown matches the 3 second delay before StartRace.
        ui.StartCountdown(3);
        Invoke("StartRace", 3);
    }

    void StartRace ()
    {
        foreach (Car car in cars) car.ToggleInput(true);
        Timer.instance.enabled = true;
    }

    public void Pause ()
    {
        isPaused = true;
        // A timeScale of 0 freezes scaled time, including Timer and Invoke delays. Only cars still
        // above zero hit points are stopped.
        Time.timeScale = 0;
        foreach (Car car in cars) if (car.hitPoints > 0) car.Stop();
        if (RacePausedEvent != null) RacePausedEvent();
    }

    public void Resume ()
    {
        isPaused = false;
        Time.timeScale = 1;
        foreach (Car car in cars) if (car.hitPoints > 0) car.Resume();
        if (RaceResumedEvent != null) RaceResumedEvent();
    }

    public void ResetCar (int id)
    {
        Car car = cars[id];
        // Moves the car back to the last track point it passed.
        car.Reset(TrackController.instance.points[car.racer.point]);
        car.GetComponentInChildren<MeshCollider>().gameObject.layer = 0;
        car.gameObject.GetOrAddComponent<AfterRestartCheck>().PulseStart();
    }

    public void CarDestroyed (Car car)
    {
        car.Explode();
        PlayerHUD.instance.RacerEliminated(car.id);
        // Losing the player's car ends the race as wrecked, while AI eliminations do not.
        if (car.id == 0) Finish(true);
    }

    public void Finish (bool wrecked)
    {
        // Ignores a second call, for example a lap finish after the player was wrecked.
        if (finished) return;
        finished = true;
        Car player = cars[0];
        // Counted from zero, so 0 is first place.
        int position = TrackController.instance.GetRacerPosition(0);
        // Wrecks and places beyond the reward table pay nothing. With rewards {100, 50}, position
        // 2 (third place) gets 0.
        int reward = wrecked || position >= map.rewards.Length ? 0 : map.rewards[position];
        Timer.instance.enabled = false;
        player.canReceiveDamage = false;
        player.ToggleInput(false);
        player.ToggleForceStop(true);
        ui.SetRaceFinishedText((wrecked ? "WRECKED" : Helper.IntToOrdinal(position + 1) + " PLACE") + "\n+" + reward + " GOLD");
        ui.SetForRaceFinished();
        PlayerData.AddGold(reward);
        // Carries race damage back into the saved car data.
        carData.RemainingPlayerHitpoints = player.hitPoints;
        map.StartCooldown();
        Global.AddGameCount();
        // Only a first place without a wreck adds to the game balance, and every other result
        // removes from it.
        if (!wrecked && position == 0) Global.AddGameBalance();
        else Global.RemoveGameBalance();
    }

    public void GoBackToMenu ()
    {
        // Restores normal time before leaving, in case the race was paused.
        Time.timeScale = 1;
        Application.LoadLevel("Menu");
    }
}
