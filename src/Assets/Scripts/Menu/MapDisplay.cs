/*
 * Shows one map in the map list as locked, cooling down or ready, and reports taps to its pane.
 */
using System;
using UnityEngine;

public class MapDisplay : MonoBehaviour
{
    public TextMesh nameDisplay;
    public TextMesh stateDisplay;
    MapPane pane;
    MapData mapData;

    public static MapDisplay Create()
    {
        return CreationHelper.SpawnLocal<MapDisplay>("Prefabs/MapDisplay", null, Vector3.zero);
    }

    public void Load(MapPane pane, MapData mapData, HorizontalScrollList scrollList)
    {
        this.pane = pane;
        this.mapData = mapData;
        // Load only binds and names the display; text appears once Refresh is called.
        name = mapData.displayName;
    }

    public void Refresh()
    {
        nameDisplay.text = mapData.displayName;
        if (!mapData.isUnlocked)
        {
            stateDisplay.text = "Locked: " + mapData.costToUnlock;
        }
        else if (mapData.HasCooldown)
        {
            // The cooldown is truncated to whole seconds before it is formatted as
            // hours:minutes:seconds.
            stateDisplay.text = "Ready in " + TimeSpan.FromSeconds((int)mapData.CooldownLeft) + "\nSkip: " + mapData.costToSkipDelay;
        }
        else
        {
            // This needs at least one reward; rewards[0] is shown as the first-place payout.
            stateDisplay.text = "Power " + mapData.requiredPower + "\n1st: " + mapData.rewards[0] + " gold";
        }
    }

    void TapAction()
    {
        pane.MapClicked(mapData);
    }
}
