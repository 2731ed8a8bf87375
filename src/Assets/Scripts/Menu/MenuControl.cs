/*
 * Runs the menu's pane navigation and the chain of choices from chapter to game mode to map to
 * car, which ends in loading the race. The instance registers itself at Awake. Start initialises
 * the global state, then every pane, and then shows the main pane. ShowPane swaps the current pane
 * for another and can push the old one onto a history stack that GoBack pops. Each Picked method
 * loads the next pane's data before showing it, and the ChooseCar helpers step through the car
 * list for the details pane.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class MenuControl : MonoBehaviour
{
    public static MenuControl instance;

    public MainPane mainPane;
    public GaragePane garagePane;
    public CarDetailsPane carDetailsPane;
    public Pane achievementsPane;
    public ChapterPane chapterPane;
    public GameModePane gameModePane;
    public MapPane mapPane;
    public MapRewardsPane mapRewardsPane;
    public Pane shopPane;
    public Pane optionsPane;

    Pane[] panes;
    PaneType currentPane = PaneType.Main;
    /// <summary>
    /// This is the stack of panes to return to. Only ShowPane with addToHistory pushes onto it, and
    /// only a successful GoBack pops it.
    /// </summary>
    List<PaneType> history = new List<PaneType>();
    GameModeData currentGameMode;

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        Global.Init();
        Global.AddSession();
        Global.LateInit();
        // The array order must match PaneType, because ShowPane indexes it by the enum value.
        panes = new Pane[] { mainPane, garagePane, carDetailsPane, achievementsPane, chapterPane, gameModePane, mapPane, mapRewardsPane, shopPane, optionsPane };
        foreach (Pane pane in panes)
        {
            pane.Init();
        }
        mainPane.Show();
    }

    public bool ShowPane(PaneType type, bool addToHistory = false)
    {
        Pane current = panes[(int)currentPane];
        // A pane that refuses to hide gets PrepareToHide, and nothing else changes, including the
        // history.
        if (!current.CanHide())
        {
            current.PrepareToHide();
            return false;
        }
        if (addToHistory)
        {
            history.Add(currentPane);
        }
        current.Hide();
        currentPane = type;
        panes[(int)type].Show();
        return true;
    }

    public void GoBack()
    {
        // The entry is removed only after its pane was shown, so a refused switch keeps it for
        // another try.
        if (history.Count > 0 && ShowPane(history[history.Count - 1]))
        {
            history.RemoveAt(history.Count - 1);
        }
    }

    public void ShowSinglePlayer()
    {
        ShowPane(PaneType.ChooseChapter, true);
    }

    public void ShowShop()
    {
        ShowPane(PaneType.Shop, true);
    }

    public void ShowOptions()
    {
        ShowPane(PaneType.Options, true);
    }

    public void ChapterPicked(ChapterData chapterData)
    {
        gameModePane.Load(chapterData);
        ShowPane(PaneType.ChooseGameMode, true);
    }

    public void GameModePicked(GameModeData gameModeData)
    {
        currentGameMode = gameModeData;
        mapPane.Load(gameModeData);
        ShowPane(PaneType.ChooseMap, true);
    }

    public void MapPicked(MapData mapData)
    {
        DataManager.Instance.currentMap = mapData;
        carDetailsPane.ClearPromo();
        carDetailsPane.LoadCarDetails(DataManager.Instance.carDataManager.LastChosen, CarDetailFlow.Race);
        ShowPane(PaneType.CarDetails, true);
    }

    public void ShowRewardsForCurrentGameMode()
    {
        mapRewardsPane.Load(currentGameMode);
        mapRewardsPane.Refresh();
        ShowPane(PaneType.MapRewards, true);
    }

    public void CarPicked(CarData carData, bool force)
    {
        DataManager.Instance.carDataManager.LastChosen = carData;
        int requiredPower = DataManager.Instance.currentMap.requiredPower;
        // force skips the power check. Otherwise, a car below the map's required power opens the
        // insufficient power window instead of the race.
        if (!force && carData.GetCurrentPower() < requiredPower)
        {
            carDetailsPane.ShowInsufficientPowerWindow(requiredPower);
        }
        else
        {
            Application.LoadLevel("Race");
        }
    }

    public void ChooseNextCar()
    {
        ChooseCar(1, false);
    }

    public void ChoosePreviousCar()
    {
        ChooseCar(-1, false);
    }

    public void ChooseNextOwnedCar()
    {
        ChooseCar(1, true);
    }

    public void ChoosePreviousOwnedCar()
    {
        ChooseCar(-1, true);
    }

    void ChooseCar(int step, bool owned)
    {
        CarDataManager cars = DataManager.Instance.carDataManager;
        int i = Array.IndexOf(cars.datas, cars.FindCarByModel(carDetailsPane.carShowcase.model));
        do
        {
            // Adding cars.Count keeps the index non-negative: step -1 from 0 with 5 cars gives 4,
            // and a model not found (-1) with step 1 gives 0.
            i = (i + step + cars.Count) % cars.Count;
        }
        while (owned && !cars[i].isOwned);
        carDetailsPane.LoadCarDetails(cars[i]);
    }

    public void ChooseHighestRace()
    {
        ChapterDataManager chapters = DataManager.Instance.chapterDataManager;
        ChapterData chapter = null;
        GameModeData mode = null;
        MapData map = null;
        for (int i = 0; i < chapters.Count; i++)
        {
            foreach (GameModeData m in chapters[i].gameModes)
            {
                foreach (MapData d in m.maps)
                {
                    // Later entries overwrite earlier ones, so the last unlocked map in an
                    // unlocked mode, in chapter order, wins.
                    if (m.isUnlocked && d.isUnlocked)
                    {
                        chapter = chapters[i];
                        mode = m;
                        map = d;
                    }
                }
            }
        }
        if (map)
        {
            // Replays the normal choices so each pane is loaded and pushed onto the history in
            // order.
            ChapterPicked(chapter);
            GameModePicked(mode);
            MapPicked(map);
        }
    }
}
