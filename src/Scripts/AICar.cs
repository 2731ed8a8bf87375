/*
 * Steers an AI car toward the track point after the one it last passed, and writes steer,
 * throttle, brake and drift outputs each frame.
 */
using UnityEngine;

public class AICar : MonoBehaviour
{
    public float outputSteer;
    public float outputThrottle;
    public float outputBrake;
    public bool outputDrift;
    public float speedLimit = 1;
    Car car;
    Drivetrain dt;

    void Start ()
    {
        car = GetComponent<Car>();
        dt = GetComponent<Drivetrain>();
    }

    void Update ()
    {
        Transform[] points = TrackController.instance.points;
        Vector3 to = points[(car.racer.point + 1) % points.Length].position - transform.position;
        // Signed heading error in degrees. 30 degrees or more gives full steer, more than 45 gives
        // drift and more than 90 gives braking.
        float angle = Mathf.DeltaAngle(transform.eulerAngles.y, Mathf.Atan2(to.x, to.z) * Mathf.Rad2Deg);
        outputSteer = Mathf.Clamp(angle / 30, -1, 1);
        // Throttle cuts out once speed reaches speedLimit times maxSpeed.
        outputThrottle = dt.GetVeloFactor() < speedLimit ? 1 : 0;
        outputBrake = Mathf.Abs(angle) > 90 ? 1 : 0;
        outputDrift = Mathf.Abs(angle) > 45;
    }
}
