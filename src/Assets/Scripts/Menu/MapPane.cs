/*
 * Lists the maps of one game mode as a horizontal scroll list that Load builds. A click is routed
 * by map state: locked maps go to unlocking, maps on cooldown go to skipping the delay, and all
 * others go to MenuControl. Unlocking and skipping each store the target map in a pending field
 * for the confirm callback, which takes no argument, then spend with TrySpendingResources on
 * confirm; actions with no cost happen at once. Show and Hide slide the list anchor 12 units in
 * from the left and out to the right.
 */
using UnityEngine;
using MoPubLib;

public class MapPane : Pane
{
    public Transform scrollListAnchor;
    public HorizontalScrollList scrollList;

    MapDisplay[] mapDisplays;
    GameModeData parentMode;

    MapData mapPendingUnlock;
    MapData mapPendingSkip;

    public override void Init()
    {
        scrollList.Init();
        base.Init();
    }

    public void Load(GameModeData parentMode)
    {
        this.parentMode = parentMode;
        ClearExisting();
        CreateDisplays();
    }

    protected override void WillShow()
    {
        base.WillShow();
        Refresh();
    }

    public override void Show()
    {
        WillShow();
        // Refresh also runs in WillShow, so each display is refreshed twice on show.
        this.scrollListAnchor.SetLocalPositionX(-12.0f);
        iTween.MoveTo(this.scrollListAnchor.gameObject, iTween.Hash("x", 0.0f, "time", 0.5f));
        this.Invoke(ShowFinished, 0.5f);
        Refresh();
    }

    public override void Hide()
    {
        WillHide();
        iTween.MoveTo(this.scrollListAnchor.gameObject, iTween.Hash("x", 12.0f, "time", 0.5f, "easetype", iTween.EaseType.easeInQuint));
        this.Invoke(HideFinished, 0.5f);
    }

    protected override void HideFinished()
    {
        base.HideFinished();
        iTween.Stop(this.scrollListAnchor.gameObject);
    }

    public override void Refresh()
    {
        // Load must run first, because mapDisplays is created only in CreateDisplays.
        foreach (MapDisplay display in mapDisplays)
        {
            display.Refresh();
        }
    }

    void CreateDisplays()
    {
        mapDisplays = new MapDisplay[parentMode.maps.Length];
        for (int i = 0; i < mapDisplays.Length; i++)
        {
            mapDisplays[i] = MapDisplay.Create();
            mapDisplays[i].Load(this, parentMode.maps[i], scrollList);
            scrollList.AddElement(mapDisplays[i].transform);
        }
        scrollList.FitBoundsToLength();
    }

    void ClearExisting()
    {
        scrollList.Clear();
    }

    public void MapClicked(MapData mapData)
    {
        // The lock is checked before the cooldown, so a locked map that is also on cooldown is
        // offered for unlocking first.
        if (!mapData.isUnlocked)
        {
            TryUnlocking(mapData);
        }
        else if (mapData.HasCooldown)
        {
            TrySkippingDelay(mapData);
        }
        else
        {
            ChooseMap(mapData);
        }

    }

    void TryUnlocking(MapData mapData)
    {
        // A map with no unlock prices is unlocked at once, without a popup.
        if (!mapData.costToUnlock.HasNoPrices())
        {
            mapPendingUnlock = mapData;
            if (PlayerData.CanSpendResources(mapData.costToUnlock))
            {
                PopupManager.CreateSpendConfirmPopup(mapData.costToUnlock, UnlockPendingMap, null, "Unlock", "Are you sure you want to unlock?", "UNLOCK");
            }
            else
            {
                PopupManager.CreateInsufficientFundsPopup(mapData.costToUnlock);
            }
        }
        else
        {
            Unlock(mapData);
        }

    }

    void UnlockPendingMap()
    {
        // Checked again and deducted at confirm time.
        if (mapPendingUnlock && PlayerData.TrySpendingResources(mapPendingUnlock.costToUnlock))
        {
            Unlock(mapPendingUnlock);
        }
    }

    void Unlock(MapData mapData)
    {
        mapData.Unlock();
        Refresh();
    }

    void TrySkippingDelay(MapData mapData)
    {
        // The same pattern applies to the cooldown: a free skip clears it straight away.
        if (!mapData.costToSkipDelay.HasNoPrices())
        {
            mapPendingSkip = mapData;
            if (PlayerData.CanSpendResources(mapData.costToSkipDelay))
            {
                PopupManager.CreateSpendConfirmPopup(mapData.costToSkipDelay, SkipDelayOnPendingMap, null, "Skip", "Are you sure you want to skip?", "SKIP");
            }
            else
            {
                PopupManager.CreateInsufficientFundsPopup(mapData.costToSkipDelay);
            }
        }
        else
        {
            SkipDelay(mapData);
        }
    }

    void SkipDelayOnPendingMap()
    {
        if (mapPendingSkip && PlayerData.TrySpendingResources(mapPendingSkip.costToSkipDelay))
        {
            SkipDelay(mapPendingSkip);
        }
    }

    void SkipDelay(MapData mapData)
    {
        // The cooldown is cleared and saved before the displays refresh.
        mapData.ClearCooldown();
        mapData.Save();
        Refresh();
    }

    public void ChooseMap(MapData mapData)
    {
        MenuControl.instance.MapPicked(mapData);
    }

    public void RewardsAction()
    {
        MenuControl.instance.ShowRewardsForCurrentGameMode();
    }
}
