/*
 * Base menu pane that is hidden at Init and shown and hidden through overridable steps.
 */
using UnityEngine;

public class Pane : MonoBehaviour
{
    public virtual void Init()
    {
        gameObject.SetActive(false);
    }

    public virtual void Refresh()
    {
    }

    public virtual void Show()
    {
        // Show runs both halves at once; subclasses can override them to spread a transition over
        // time.
        WillShow();
        ShowFinished();
    }

    public virtual void Hide()
    {
        WillHide();
        HideFinished();
    }

    public virtual bool CanHide()
    {
        return true;
    }

    public virtual void PrepareToHide()
    {
    }

    protected virtual void WillShow()
    {
        // Cancels any pending delayed HideFinished so it cannot deactivate a pane that is being
        // shown again.
        this.CancelInvoke(HideFinished);
        gameObject.SetActive(true);
    }

    protected virtual void WillHide()
    {
    }

    protected virtual void ShowFinished()
    {
    }

    protected virtual void HideFinished()
    {
        gameObject.SetActive(false);
    }

    public void Back()
    {
        MenuControl.instance.GoBack();
    }
}
