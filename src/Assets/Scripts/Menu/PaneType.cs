/// <summary>
/// Names the menu panes; each value indexes MenuControl's panes array.
/// </summary>
public enum PaneType
{
    Main,
    Garage,
    CarDetails,
    Achievements,
    ChooseChapter,
    ChooseGameMode,
    ChooseMap,
    MapRewards,
    Shop,
    Options
}
