/*
 * Lists a map's gold reward for each finishing place under the map's name. Create spawns it from a
 * prefab.
 */
using UnityEngine;

public class MapRewardGroupDisplay : MonoBehaviour
{
    public TextMesh nameDisplay;
    public TextMesh rewardsDisplay;
    public float lineHeight = 0.2f;
    MapData mapData;

    public static MapRewardGroupDisplay Create(MapData mapData)
    {
        MapRewardGroupDisplay display = CreationHelper.SpawnLocal<MapRewardGroupDisplay>("Prefabs/MapRewardGroupDisplay", null, Vector3.zero);
        display.mapData = mapData;
        display.name = mapData.displayName;
        return display;
    }

    public float GetHeight()
    {
        // The height is one line for the name plus one per reward, so three rewards at 0.2 give
        // 0.8.
        return lineHeight * (mapData.rewards.Length + 1);
    }

    public void Refresh()
    {
        nameDisplay.text = mapData.displayName;
        rewardsDisplay.text = "";
        for (int i = 0; i < mapData.rewards.Length; i++)
        {
            // Positions start at 1, giving 1st, 2nd and 3rd.
            rewardsDisplay.text += Helper.IntToOrdinal(i + 1) + ": " + mapData.rewards[i] + " gold\n";
        }
    }
}
