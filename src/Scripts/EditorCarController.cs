/*
 * Keyboard controller for testing. Steering comes from the horizontal axis, throttle from the
 * positive vertical axis and brake from the Space key. Pressing Left Shift turns nitro on or off.
 */
using UnityEngine;

public class EditorCarController : CarController 
{
    bool nitroStopped;

	void Start () 
	{
	}

	void Update () 
    {
        steer = Input.GetAxis("Horizontal");
        float v = Input.GetAxis("Vertical");
        // Only forward input gives throttle. Pulling back sets it to 0.
        if (v >= 0)
        {
            throttle = v;
        }
        else
        {
            throttle = 0;
        }
        if (v < 0)
        {
            brake = Mathf.Abs(v);
        }
        else
        {
            brake = 0;
        }

        brake = Input.GetKey(KeyCode.Space) ? 1 : 0;
        // GetKeyDown fires once per press, so holding the key doesn't keep toggling nitro.
        if (Input.GetKeyDown(KeyCode.LeftShift))
        {
            nitro = !nitro;
        }
    }
}
