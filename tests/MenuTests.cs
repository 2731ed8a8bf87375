/*
 * Drives the menu as a player would, sending button messages to named objects, then checks the
 * text Program.Show reports and the resulting game state. Each test opens the Menu scene and runs
 * one frame. Tap sends one message and runs the engine so the reaction and any popup settle, and
 * Popup answers the popup the previous tap opened. Shown asserts a fragment of the dump, written
 * as an object path followed by its text.
 */
using UnityEngine;
using Xunit;

public class MenuTests : World
{
    public MenuTests()
    {
        Application.LoadLevel("Menu");
        Engine.Frame(0.02f);
    }

    static MenuControl Menu { get { return MenuControl.instance; } }
    static CarDetailsPane Details { get { return Menu.carDetailsPane; } }
    static GameModeData Mode(int i) { return DataManager.Instance.chapterDataManager[0].gameModes[i]; }
    static CarData Car(string model) { return DataManager.Instance.carDataManager.FindCarByModel(model); }

    static void Tap(string target, string action)
    {
        Program.Find(target).SendMessage(action);
        Engine.Run(1);
    }

    static void Popup(string action) { Tap("PopupManager(Clone)", action); }
    static void Shown(string text) { Assert.Contains(text, Program.Show()); }

    [Fact]
    public void MainPaneButtonsReachTheirPanesAndBackReturns()
    {
        // actions[i] on the main pane opens panes[i]; the special pack opens the car details pane.
        string[] actions = { "ShowGarageAction", "ShowSingleAction", "SpecialPackAction", "ShowAchievsAction", "ShowShopAction", "SettingsAction" };
        string[] panes = { "GaragePane", "ChapterPane", "CarDetailsPane", "AchievementsPane", "ShopPane", "OptionsPane" };
        for (int i = 0; i < actions.Length; i++)
        {
            Tap("MainPane", actions[i]);
            Tap(panes[i], "Back");
            Assert.True(Menu.mainPane.gameObject.activeSelf);
            // After Back the pane can no longer be found by name, and Program.Find throws
            // ArgumentException for it.
            Assert.Throws<System.ArgumentException>(() => Program.Find(panes[i]));
        }
    }

    [Fact]
    public void GarageShowsEachCarAndOpensItsDetails()
    {
        Tap("MainPane", "SpecialPackAction");
        Tap("CarDetailsPane", "Back");
        Tap("MainPane", "ShowGarageAction");
        // The list has one entry per car: Hatch, Coupe and Racer.
        Assert.Equal(3, Menu.garagePane.scrollList.transform.childCount);
        Shown("Coupe/stateDisplay: Locked: level 1");
        Tap("GaragePane", "Back");
        // Once unlocked, the Coupe's entry shows its 800 buy price instead of the lock.
        Car("Coupe").Unlock();
        Tap("MainPane", "ShowGarageAction");
        Shown("Coupe/stateDisplay: 800 gold");
        Tap("scrollList/Hatch", "TapAction");
        Shown("carNameDisplay: Hatchback");
        // Reached from the garage with no map picked, the details pane hides the play button.
        Assert.False(Details.buttons.playButton.activeSelf);
        Assert.True(Details.bottomBar.activeSelf);
    }

    [Fact]
    public void CarDetailsBuyUnlockResprayCycleNewCar()
    {
        Tap("MainPane", "ShowGarageAction");
        Tap("scrollList/Racer", "TapAction");
        // Racer unlocks at level 5 or for 1500 gold. With 1000 gold, the unlock opens the
        // insufficient-funds popup.
        Shown("lockDisplay: Unlocks at level 5 or for 1500 gold");
        Tap("CarDetailsPane", "UnlockAction");
        Shown("PopupManager(Clone)/titleDisplay: Insufficient funds");
        Popup("ConfirmAction");
        // From the Racer, next wraps round to the Hatchback, whose stats read 120 max speed and
        // 222 power.
        Tap("CarDetailsPane", "CycleCarNextAction");
        Shown("carNameDisplay: Hatchback");
        Shown("maxSpeedBar/valueDisplay: 120");
        Shown("currentPowerDisplay: 222");
        Color color = Details.carShowcase.carDisplay.color;
        Tap("CarDetailsPane", "ResprayAction");
        Assert.NotEqual(color, Details.carShowcase.carDisplay.color);
        // Next again is the Coupe, bought for 800, which leaves 200.
        Tap("CarDetailsPane", "CycleCarNextAction");
        Shown("priceDisplay: Buy for: 800 gold");
        Tap("CarDetailsPane", "BuyAction");
        Popup("ConfirmAction");
        Assert.True(Car("Coupe").isOwned);
        Assert.Equal(200, PlayerData.Gold);
        Shown("newCarLabel/label: NEW CAR!");
        // Stepping away and back clears the NEW CAR label.
        Tap("CarDetailsPane", "CycleCarPrevAction");
        Tap("CarDetailsPane", "CycleCarNextAction");
        Assert.DoesNotContain("NEW CAR!", Program.Show());
    }

    [Fact]
    public void DamagedCarRepairsAndSkipsTheRepair()
    {
        Car("Hatch").RemainingPlayerHitpoints = 50;
        Tap("MainPane", "ShowGarageAction");
        Tap("scrollList/Hatch", "TapAction");
        Shown("hitPointsBar/valueDisplay: 50");
        // 50 missing hitpoints cost 100 gold and 2 minutes 30.
        Shown("priceDisplay: Repair for: 100 gold 00:02:30");
        Tap("CarDetailsPane", "RepairAction");
        Popup("ConfirmAction");
        Assert.Equal(900, PlayerData.Gold);
        // The countdown has already begun, so only the 00:02: prefix is stable.
        Shown("lockDisplay: Repair: 00:02:");
        Assert.True(Details.buttons.skipButton.activeSelf);
        // A confirmed skip restores all 100 hitpoints and hides the repair display.
        Tap("CarDetailsPane", "SkipAction");
        Popup("ConfirmAction");
        Assert.Equal(100, Car("Hatch").RemainingPlayerHitpoints);
        Assert.False(Details.lockDisplay.gameObject.activeSelf);
    }

    [Fact]
    public void UnderpoweredCarOffersTuningOrAnotherCarOrPlayAnyway()
    {
        // Harbour (map 1 of Sprint) is picked directly. Play then opens the insufficient-power
        // window, which offers Tuning for the Hatch.
        Menu.MapPicked(Mode(0).maps[1]);
        Engine.Run(1);
        Tap("CarDetailsPane", "PlayAction");
        Shown("insufficientPowerButtonDisplay: Tuning");
        // Back closes only that window and leaves the details pane open.
        Tap("CarDetailsPane", "Back");
        Assert.False(Details.insufficientPowerWindow.IsActive());
        Tap("CarDetailsPane", "PlayAction");
        // Confirming Tuning opens the upgrade window. The 100 speed upgrade moves max speed to
        // level 2, whose upgrade then shows 200.
        Tap("CarDetailsPane", "InsufficientPowerConfirm");
        Tap("upgradeWindow", "UpgradeMaxSpeedAction");
        Shown("maxSpeedDisplay: Max speed lv 2: upgrade for 200 gold");
        float accel = Details.accelerationBar.fill.localScale.x;
        Tap("upgradeWindow", "UpgradeAccelerationAction");
        Tap("upgradeWindow", "CloseAction");
        Shown("maxSpeedBar/valueDisplay: 130");
        // The acceleration bar grows after its upgrade but stays below full.
        Assert.True(accel < Details.accelerationBar.fill.localScale.x && accel < 1);
        // For Ring, the endurance map, the window offers Buy instead, and confirming moves the
        // details to the Coupe. Play Anyway, back on the Hatch, still loads the race on Ring.
        Menu.MapPicked(Mode(1).maps[0]);
        Tap("CarDetailsPane", "PlayAction");
        Shown("insufficientPowerButtonDisplay: Buy");
        Tap("CarDetailsPane", "InsufficientPowerConfirm");
        Shown("carNameDisplay: Coupe");
        Tap("CarDetailsPane", "CycleCarPrevAction");
        Tap("CarDetailsPane", "PlayAnywayAction");
        Assert.Equal("Race", Application.loadedLevelName);
        Assert.Equal("Ring", DataManager.Instance.currentMap.name);
    }

    [Fact]
    public void PromoPackShowsBuysThroughStoreAndEnds()
    {
        // The main pane advertises the running Starter Pack. Its details show the Racer GT with 7
        // VIP and 5000 gold extra.
        Shown("promoDisplay/nameDisplay: Starter Pack");
        Tap("MainPane", "SpecialPackAction");
        Shown("carNameDisplay: Racer GT");
        Shown("specialOfferVipDisplay:  + 7");
        Shown("specialOfferGoldDisplay:  + 5000");
        Mode(1).Unlock();
        Tap("CarDetailsPane", "BuyPromoAction");
        Assert.Equal(new[] { "starter_pack" }, StoreManager.requested);
        Assert.False(Car("Racer").isOwned);
        Assert.Equal("Ring", DataManager.Instance.currentMap.name);
        Assert.True(Details.gameObject.activeSelf);
        // Four Backs retrace the details, map pane, mode pane and earlier details pane to reach
        // the main pane.
        foreach (string pane in new[] { "CarDetailsPane", "MapPane", "GameModePane", "CarDetailsPane" })
            Tap(pane, "Back");
        Tap("MainPane", "SpecialPackAction");
        // FirstLaunch is set back by the pack's full 172800, so the offer ends while the details
        // pane is open. It then vanishes there and from the main pane.
        PlayerPrefs.SetInt("FirstLaunch", DataManager.Now - 172800);
        Engine.Run(1);
        Assert.False(Details.specialOffer.activeSelf);
        Tap("CarDetailsPane", "Back");
        Assert.False(Menu.mainPane.promoDisplay.gameObject.activeSelf);
    }

    [Fact]
    public void ChapterShowsItsModes()
    {
        Tap("MainPane", "ShowSingleAction");
        // The chapter entry shows its name and mode count; Endurance costs 500 to unlock.
        Shown("chapter1/nameDisplay: City Streets 2 modes");
        Tap("chapter1", "TapAction");
        Assert.Equal(2, Menu.gameModePane.scrollList.transform.childCount);
        Shown("Endurance/stateDisplay: Locked: 500 gold");
    }

    [Fact]
    public void LockedModeUnlocksForItsPriceThenShowsMaps()
    {
        Tap("MainPane", "ShowSingleAction");
        Tap("chapter1", "TapAction");
        Tap("Endurance", "TapAction");
        // Cancel leaves the mode locked and gold unchanged; confirm pays 500.
        Popup("CancelAction");
        Assert.False(Mode(1).isUnlocked);
        Tap("Endurance", "TapAction");
        Popup("ConfirmAction");
        Assert.Equal(500, PlayerData.Gold);
        Shown("Endurance/stateDisplay: 2 maps");
        Tap("Endurance", "TapAction");
        // Ring Road asks for 280 power and pays 800 gold for first place.
        Shown("Ring Road/stateDisplay: Power 280 1st: 800 gold");
        Tap("Canyon", "TapAction");
        // Canyon costs more than the remaining 500, so only the insufficient-funds popup appears.
        Shown("titleDisplay: Insufficient funds");
        Popup("ConfirmAction");
        Assert.False(Mode(1).maps[1].isUnlocked);
    }

    [Fact]
    public void MapsUnlockSkipCooldownAndGoToTheCar()
    {
        Tap("MainPane", "ShowSingleAction");
        Tap("chapter1", "TapAction");
        Tap("Sprint", "TapAction");
        Tap("Harbour", "TapAction");
        // Harbour is unlocked by confirming. Downtown is then given a cooldown, and the list is
        // refreshed to show it.
        Popup("ConfirmAction");
        Assert.True(Mode(0).maps[1].isUnlocked);
        Mode(0).maps[0].StartCooldown();
        Menu.mapPane.Refresh();
        Shown("Downtown/stateDisplay: Ready in 00:0");
        Tap("Downtown", "TapAction");
        Popup("ConfirmAction");
        // Gold is 1000 less Harbour's unlock and Downtown's skip. Tapping the ready map then opens
        // the Hatchback with Play available.
        Assert.Equal(650, PlayerData.Gold);
        Tap("Downtown", "TapAction");
        Shown("carNameDisplay: Hatchback");
        Assert.True(Details.buttons.playButton.activeSelf);
    }

    [Fact]
    public void MapRewardsShowAGroupPerMap()
    {
        // Endurance is picked directly though still locked. Its rewards pane lists one group per
        // map, two here, each with four places.
        Menu.GameModePicked(Mode(1));
        Tap("MapPane", "RewardsAction");
        Assert.Equal(2, Menu.mapRewardsPane.scrollList.transform.childCount);
        Shown("Canyon/rewardsDisplay: 1st: 1200 gold 2nd: 700 gold 3rd: 350 gold 4th: 150 gold");
        Tap("MapRewardsPane", "CloseAction");
        Assert.True(Menu.mapPane.gameObject.activeSelf);
    }

    [Fact]
    public void BackRetracesThePathLeavingShowcaseFirst()
    {
        Tap("MainPane", "ShowSingleAction");
        Tap("chapter1", "TapAction");
        Tap("Sprint", "TapAction");
        Tap("Downtown", "TapAction");
        Tap("CarDetailsPane", "ToggleShowcaseMode");
        // With showcase on, the first Back on the details pane only leaves showcase and the second
        // closes the pane. The rest retrace the map, mode and chapter panes.
        foreach (string pane in new[] { "CarDetailsPane", "CarDetailsPane", "MapPane", "GameModePane", "ChapterPane", "MainPane" })
            Tap(pane, "Back");
        Assert.True(Menu.mainPane.gameObject.activeSelf);
        // Only the main pane remains as a Pane under the menu.
        Assert.Single(Menu.GetComponentsInChildren<Pane>());
    }
}
