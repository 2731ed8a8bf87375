/*
 * Shows or hides a lock panel that carries either time-based repair and upgrade waits or a level
 * and price requirement.
 */
using System;
using UnityEngine;

public class CarDetailsLock : MonoBehaviour
{
    public TextMesh lockDisplay;

    public void ShowTimeLock(float repairDelay, float upgradeDelay)
    {
        gameObject.SetActive(true);
        // Seconds are truncated before formatting, so 3725.9 shows "01:02:05". A delay of zero or
        // less drops its line.
        lockDisplay.text = (repairDelay > 0 ? "Repair: " + TimeSpan.FromSeconds((int)repairDelay) + "\n" : "")
            + (upgradeDelay > 0 ? "Upgrade: " + TimeSpan.FromSeconds((int)upgradeDelay) : "");
    }

    public void ShowLevelLock(int level, Price price)
    {
        gameObject.SetActive(true);
        lockDisplay.text = "Unlocks at level " + level + "\nor for " + price;
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }
}
