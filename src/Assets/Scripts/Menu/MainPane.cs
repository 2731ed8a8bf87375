/*
 * Runs the main menu. Show fades the background in and slides the play bar up with easeOutBack,
 * Hide reverses both, and each takes 0.5 seconds. The remaining methods route menu buttons to
 * MenuControl.
 */
using UnityEngine;
using MoPubLib;

public class MainPane : Pane
{

    public GameObject playBar;
    public GameObject bg;

    public PromoPackMainDisplay promoDisplay;

    public override void Show()
    {
        WillShow();
        // The bar is reset to its hidden height of -1, so every slide to -0.66 starts from the
        // same point.
        playBar.transform.SetLocalPositionY(-1.0f);
        iTween.FadeTo(this.bg, 1.0f, 0.5f);
        iTween.MoveTo(this.playBar, iTween.Hash("y", -0.66f, "time", 0.5f, "easetype", iTween.EaseType.easeOutBack));
        this.Invoke(ShowFinished, 0.5f);
        promoDisplay.Refresh();
    }

    public override void Hide()
    {
        WillHide();
        iTween.Stop(this.playBar);
        iTween.FadeTo(this.bg, 0.0f, 0.5f);
        iTween.MoveTo(this.playBar, iTween.Hash("y", -1.0f, "time", 0.5f, "easetype", iTween.EaseType.easeInBack));
        this.Invoke(HideFinished, 0.5f);
    }

    protected override void HideFinished()
    {
        base.HideFinished();
        // Any leftover tweens on the bar and background are stopped once hiding has finished.
        iTween.Stop(this.playBar);
        iTween.Stop(this.bg);
    }

    void ShowGarageAction()
    {
        MenuControl.instance.ShowPane(PaneType.Garage, true);
    }

    void ShowSingleAction()
    {
        MenuControl.instance.ShowSinglePlayer();
    }

    void SpecialPackAction()
    {
        // The car details pane is switched to the promo layout before it is shown, so it opens on
        // the pack's car.
        MenuControl.instance.carDetailsPane.SetForPromo();
        MenuControl.instance.ShowPane(PaneType.CarDetails, true);
    }

    void ShowAchievsAction()
    {
        MenuControl.instance.ShowPane(PaneType.Achievements, true);
    }

    void ShowShopAction()
    {
        MenuControl.instance.ShowShop();
    }

    void SettingsAction()
    {
        MenuControl.instance.ShowOptions();
    }

    void ExitAction()
    {
        MenuControl.instance.GoBack();
    }
}
