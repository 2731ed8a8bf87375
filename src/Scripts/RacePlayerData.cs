/// <summary>
/// Per-racer track state: index of the last point passed, laps completed and overall progress.
/// </summary>
public class RacePlayerData
{
    public int point;
    public int lap;
    public float progress;
}
