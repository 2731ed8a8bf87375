/*
 * Shows one game mode in the mode list and reports taps to its pane. Create spawns it from a
 * prefab, and Load binds it to a mode.
 */
using UnityEngine;

public class GameModeDisplay : MonoBehaviour
{
    public TextMesh nameDisplay;
    public TextMesh stateDisplay;
    GameModePane pane;
    GameModeData gameMode;

    public static GameModeDisplay Create()
    {
        return CreationHelper.SpawnLocal<GameModeDisplay>("Prefabs/GameModeDisplay", null, Vector3.zero);
    }

    public void Load(GameModePane pane, GameModeData gameMode, HorizontalScrollList scrollList, bool refresh)
    {
        this.pane = pane;
        this.gameMode = gameMode;
        name = gameMode.displayName;
        // With refresh false, the text stays unset until Refresh is called later.
        if (refresh)
        {
            Refresh();
        }
    }

    public void Refresh()
    {
        nameDisplay.text = gameMode.displayName;
        stateDisplay.text = gameMode.isUnlocked ? gameMode.MapCount + " maps" : "Locked: " + gameMode.costToUnlock;
    }

    void TapAction()
    {
        pane.GameModeClicked(gameMode);
    }
}
