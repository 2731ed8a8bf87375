/*
 * Shows a titled price, optionally followed by a countdown line.
 */
using System;
using UnityEngine;

public class CarDetailsPrice : MonoBehaviour
{
    public TextMesh priceDisplay;

    public void SetPrice(string title, Price price)
    {
        gameObject.SetActive(true);
        priceDisplay.text = title + " " + price;
    }

    public void SetPriceAndTime(string title, Price price, float time)
    {
        SetPrice(title, price);
        // Seconds are truncated first, so 90.7 appends "00:01:30" on a new line.
        priceDisplay.text += "\n" + TimeSpan.FromSeconds((int)time);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }
}
