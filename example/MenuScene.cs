/*
 * Builds the menu scene's objects in code and registers factories for the menu's prefabs.
 * RegisterMenu maps each "Prefabs/<type name>" key to a factory that makes a bare object carrying
 * just that component. Menu creates MenuControl, labels its panes and wires the car details pane's
 * parts so that hiding a parent also hides the text beneath it.
 */
using System;
using UnityEngine;

// The menu scene and the menu's prefabs.
public static partial class Scenes
{
    static partial void RegisterMenu()
    {
        // Each factory captures its own loop variable, so every key builds the type named in it.
        foreach (Type type in new[] { typeof(PopupManager), typeof(GarageCarDisplay), typeof(GameModeDisplay), typeof(MapDisplay), typeof(MapRewardGroupDisplay) })
            Engine.prefabs["Prefabs/" + type.Name] = () => new GameObject(type.Name).AddComponent(type).gameObject;
    }

    public static void Menu()
    {
        MenuControl menu = new GameObject("MenuControl").AddComponent<MenuControl>();
        foreach (Pane pane in menu.GetComponentsInChildren<Pane>())
        {
            // Each pane needs a non-empty name, since an empty one throws here.
            pane.name = char.ToUpper(pane.name[0]) + pane.name.Substring(1);
            pane.gameObject.AddComponent<TextMesh>().text = pane.name;
        }
        menu.chapterPane.chapterDisplays = new[] { new GameObject("chapter1").AddComponent<ChapterDisplay>() };
        CarDetailsPane details = menu.carDetailsPane;
        details.upgradeWindow.Hide();
        details.insufficientPowerWindow.Hide();
        details.newCarLabel.label.text = "NEW CAR!";
        details.specialOffer.SetActive(false);
        // Reparented displays go inactive in the hierarchy whenever their new parent is
        // deactivated.
        details.buttons.transform.parent = details.bottomBar.transform;
        details.priceDisplay.transform.parent = details.bottomBar.transform;
        foreach (TextMesh text in new[] { details.specialOfferVipDisplay, details.specialOfferGoldDisplay })
            text.transform.parent = details.specialOffer.transform;
        foreach (TextMesh text in new[] { details.insufficientPowerCurrent, details.insufficientPowerDisplay, details.insufficientPowerBodyDisplay, details.insufficientPowerButtonDisplay })
            text.transform.parent = details.insufficientPowerWindow.transform;
        Transform buttons = details.buttons.transform;
        for (int i = 0; i < buttons.childCount; i++)
            buttons.GetChild(i).gameObject.AddComponent<TextMesh>().text = buttons.GetChild(i).name;
    }
}
