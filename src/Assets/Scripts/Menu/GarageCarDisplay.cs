/*
 * Shows one car in the garage list with a state line and opens that car's details when tapped.
 */
using UnityEngine;

public class GarageCarDisplay : MonoBehaviour
{
    public TextMesh nameDisplay;
    public TextMesh stateDisplay;
    CarData carData;

    public static GarageCarDisplay Create()
    {
        return CreationHelper.SpawnLocal<GarageCarDisplay>("Prefabs/GarageCarDisplay", null, Vector3.zero);
    }

    public void Load(CarData carData, HorizontalScrollList scrollList)
    {
        this.carData = carData;
        name = carData.model;
    }

    public void Refresh()
    {
        nameDisplay.text = carData.displayName;
        // Owned cars show Repairing or their power. Unowned cars show their buy cost if unlocked,
        // otherwise the level that unlocks them.
        if (carData.isOwned)
        {
            stateDisplay.text = carData.HasRepairDelay() ? "Repairing" : "Power " + carData.GetCurrentPower();
        }
        else
        {
            stateDisplay.text = carData.IsUnlocked ? carData.buyCost.ToString() : "Locked: level " + carData.unlockLevel;
        }
    }

    void TapAction()
    {
        MenuControl.instance.carDetailsPane.ClearPromo();
        MenuControl.instance.carDetailsPane.LoadCarDetails(carData, CarDetailFlow.Garage);
        // Adding the garage to history lets Back return to it.
        MenuControl.instance.ShowPane(PaneType.CarDetails, true);
    }
}
