/*
 * Lists a car's four upgradable stats with their costs and applies an upgrade when one of the
 * action methods is called by name. Show stores the car so the actions know what to upgrade. Every
 * upgrade attempt redraws all four lines.
 */
using UnityEngine;

public class CarDetailsUpgradeWindow : Window
{
    public TextMesh accelerationDisplay;
    public TextMesh maxSpeedDisplay;
    public TextMesh nitroSpeedDisplay;
    public TextMesh nitroAmountDisplay;
    CarData carData;

    public void Show(CarData carData)
    {
        this.carData = carData;
        Show();
        SetDisplay(accelerationDisplay, "Acceleration", carData.dtData.accelTime);
        SetDisplay(maxSpeedDisplay, "Max speed", carData.dtData.maxSpeed);
        SetDisplay(nitroSpeedDisplay, "Nitro speed", carData.nitroData.maxSpeed);
        SetDisplay(nitroAmountDisplay, "Nitro tanks", carData.nitroData.tanks);
    }

    void SetDisplay(TextMesh display, string title, DataProperty property)
    {
        // Levels are shown one-based: Level 0 with a next level costing 500 reads "lv 1: upgrade
        // for 500 gold".
        display.text = title + " lv " + (property.Level + 1) + (property.HasNextLevel ? ": upgrade for " + property.NextCost + " gold" : ": MAX");
    }

    void Upgrade(DataProperty property)
    {
        // The insufficient funds popup opens only when a next level exists and costs more gold
        // than the player has.
        if (property.HasNextLevel && property.NextCost > PlayerData.Gold)
        {
            PopupManager.CreateInsufficientFundsPopup(new Price { gold = property.NextCost });
        }
        else
        {
            property.Upgrade();
        }
        Show(carData);
    }

    void UpgradeAccelerationAction()
    {
        Upgrade(carData.dtData.accelTime);
    }

    void UpgradeMaxSpeedAction()
    {
        Upgrade(carData.dtData.maxSpeed);
    }

    void UpgradeNitroSpeedAction()
    {
        Upgrade(carData.nitroData.maxSpeed);
    }

    void UpgradeNitroAmountAction()
    {
        Upgrade(carData.nitroData.tanks);
    }

    void CloseAction()
    {
        Hide();
        MenuControl.instance.carDetailsPane.UpgradeWindowHidden();
    }
}
