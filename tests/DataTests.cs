/*
 * Tests that buying, upgrading, repairing, unlocking, cooldowns and the promo pack charge the
 * right gold and hold across a restart. Each test starts from a launched menu. Restart resets the
 * engine, fills the scene table again and relaunches, so the objects are rebuilt and anything that
 * still holds was saved to PlayerPrefs and loaded back. MoveIntoPast sets a stored ready-time to
 * just before DataManager.Now, so a running timer reads as finished without waiting.
 */
using UnityEngine;
using Xunit;

public class DataTests : World
{
    public DataTests()
    {
        Launch();
    }

    // The game's start as a player launches it: the menu scene runs Global.Init (PlayerData.Load, DataManager.Init).
    static void Launch()
    {
        Application.LoadLevel("Menu");
        Engine.Frame(0.02f);
    }

    static void Restart()
    {
        Engine.Reset();
        Scenes.Register();
        Launch();
    }

    static CarData Car(string model)
    {
        return DataManager.Instance.carDataManager.FindCarByModel(model);
    }

    static MapData Map(int mode, int map)
    {
        return DataManager.Instance.chapterDataManager[0].gameModes[mode].maps[map];
    }

    static void MoveIntoPast(string key)
    {
        PlayerPrefs.SetInt(key, DataManager.Now - 1);
        PlayerPrefs.Save();
    }

    [Fact]
    public void CarsAreUnlockedAndBoughtOnlyWithEnoughGoldAndStaySo()
    {
        Assert.Equal(1000, PlayerData.Gold);
        Assert.Same(Car("Hatch"), DataManager.Instance.carDataManager.LastChosen);
        CarData racer = Car("Racer"), coupe = Car("Coupe");
        // Racer is neither unlocked nor reachable at this level. Its 1500 unlock cost is above the
        // 1000 gold, so the spend fails and takes nothing.
        Assert.False(racer.IsUnlocked || racer.CanAutoUnlock(PlayerData.Level));
        Assert.False(PlayerData.TrySpendingResources(racer.unlockCost));
        // Coupe unlocks for free at this level, and its 800 buy cost leaves 200.
        Assert.True(coupe.CanAutoUnlock(PlayerData.Level));
        coupe.Unlock();
        Assert.True(PlayerData.TrySpendingResources(coupe.buyCost));
        coupe.Buy();
        // One forward colour step. After the restart the coupe shows black, so the choice is
        // stored.
        coupe.CycleColorForward();
        DataManager.Instance.carDataManager.LastChosen = coupe;

        Restart();
        coupe = Car("Coupe");
        Assert.Equal(200, PlayerData.Gold);
        Assert.True(coupe.IsOwned && coupe.IsUnlocked && coupe.isNew);
        Assert.Equal(Color.black, coupe.CurrentPlayerMenuColor);
        Assert.Same(coupe, DataManager.Instance.carDataManager.LastChosen);
        Assert.False(Car("Racer").IsUnlocked || Car("Racer").isOwned);
    }

    [Fact]
    public void UpgradeSpendsNextCostWaitsItsTimeAndStops()
    {
        CarData hatch = Car("Hatch");
        DataProperty speed = hatch.dtData.maxSpeed;
        int power = hatch.GetCurrentPower();
        // The first speed upgrade costs 100 (1000 to 900) and lifts max speed from 120 to 130. It
        // starts a delay, so an immediate second upgrade is refused.
        Assert.True(speed.Upgrade());
        Assert.Equal(900, PlayerData.Gold);
        Assert.Equal(130, speed.Value);
        Assert.True(hatch.GetCurrentPower() > power && hatch.HasUpgradeDelay());
        Assert.False(speed.Upgrade());

        Restart();
        hatch = Car("Hatch");
        speed = hatch.dtData.maxSpeed;
        // Both the upgrade level and the running delay were saved.
        Assert.Equal(1, speed.Level);
        Assert.True(hatch.HasUpgradeDelay());
        // With the ready-time in the past, the second upgrade goes through for 200 (900 to 700)
        // and is the last speed level.
        MoveIntoPast("HatchSpeedReady");
        Assert.True(speed.Upgrade());
        Assert.Equal(700, PlayerData.Gold);
        MoveIntoPast("HatchSpeedReady");
        Assert.False(speed.HasNextLevel || speed.Upgrade());
        // A negative AddGold takes gold: 700 - 650 = 50. That is too little for a nitro-tanks
        // upgrade, so the refused upgrade leaves gold at 50.
        PlayerData.AddGold(-650);
        Assert.False(hatch.nitroData.tanks.Upgrade());
        Assert.Equal(50, PlayerData.Gold);
    }

    [Fact]
    public void RepairCostsGoldTakesTimeAndCanBeSkipped()
    {
        CarData hatch = Car("Hatch");
        hatch.RemainingPlayerHitpoints = 60;
        Assert.True(hatch.CanRepair());
        // 40 missing hitpoints give 80 gold and 120 seconds. Together with 50 missing giving 100
        // gold and 2:30 in the menu tests, this fits 2 gold and 3 seconds per missing point.
        Assert.Equal(80, hatch.GetRepairPrice().gold);
        Assert.Equal(120, hatch.GetRepairTime());
        hatch.StartRepair();
        Assert.Equal(920, PlayerData.Gold);
        // While a repair runs, another cannot start.
        Assert.True(hatch.HasRepairDelay() && !hatch.CanRepair());

        Restart();
        hatch = Car("Hatch");
        Assert.True(hatch.HasRepairDelay());
        // Hitpoints stay at 60 during the repair and are only restored when it ends.
        Assert.Equal(60, hatch.RemainingPlayerHitpoints);
        Price skip = hatch.GetRepairSkipPrice();
        Assert.True(skip.gold > 0);
        Assert.True(PlayerData.TrySpendingResources(skip));
        // Paying the skip price and finishing the repair are separate calls: the skip is spent
        // first, then FinishRepair ends the repair.
        hatch.FinishRepair();
        Assert.False(hatch.HasRepairDelay() || hatch.HasAnythingToRepair());
        Assert.Equal(920 - skip.gold, PlayerData.Gold);

        hatch.RemainingPlayerHitpoints = 90;
        hatch.StartRepair();
        MoveIntoPast("HatchRepair");
        // Refresh notices the expired repair and restores full hitpoints.
        hatch.Refresh();
        Assert.Equal(100, hatch.RemainingPlayerHitpoints);

        // With no gold, StartRepair does not start a repair delay.
        PlayerData.AddGold(-PlayerData.Gold);
        hatch.RemainingPlayerHitpoints = 10;
        hatch.StartRepair();
        Assert.False(hatch.HasRepairDelay());
    }

    [Fact]
    public void ModesAndMapsUnlockWithGoldAndCooldownsRunOnRealTime()
    {
        GameModeData endurance = DataManager.Instance.chapterDataManager[0].gameModes[1];
        MapData downtown = Map(0, 0);
        Assert.False(endurance.isUnlocked);
        // Endurance costs 500 and leaves 500, which is not enough for Canyon (map 1 of mode 1).
        Assert.True(PlayerData.TrySpendingResources(endurance.costToUnlock));
        endurance.Unlock();
        Assert.False(PlayerData.TrySpendingResources(Map(1, 1).costToUnlock));
        downtown.StartCooldown();
        // A freshly started cooldown has more than 290 left.
        Assert.True(downtown.HasCooldown && downtown.CooldownLeft > 290);

        Restart();
        downtown = Map(0, 0);
        Assert.True(DataManager.Instance.chapterDataManager[0].gameModes[1].isUnlocked && !Map(1, 1).isUnlocked);
        Assert.True(downtown.HasCooldown);
        Assert.True(PlayerData.TrySpendingResources(downtown.costToSkipDelay));
        downtown.ClearCooldown();
        // Save stores the cleared cooldown. The 500 left after the mode unlock falls to 450, so
        // the skip cost 50.
        downtown.Save();
        Assert.Equal(450, PlayerData.Gold);
        Map(0, 1).StartCooldown();
        // Harbour's cooldown is moved into the past, so after the next restart neither map has
        // one.
        MoveIntoPast("HarbourCooldown");

        Restart();
        Assert.False(Map(0, 0).HasCooldown || Map(0, 1).HasCooldown);
    }

    [Fact]
    public void PromoPackRunsFromTheFirstLaunchUntilItsEnd()
    {
        PromoPackManager promo = DataManager.Instance.promoPackManager;
        Assert.True(promo.IsPromoOngoing);
        Assert.Same(Car("Racer"), DataManager.Instance.carDataManager.FindCarByModel(promo.CurrentPack.carModel));
        // The pack runs 172800 from the first launch. The range allows up to ten to have passed
        // since this test launched.
        Assert.InRange(promo.TimeLeft, 172790, 172800);
        // Moving FirstLaunch back by the pack's full length ends it at the next start.
        PlayerPrefs.SetInt("FirstLaunch", DataManager.Now - 172800);
        PlayerPrefs.Save();

        Restart();
        Assert.False(DataManager.Instance.promoPackManager.IsPromoOngoing);
    }
}
