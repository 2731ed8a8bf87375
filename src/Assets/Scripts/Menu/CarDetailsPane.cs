/*
 * Drives the car details menu screen. LoadCarDetails stores a CarData, and Refresh redraws the
 * name, 3D showcase, stat bars and power. Refresh also sets the lock, price and button state
 * according to whether the car is owned, being repaired, locked or only unlocked. Action methods
 * such as Repair, Unlock and Buy open a spend confirmation popup, whose confirm callback changes
 * the CarData and calls Refresh again. Running repair or upgrade delays schedule DelayFinished to
 * refresh later. In promo mode a special offer replaces the bottom bar, and Update restores the
 * normal layout once the promo ends.
 */
using UnityEngine;
using MoPubLib;

public class CarDetailsPane : Pane
{
    public CarDetailsUpgradeWindow upgradeWindow;
    /// <summary>
    /// The car every display and action works on, set only through LoadCarDetails; Refresh
    /// dereferences it, so a car must be loaded before Show or Refresh.
    /// </summary>
    CarData carData;
    public TextMesh carNameDisplay;
    public CarStatBar hitPointsBar;
    public CarStatBar accelerationBar;
    public CarStatBar maxSpeedBar;
    public CarStatBar nitroSpeedBar;
    public CarStatBar nitroAmountBar;

    public CarDetailsLock lockDisplay;

    CarDetailFlow currentFlow = CarDetailFlow.Garage; //do not change order as it will screw up the prefab
    public MenuCarShowcase carShowcase;
    public CarDetailsButtons buttons;
    public CarDetailsPrice priceDisplay;

    public GameObject leftPane;
    public GameObject bottomBar;
    public GameObject carPick;
    /// <summary>
    /// World y of leftPane, recorded once in Init; MoveUIIn and MoveUIOut use it as the pane's rest
    /// height and slide 2 units above it.
    /// </summary>
    float initialLeftPanePosition;

    /// <summary>
    /// Holds the showcase state requested last; isInTransition below stays true for 0.5 s after
    /// each toggle and blocks further toggles and hiding.
    /// </summary>
    bool isInShowcaseMode = false;
    bool isInTransition = false;

    public CarDetailsNewCarLabel newCarLabel;

    public TextMesh currentPowerDisplay;

    public TextMesh maxPowerDisplay;

    public Window insufficientPowerWindow;
    public TextMesh insufficientPowerCurrent;
    public TextMesh insufficientPowerDisplay;
    public TextMesh insufficientPowerBodyDisplay;
    public TextMesh insufficientPowerButtonDisplay;
    /// <summary>
    /// Power value from the last ShowInsufficientPowerWindow call, read by InsufficientPowerConfirm
    /// to choose between tuning and buying.
    /// </summary>
    int insufficientPowerRequired = 0;

    public GameObject specialOffer;
    /// <summary>
    /// True while the promo layout is shown; Update polls it to notice the promo ending, and
    /// WillHide uses it to ask for notifications.
    /// </summary>
    bool specialOfferActive;

    public GameObject prevCarButton;
    public GameObject nextCarButton;

    public TextMesh specialOfferVipDisplay;
    public TextMesh specialOfferGoldDisplay;

    public GameObject upgradeExclamationMark;

    public bool SpecialOfferActive { get { return specialOfferActive; } }

    public override void Init()
    {
        base.Init();
        newCarLabel.Init();
        initialLeftPanePosition = leftPane.transform.position.y;
    }

    public void SetForPromo()
    {
        DataManager data = DataManager.Instance;
        // While a promo runs, car cycling and the bottom bar are hidden, the VIP and gold bonus
        // texts are filled from the current pack, and the pack's car is loaded; otherwise the
        // normal layout is restored.
        if (data.promoPackManager.IsPromoOngoing)
        {
            bottomBar.SetActive(false);
            specialOffer.SetActive(true);
            prevCarButton.SetActive(false);
            nextCarButton.SetActive(false);
            specialOfferActive = true;
            PromoPackManager promoManager = data.promoPackManager;
            PromoPackData promoData = promoManager.CurrentPack;
            specialOfferVipDisplay.text = " + " + promoData.vipAmount.ToString();
            specialOfferGoldDisplay.text = " + " + promoData.cashAmount.ToString();
            CarData carDataForPromo = data.carDataManager.FindCarByModel(promoData.carModel);
            LoadCarDetails(carDataForPromo);
        }
        else
        {
            ClearPromo();
        }
    }

    public void ClearPromo()
    {
        bottomBar.SetActive(true);
        specialOffer.SetActive(false);
        prevCarButton.SetActive(true);
        nextCarButton.SetActive(true);
        specialOfferActive = false;
    }

    public void LoadCarDetails(CarData data)
    {
        this.carData = data;
        Refresh();
    }

    /// <summary>
    /// The flow decides, through flowIsGarage, which button set SetForState shows; the one-argument
    /// overload keeps whatever flow was set before.
    /// </summary>
    public void LoadCarDetails(CarData data, CarDetailFlow flow)
    {
        this.carData = data;
        currentFlow = flow;
        Refresh();
    }

    public override void Refresh()
    {
        // The car's own data is refreshed first, so every ownership, delay and cost read below is
        // current.
        carData.Refresh();
        carNameDisplay.text = carData.displayName;

        // An upgrade window that is already open is redrawn for the new car; the window is never
        // opened from here.
        if (upgradeWindow.IsActive())
        {
            upgradeWindow.Show(carData);
        }
        carShowcase.ShowCar(carData.model);

        carShowcase.SetColor(carData.CurrentPlayerMenuColor);

        RefreshStatBars();
        // Drops any pending DelayFinished before a new one may be scheduled below, so repeated
        // refreshes do not stack delay timers.
        this.CancelInvoke(DelayFinished);
        bool flowIsGarage = currentFlow == CarDetailFlow.Garage;
        if (carData.isOwned)
        {
            bool hasRepairDelay = carData.HasRepairDelay();
            bool hasUpgradeDelay = carData.HasUpgradeDelay();
            // A new car enters showcase mode with the new-car label, and SetNotNew is scheduled on
            // the car one second later, so later refreshes take the normal path.
            if (carData.isNew)
            {
                ToggleShowcaseMode(true, true);
                newCarLabel.Toggle(true);
                newCarLabel.PlayDelayed(5.0f);
                carData.Invoke(carData.SetNotNew, 1.0f);
            }
            else
            {
                newCarLabel.Toggle(false);
            }
            // While repairing, the lock shows the repair time and the longest upgrade delay, the
            // price becomes the skip cost, and a refresh is scheduled after
            // carData.GetShorterDelay().
            if (hasRepairDelay)
            {
                lockDisplay.ShowTimeLock(carData.RepairDelay, carData.LongestUpgradeDelay);
                buttons.SetForState(CarState.BeingRepaired, flowIsGarage);
                priceDisplay.SetPrice("Skip repair:", carData.GetRepairSkipPrice());
                this.Invoke(DelayFinished, carData.GetShorterDelay());
            }
            else
            {
                if (carData.CanRepair())
                {
                    buttons.SetForState(CarState.Repairable, flowIsGarage);
                    priceDisplay.SetPriceAndTime("Repair for:", carData.GetRepairPrice(), carData.GetRepairTime());
                }
                else
                {
                    priceDisplay.Hide();
                    buttons.SetForState(CarState.Ready, flowIsGarage);
                }
                // With an upgrade delay but no repair delay, the lock is cleared, then shows only
                // the upgrade time (repair time 0), and a refresh is scheduled the same way.
                if (hasUpgradeDelay)
                {
                    lockDisplay.Hide();
                    lockDisplay.ShowTimeLock(0, carData.LongestUpgradeDelay);
                    this.Invoke(DelayFinished, carData.GetShorterDelay());
                }
                else
                {
                    lockDisplay.Hide();
                }
            }
        }
        else if (!carData.IsUnlocked)
        {
            // If the player's level allows a free unlock, the car is unlocked, made the last
            // chosen car, and drawn again by a second Refresh call.
            if (carData.CanAutoUnlock(PlayerData.Level))
            {
                carData.Unlock();
                DataManager.Instance.carDataManager.LastChosen = carData;
                Refresh();
            }
            else
            {
                // A locked car shows its unlock cost together with the level it needs.
                ToggleReady(false);
                buttons.SetForState(CarState.Locked, flowIsGarage);
                priceDisplay.SetPrice("Unlock for:", carData.unlockCost);
                lockDisplay.ShowLevelLock(carData.unlockLevel, carData.unlockCost);
            }
        }
        else
        {
            // Unlocked but not owned: the car is offered for purchase at buyCost.
            ToggleReady(false);
            buttons.SetForState(CarState.Unlocked, flowIsGarage);
            priceDisplay.SetPrice("Buy for:", carData.buyCost);
            lockDisplay.Hide();
            //buy button with cost price, race unlock button, currency
        }
        currentPowerDisplay.text = carData.GetCurrentPower().ToString();

        // Shown, for example, as "(MAX: 450)" beside the current power.
        maxPowerDisplay.text = "(MAX: " + carData.GetMaxPower().ToString() + ")";

        // The exclamation mark shows when any of the four checked upgrade properties has a next
        // level that the player's gold covers.
        upgradeExclamationMark.SetActive(CanUpgradeAnything());
    }

    private bool CanUpgradeAnything()
    {
        // The ownership test short-circuits, so unowned cars never show the mark; hit points are
        // not among the checked properties.
        return carData.isOwned && (
                CanUpgrade(carData.dtData.accelTime)
                || CanUpgrade(carData.dtData.maxSpeed)
                || CanUpgrade(carData.nitroData.maxSpeed)
                || CanUpgrade(carData.nitroData.tanks));
    }

    private bool CanUpgrade(DataProperty prop)
    {
        // True when a next level exists and its cost does not exceed current gold; for example,
        // NextCost 500 with 500 gold passes, and 501 does not.
        return prop.HasNextLevel && !(prop.NextCost > PlayerData.Gold);
    }

    private void RefreshStatBars()
    {
        // The hit points bar is the only one given a second value, the player's remaining hit
        // points.
        hitPointsBar.SetForActual(carData.GetStatData(CarStatType.HitPoints), carData.RemainingPlayerHitpoints);
        accelerationBar.SetForActual(carData.GetStatData(CarStatType.Acceleration));
        maxSpeedBar.SetForActual(carData.GetStatData(CarStatType.MaxSpeed));
        nitroSpeedBar.SetForActual(carData.GetStatData(CarStatType.NitroSpeed));
        nitroAmountBar.SetForActual(carData.GetStatData(CarStatType.NitroAmount));
    }

    private void ToggleReady(bool ready)
    {
    }

    public void UpgradeWindowHidden()
    {
        Refresh();
    }

    void DelayFinished()
    {
        Refresh();
    }

    public void Repair()
    {
        // Does nothing when nothing needs repair or a repair is already running; otherwise it
        // shows a confirmation if the price is affordable, else an insufficient funds popup.
        if (carData.HasAnythingToRepair())
        {
            if (!carData.HasRepairDelay())
            {
                if (PlayerData.CanSpendResources(carData.GetRepairPrice()))
                {
                    PopupManager.CreateSpendConfirmPopup(carData.GetRepairPrice(), ConfirmRepair, null, "Repair", "Are you sure you want to repair?", "REPAIR");
                }
                else
                {
                    PopupManager.CreateInsufficientFundsPopup(carData.GetRepairPrice());
                }
            }
        }
    }

    public void ConfirmRepair()
    {
        // Affordability is checked again at confirm time because the popup may outlive the first
        // check; this method does not spend, it calls StartRepair, refreshes and asks for
        // notification permission.
        if (PlayerData.CanSpendResources(carData.GetRepairPrice()))
        {
            carData.StartRepair();
            Refresh();
            Notifications.AskForNotifs();
        }
    }

    public void SkipRepair()
    {
        if (PlayerData.CanSpendResources(carData.GetRepairSkipPrice()))
        {
            PopupManager.CreateSpendConfirmPopup(carData.GetRepairSkipPrice(), ConfirmSkipRepair, null, "Repair", "Are you sure you want to skip?", "SKIP");
        }
        else
        {
            PopupManager.CreateInsufficientFundsPopup(carData.GetRepairSkipPrice());
        }
    }

    public void ConfirmSkipRepair()
    {
        // TrySpendingResources both checks and deducts the skip price before the repair is
        // finished at once.
        if (PlayerData.TrySpendingResources(carData.GetRepairSkipPrice()))
        {
            carData.FinishRepair();
            Refresh();
        }
    }

    public void Unlock()
    {
        if (PlayerData.CanSpendResources(carData.unlockCost))
        {
            PopupManager.CreateSpendConfirmPopup(carData.unlockCost, ConfirmUnlock, null, "Unlock", "Do you want to unlock\n" + carData.displayName + "?", "UNLOCK");
        }
        else
        {
            PopupManager.CreateInsufficientFundsPopup(carData.unlockCost);
        }
    }

    public void ConfirmUnlock()
    {
        // One payment both unlocks and buys the car, so a car that goes through this path is owned
        // straight away.
        if (PlayerData.TrySpendingResources(carData.unlockCost))
        {
            carData.Unlock();
            carData.Buy();
            Refresh();
        }
    }

    public void Buy()
    {
        if (PlayerData.CanSpendResources(carData.buyCost))
        {
            PopupManager.CreateSpendConfirmPopup(carData.buyCost, ConfirmBuy, null, "Buy", "Do you want to buy\n" + carData.displayName + "?", "BUY");
        }
        else
        {
            PopupManager.CreateInsufficientFundsPopup(carData.buyCost);
        }
    }

    public void ConfirmBuy()
    {
        if (PlayerData.TrySpendingResources(carData.buyCost))
        {
            carData.Buy();
            Refresh();
        }
    }

    public void CycleColor()
    {
        // Only the showcase colour is updated; a respray does not need a full Refresh.
        carData.CycleColorForward();
        carShowcase.SetColor(carData.CurrentPlayerMenuColor);
    }

    void ChooseCurrentCarAndContinue(bool force = false)
    {
        // Only an owned car with no running repair can go on to a race; force is passed unchanged
        // to MenuControl.CarPicked.
        if (carData.IsOwned && !carData.HasRepairDelay())
        {
            MenuControl.instance.CarPicked(carData, force);
        }
    }

    public void CycleCarNextAction()
    {
        // While the upgrade window is open, cycling stays among owned cars, the only cars the
        // window is shown for.
        if (upgradeWindow.IsActive())
        {
            //choose next owned car
            MenuControl.instance.ChooseNextOwnedCar();
        }
        else
        {
            MenuControl.instance.ChooseNextCar();
        }
    }

    public void CycleCarPrevAction()
    {
        if (upgradeWindow.IsActive())
        {
            //choose prev owned car
            MenuControl.instance.ChoosePreviousOwnedCar();
        }
        else
        {
            MenuControl.instance.ChoosePreviousCar();
        }

    }

    void MoveUIIn()
    {
        // The three parts are snapped to their off-screen heights before tweening to rest, so each
        // slide-in starts from the same place: carPick ends at 0.6813115 and bottomBar at -0.63.
        carPick.transform.SetLocalPositionY(2.0f);
        bottomBar.transform.SetLocalPositionY(-2.0f);
        leftPane.transform.SetLocalPositionY(initialLeftPanePosition + 2.0f);
        iTween.MoveTo(this.carPick, iTween.Hash("y", 0.6813115, "time", 0.5f, "easetype", iTween.EaseType.easeOutBack));
        iTween.MoveTo(this.bottomBar, iTween.Hash("y", -0.63, "time", 0.5f, "easetype", iTween.EaseType.easeOutBack));
        iTween.MoveTo(this.leftPane, iTween.Hash("y", initialLeftPanePosition, "time", 0.5f, "easetype", iTween.EaseType.easeOutBack));
    }

    void MoveUIOut()
    {
        // Running slide-ins are stopped first, so an interrupted MoveUIIn does not compete with
        // the slide-out.
        iTween.Stop(this.carPick);
        iTween.Stop(this.bottomBar);
        iTween.Stop(this.leftPane);
        iTween.MoveTo(this.carPick, iTween.Hash("y", 2.0f, "time", 0.5f, "easetype", iTween.EaseType.easeInBack));
        iTween.MoveTo(this.bottomBar, iTween.Hash("y", -2.0f, "time", 0.5f, "easetype", iTween.EaseType.easeInBack));
        iTween.MoveTo(this.leftPane, iTween.Hash("y", initialLeftPanePosition + 2.0f, "time", 0.5f, "easetype", iTween.EaseType.easeInBack));
    }

    public void ToggleShowcaseMode()
    {
        ToggleShowcaseMode(!isInShowcaseMode);
    }

    void ToggleShowcaseMode(bool enable, bool newCar = false)
    {
        // The XOR passes only when the requested state differs from the current one, and nothing
        // happens during a running transition; for example, enabling while already in showcase
        // mode is ignored.
        if (!isInTransition && enable ^ isInShowcaseMode)
        {
            isInTransition = true;
            if (enable)
            {
                MoveUIOut();
                carShowcase.ToggleShowcaseMode(true, 0.5f, newCar);
                isInShowcaseMode = true;
            }
            else
            {
                MoveUIIn();
                carShowcase.ToggleShowcaseMode(false, 0.5f, newCar);
                isInShowcaseMode = false;
                if (newCarLabel.IsActive())
                {
                    newCarLabel.Toggle(false);
                }
            }
            // Clears isInTransition after 0.5 s, the same length as the tweens.
            this.Reinvoke(ShowcaseModeToggleFinished, 0.5f);
        }
    }

    void ShowcaseModeToggleFinished()
    {
        isInTransition = false;
    }

    protected override void WillShow()
    {
        if (upgradeWindow.IsActive())
        {
            upgradeWindow.Hide();
        }
        base.WillShow();
    }

    public override void Show()
    {
        WillShow();
        this.Invoke(ShowFinished, 0.5f);
        // A new car is already in showcase mode from Refresh, so its UI stays off screen.
        if (!carData.isNew)
        {
            MoveUIIn();
        }
        carShowcase.Show();
    }

    public override void Hide()
    {
        WillHide();
        MoveUIOut();
        this.Invoke(HideFinished, 0.5f);
    }

    protected override void WillHide()
    {
        carShowcase.Hide();
        upgradeWindow.Hide();
        base.WillHide();
        if (SpecialOfferActive)
        {
            Notifications.AskForNotifs();
        }
    }

    public override bool CanHide()
    {
        // Hiding is refused while a sub-window is open, showcase mode is on or a toggle is
        // animating; PrepareToHide removes one of these layers per call, in the same order.
        return !(insufficientPowerWindow.IsActive() || upgradeWindow.IsActive() || isInShowcaseMode || isInTransition);
    }

    public override void PrepareToHide()
    {
        if (insufficientPowerWindow.IsActive())
        {
            insufficientPowerWindow.Hide();
        }
        else if (upgradeWindow.IsActive())
        {
            upgradeWindow.Hide();
        }
        else if (isInShowcaseMode)
        {
            ToggleShowcaseMode(false);
        }
    }

    public void ShowInsufficientPowerWindow(int requiredPower)
    {
        insufficientPowerDisplay.text = requiredPower.ToString();
        insufficientPowerCurrent.text = carData.GetCurrentPower().ToString();
        // The text reads Tuning when upgrades can reach the required power and Buy otherwise; for
        // example, required 300 with max 350 gives Tuning, and with max 250 gives Buy.
        if (carData.GetMaxPower() >= requiredPower)
        {
            insufficientPowerBodyDisplay.text = "Your car needs more power!";
            insufficientPowerButtonDisplay.text = "Tuning";
        }
        else
        {
            insufficientPowerBodyDisplay.text = "You need a car with more power!";
            insufficientPowerButtonDisplay.text = "Buy";
        }
        insufficientPowerWindow.Show();
        insufficientPowerRequired = requiredPower;
    }

    void InsufficientPowerConfirm()
    {
        // Cars are checked in list order, stopping at the first whose max power reaches the
        // requirement; if none does, the loop leaves the last car in the list selected.
        if (carData.GetMaxPower() < insufficientPowerRequired)
        {
            //determine car to buy
            CarDataManager cDataMan = DataManager.Instance.carDataManager;
            CarData carToBuy = null;
            foreach (CarData data in cDataMan.datas)
            {
                carToBuy = data;
                if (data.GetMaxPower() >= insufficientPowerRequired)
                {
                    break;
                }
            }
            LoadCarDetails(carToBuy);
        }
        else
        {
            //upgrade
            UpgradesAction();
        }
        // Hidden on both branches; UpgradesAction may have hidden it already.
        insufficientPowerWindow.Hide();
    }

    void CloseInsufficientPowerWindow()
    {
        insufficientPowerWindow.Hide();
    }

    void RepairAction()
    {
        if (carData.IsOwned)
        {
            Repair();
        }
    }

    void ResprayAction()
    {
        CycleColor();
    }

    void UpgradesAction()
    {
        if (insufficientPowerWindow.IsActive())
            insufficientPowerWindow.Hide();
        if (carData.IsOwned)
        {
            upgradeWindow.Show(carData);
        }
    }

    void PlayAnywayAction()
    {
        if (carData.IsOwned)
        {
            ChooseCurrentCarAndContinue(true);
        }
    }

    void PlayAction()
    {
        if (carData.IsOwned)
        {
            ChooseCurrentCarAndContinue();
        }
    }

    void SkipAction()
    {
        SkipRepair();
    }

    void UnlockAction()
    {
        Unlock();
    }

    void BuyAction()
    {
        Buy();
    }

    void BuyPromoAction()
    {
        // Starts the store purchase for the pack's IAP id, then immediately asks MenuControl to
        // choose the highest race.
        PromoPackManager promoManager = DataManager.Instance.promoPackManager;

        StoreManager.PurchaseItem(promoManager.CurrentPack.iapId);

        MenuControl.instance.ChooseHighestRace();
    }

    void Update()
    {
        // Polled every frame only while the offer is shown; when the promo ends, the normal layout
        // returns and the screen is redrawn.
        if (specialOfferActive)
        {
            if (!DataManager.Instance.promoPackManager.IsPromoOngoing)
            {
                ClearPromo();
                Refresh();
            }
        }
    }

}
