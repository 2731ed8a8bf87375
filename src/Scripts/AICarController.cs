/*
 * Drives the car from its AI component. Each frame it copies the AI's steer, throttle, brake and
 * drift outputs into the shared controller inputs and keeps nitro on.
 */
using UnityEngine;

public class AICarController : CarController
{
    AICar ai;
    bool previousNitro;

    void Awake ()
    {
        // The AICar is added if the car doesn't already have one, so Update can always read from
        // it.
        ai = gameObject.GetOrAddComponent<AICar>();
    }

    /// <summary>
    /// Removes the speed-limit selector if there is one, then the AI and this controller.
    /// </summary>
    public override void Remove ()
    {
        var selector = GetComponent<AISpeedLimitsSelector>();
        if (selector) Destroy(selector);
        Destroy(ai);
        Destroy(this);
    }

    void Update ()
    {
        steer = ai.outputSteer;
        throttle = ai.outputThrottle;
        brake = ai.outputBrake;
        drift = ai.outputDrift;
        nitro = true;

        if (previousNitro && !nitro)
        {
            brake = 1;
        }
        previousNitro = nitro;
    }
}
