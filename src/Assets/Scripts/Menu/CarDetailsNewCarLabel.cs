/*
 * Toggles the new-car label and plays a scale-in animation on its text.
 */
using UnityEngine;
using MoPubLib;

public class CarDetailsNewCarLabel : MonoBehaviour
{
    public TextMesh label;

    public void Init()
    {
        Toggle(false);
    }

    public void Toggle(bool show)
    {
        gameObject.SetActive(show);
    }

    public void PlayDelayed(float delay)
    {
        // Play is scheduled by its method name on this behaviour, and it then grows the label from
        // zero over 0.5 s.
        this.Invoke(Play, delay);
    }

    void Play()
    {
        iTween.ScaleFrom(label.gameObject, Vector3.zero, 0.5f);
    }

    public bool IsActive()
    {
        return gameObject.activeSelf;
    }
}
