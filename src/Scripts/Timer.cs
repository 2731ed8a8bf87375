/*
 * Counts race time while enabled and formats it as minutes, seconds and hundredths.
 */
using UnityEngine;

public class Timer : MonoBehaviour
{
    public static Timer instance;
    float time;

    void Awake ()
    {
        instance = this;
        enabled = false;
    }

    void Update ()
    {
        time += Time.deltaTime;
    }

    public string FormattedTime
    {
        get
        {
            int hundredths = (int)(time * 100);
            // Example: 83.456 s is 8345 hundredths, shown as 1:23.45.
            return hundredths / 6000 + ":" + (hundredths / 100 % 60).ToString("00") + "." + (hundredths % 100).ToString("00");
        }
    }
}
