/*
 * Base class for the input sources that drive a car: steer, throttle, brake, drift and nitro.
 * Subclasses fill these fields each frame.
 */
using UnityEngine;

public class CarController : MonoBehaviour 
{
    public float steer;
    public float throttle;
    public float brake;
    public bool drift;
    public bool nitro;
    protected bool canBrake = true;

    public bool aiCar = true;
    
    public virtual void Toggle (bool enable) {
        // Disabling the controller also zeroes every input, so the car doesn't keep its last
        // commands.
        enabled = enable;
        if (!enable)
        {
            steer = 0;
            throttle = 0;
            brake = 0;
            drift = false;
            nitro = false;
        }
    }

    public virtual void ResetNitro ()
    {
        nitro = false;
    }

    public virtual void Remove ()
    {
        // Subclasses override this to remove the other components they depend on.
        Destroy(this);
    }

    public virtual string GetDebugString ()
    {
        return string.Empty;
    }
}
