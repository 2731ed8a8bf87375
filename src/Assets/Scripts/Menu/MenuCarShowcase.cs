/*
 * Shows the chosen car model as text, tints it and animates it into or out of showcase mode.
 */
using UnityEngine;
using MoPubLib;

public class MenuCarShowcase : MonoBehaviour
{
    public TextMesh carDisplay;
    public string model;

    public void ShowCar(string model)
    {
        // MenuControl.ChooseCar reads this model to find the current car's index.
        this.model = model;
        carDisplay.text = model;
    }

    public void SetColor(Color color)
    {
        carDisplay.color = color;
    }

    public void ToggleShowcaseMode(bool enable, float time, bool newCar)
    {
        if (newCar)
        {
            iTween.ScaleFrom(carDisplay.gameObject, Vector3.zero, time);
        }
        // Enabling moves the text to y = -0.3, and disabling moves it back to 0.
        iTween.MoveTo(carDisplay.gameObject, iTween.Hash("y", enable ? -0.3f : 0.0f, "time", time));
    }

    public void Show()
    {
        gameObject.SetActive(true);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }
}
