/*
 * Spawns a popup with title, body, price and button text. It keeps optional confirm and cancel
 * callbacks that run when its action methods are called by name.
 */
using System;
using UnityEngine;

public class PopupManager : MonoBehaviour
{
    public TextMesh titleDisplay;
    public TextMesh bodyDisplay;
    public TextMesh priceDisplay;
    public TextMesh buttonDisplay;

    Action onConfirm;
    Action onCancel;

    public static void CreateSpendConfirmPopup(Price price, Action onConfirm, Action onCancel, string title, string body, string button)
    {
        PopupManager popup = CreationHelper.SpawnLocal<PopupManager>("Prefabs/PopupManager", null, Vector3.zero);
        popup.titleDisplay.text = title;
        popup.bodyDisplay.text = body;
        popup.priceDisplay.text = price.ToString();
        popup.buttonDisplay.text = button;
        popup.onConfirm = onConfirm;
        popup.onCancel = onCancel;
    }

    public static void CreateInsufficientFundsPopup(Price price)
    {
        // No callbacks are passed, so the OK button only closes the popup.
        CreateSpendConfirmPopup(price, null, null, "Insufficient funds", "Not enough gold! You have " + PlayerData.Gold + " gold.", "OK");
    }

    void ConfirmAction()
    {
        // Destroy takes effect at the end of the frame, so the callback still runs; a null
        // callback is skipped.
        Destroy(gameObject);
        if (onConfirm != null)
        {
            onConfirm();
        }
    }

    void CancelAction()
    {
        Destroy(gameObject);
        if (onCancel != null)
        {
            onCancel();
        }
    }
}
