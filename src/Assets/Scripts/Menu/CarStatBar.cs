/*
 * Draws one car stat as a bar fill and a number.
 */
using UnityEngine;

public class CarStatBar : MonoBehaviour
{
    public Transform fill;
    public TextMesh valueDisplay;

    public void SetForActual(CarStatData stat)
    {
        SetForActual(stat, stat.value);
    }

    public void SetForActual(CarStatData stat, float actual)
    {
        // The fill is the smaller value over the larger: actual 150 with max 200 scales it to
        // 0.75. The text shows at most one decimal.
        fill.localScale = new Vector3(Mathf.Min(actual, stat.max) / Mathf.Max(actual, stat.max), 1, 1);
        valueDisplay.text = actual.ToString("0.#");
    }
}
