/*
 * Shows the car details buttons that fit a car's state and whether the screen was reached from the
 * garage.
 */
using UnityEngine;

public class CarDetailsButtons : MonoBehaviour
{
    public GameObject repairButton;
    public GameObject skipButton;
    public GameObject upgradeButton;
    public GameObject resprayButton;
    public GameObject playButton;
    public GameObject unlockButton;
    public GameObject buyButton;

    public void SetForState(CarState state, bool garageFlow)
    {
        // This relies on enum order: every CarState before Locked counts as owned.
        bool owned = state < CarState.Locked;
        repairButton.SetActive(state == CarState.Repairable);
        skipButton.SetActive(state == CarState.BeingRepaired);
        upgradeButton.SetActive(owned);
        resprayButton.SetActive(owned);
        // Play stays hidden in the garage flow and while the car is being repaired.
        playButton.SetActive(owned && !garageFlow && state != CarState.BeingRepaired);
        unlockButton.SetActive(state == CarState.Locked);
        buyButton.SetActive(state == CarState.Unlocked);
    }
}
