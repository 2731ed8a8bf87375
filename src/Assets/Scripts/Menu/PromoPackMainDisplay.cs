/*
 * Shows the ongoing promo pack's name and remaining time, refreshing every frame.
 */
using System;
using UnityEngine;

public class PromoPackMainDisplay : MonoBehaviour
{
    public TextMesh nameDisplay;
    public TextMesh timeDisplay;

    void Update()
    {
        Refresh();
    }

    public void Refresh()
    {
        PromoPackManager promoManager = DataManager.Instance.promoPackManager;
        // Once the object is hidden, Update no longer runs, so showing it again needs an outside
        // Refresh call.
        gameObject.SetActive(promoManager.IsPromoOngoing);
        if (promoManager.IsPromoOngoing)
        {
            nameDisplay.text = promoManager.CurrentPack.displayName;
            timeDisplay.text = TimeSpan.FromSeconds((int)promoManager.TimeLeft).ToString();
        }
    }
}
