/*
 * Shows the game modes of one chapter as a horizontal scroll list that Load builds, with one
 * GameModeDisplay per mode. Clicking an unlocked mode hands it to MenuControl. Clicking a locked
 * mode unlocks it at once if it is free, or opens a spend confirmation popup that remembers the
 * mode in gameModePendingUnlock. Show and Hide slide the list anchor in from the left and out to
 * the right.
 */
using UnityEngine;
using MoPubLib;

public class GameModePane : Pane
{
    ChapterData parentChapter;
    GameModeDisplay[] displays;

    public Transform scrollListAnchor;
    public HorizontalScrollList scrollList;

    /// <summary>
    /// Holds the mode for the confirm popup, whose callback takes no argument.
    /// </summary>
    GameModeData gameModePendingUnlock;

    public string paneTitle = "Tap to Choose Your Mode";

    public override void Init()
    {
        scrollList.Init();
        base.Init();
    }

    public void Load(ChapterData parentChapter, bool refresh = true)
    {
        // The previous chapter's entries are cleared before new displays are built, so a reload
        // does not add onto the old list.
        this.parentChapter = parentChapter;
        parentChapter.Refresh();
        EraseLast();
        LoadNewDisplays();
    }

    protected override void WillShow()
    {
        base.WillShow();
        Refresh();
    }

    public override void Show()
    {
        WillShow();
        // Starts 4 units to the left and slides to 0 over 0.5 s; Hide slides it to +4 in 0.25 s,
        // half the time.
        this.scrollListAnchor.SetLocalPositionX(-4.0f);
        iTween.MoveTo(this.scrollListAnchor.gameObject, iTween.Hash("x", 0.0f, "time", 0.5f));
        this.Invoke(ShowFinished, 0.5f);
    }

    public override void Hide()
    {
        WillHide();
        iTween.MoveTo(this.scrollListAnchor.gameObject, iTween.Hash("x", 4.0f, "time", 0.25f, "easetype", iTween.EaseType.easeInCubic));
        this.Invoke(HideFinished, 0.25f);
    }

    protected override void HideFinished()
    {
        base.HideFinished();
        iTween.Stop(this.scrollListAnchor.gameObject);
    }

    public override void Refresh()
    {
        // Refresh can run from WillShow before any Load, so it does nothing until both a chapter
        // and displays exist.
        if (parentChapter != null && displays != null)
        {
            parentChapter.Refresh();
            foreach (GameModeDisplay display in displays)
            {
                display.Refresh();
            }
        }
    }

    void EraseLast()
    {
        scrollList.Clear();
    }

    void LoadNewDisplays(bool refresh = true)
    {
        displays = new GameModeDisplay[parentChapter.ModeCount];

        for (int i = 0; i < displays.Length; i++)
        {
            GameModeDisplay newDisplay = GameModeDisplay.Create();
            newDisplay.Load(this, parentChapter.gameModes[i], scrollList, true);
            scrollList.AddElement(newDisplay.transform);
            displays[i] = newDisplay;
        }
        // Bounds are fitted once, after all displays have been added.
        scrollList.FitBoundsToLength();
    }

    void TryUnlocking(GameModeData gameMode)
    {
        // A mode with no prices is unlocked straight away, without a popup.
        if (!gameMode.costToUnlock.HasNoPrices())
        {
            gameModePendingUnlock = gameMode;
            if (PlayerData.CanSpendResources(gameMode.costToUnlock))
            {
                PopupManager.CreateSpendConfirmPopup(gameMode.costToUnlock, UnlockPendingGameMode, null, "Unlock", "Are you sure you want to unlock?", "UNLOCK");
            }
            else
            {
                PopupManager.CreateInsufficientFundsPopup(gameMode.costToUnlock);
            }
        }
        else
        {
            Unlock(gameMode);
        }

    }

    void UnlockPendingGameMode()
    {
        // TrySpendingResources checks and deducts the cost at confirm time, after the earlier
        // affordability check.
        if (gameModePendingUnlock && PlayerData.TrySpendingResources(gameModePendingUnlock.costToUnlock))
        {
            Unlock(gameModePendingUnlock);
        }
    }

    void Unlock(GameModeData gameMode)
    {
        gameMode.Unlock();
        Refresh();
    }

    public void ShowUnlockedPopup()
    {
    }

    public void GameModeClicked(GameModeData clickedMode)
    {
        if (clickedMode.isUnlocked)
        {
            GameModeChosen(clickedMode);
        }
        else
        {
            TryUnlocking(clickedMode);
        }
    }

    public void GameModeChosen(GameModeData chosenMode)
    {
        MenuControl.instance.GameModePicked(chosenMode);
    }

    void ShowChapters()
    {
        MenuControl.instance.ShowPane(PaneType.ChooseChapter);
    }

    public void LevelupWindowHidden()
    {
        Refresh();
    }
}
