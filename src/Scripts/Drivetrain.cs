/*
 * Drives a car by keeping a scalar speed in the same units as maxSpeed. Each frame it updates that
 * speed from controller or forced inputs, turns the transform by steering and sets rigidbody
 * velocity along the car's forward direction. Init must run before Update, because it fetches
 * sibling components and attaches a player or AI controller. Collisions deal damage through Car.
 * Track hits also halve speed and can turn the car to slide along the wall.
 */
using UnityEngine;

public class Drivetrain : MonoBehaviour
{
    public float accelTime = 5;
    public float maxSpeed = 120;
    public float steerSpeed = 90;
    public bool forcedStop;
    public bool isDrifting;
    public bool forceDrift;
    public bool avoidWalls = true;
    float speed;
    Car car;
    Nitro nitro;
    CarController controller;
    CarSounds sounds;
    CarMaterials materials;

    public void Init ()
    {
        car = GetComponent<Car>();
        nitro = GetComponent<Nitro>();
        materials = GetComponent<CarMaterials>();
        sounds = GetComponentInChildren<CarSounds>();
        // TogglePlayer creates the controller, so it must run before ToggleController.
        TogglePlayer(car.isPlayer);
        ToggleController(false);
    }

    public void ApplyPlayerMassHack ()
    {
        rigidbody.mass *= 3;
    }

    public void LoadParams (DrivetrainParams dtParams)
    {
        accelTime = dtParams.accelTime;
        maxSpeed = dtParams.maxSpeed;
    }

    public void TogglePlayer (bool player)
    {
        // Removes the previous controller before adding the new type.
        if (controller) controller.Remove();
        if (player) controller = gameObject.AddComponent<EditorCarController>();
        else
        {
            controller = gameObject.AddComponent<AICarController>();
            // AI cars also get AISpeedLimitsSelector, which sets their throttle cap.
            gameObject.AddComponent<AISpeedLimitsSelector>();
        }
    }

    public void ToggleController (bool enable)
    {
        controller.Toggle(enable);
    }

    public void ToggleDrift (bool enable)
    {
        isDrifting = enable || forceDrift;
        // Skid volume follows the speed fraction while drifting and is silent otherwise.
        sounds.SetSkidVolume(isDrifting ? GetVeloFactor() : 0);
    }

    public void Reset (Transform point, bool withSpeed, bool keepSpeed)
    {
        transform.position = point.position;
        transform.eulerAngles = point.eulerAngles;
        // A restart with speed puts the car at half maxSpeed, while keepSpeed leaves its current
        // speed alone.
        if (!keepSpeed) speed = withSpeed ? maxSpeed / 2 : 0;
        // Dividing by 3.6 treats speed as km/h and gives metres per second.
        rigidbody.velocity = transform.forward * speed / 3.6f;
    }

    void Update ()
    {
        // A forced stop wins over nitro, and nitro holds full throttle whatever the controller
        // says.
        float throttle = forcedStop ? 0 : nitro.on ? 1 : controller.throttle;
        float brake = forcedStop ? 1 : controller.brake;
        // The step that would reach maxSpeed from rest in accelTime seconds at full throttle,
        // before drag.
        float accel = maxSpeed / accelTime * Time.deltaTime;
        float top = nitro.on ? nitro.maxSpeed : maxSpeed;
        // Braking counts double and 0.1 acts as constant drag. The upper bound lets a speed above
        // top, as after nitro ends, fall by at most one accel step per frame. Example: maxSpeed
        // 120, accelTime 5 and a 0.1 s frame give accel 2.4, so full throttle adds 0.9 × 2.4 =
        // 2.16.
        speed = Mathf.Clamp(speed + (throttle - 2 * brake - 0.1f) * accel, 0, Mathf.Max(top, speed - accel));
        ToggleDrift(controller.drift);
        // Turning reaches its full rate at speed 20 and is 1.5 times faster while drifting, so a
        // stopped car cannot turn.
        transform.eulerAngles += new Vector3(0, controller.steer * steerSpeed * (isDrifting ? 1.5f : 1) * Mathf.Clamp01(speed / 20) * Time.deltaTime, 0);
        rigidbody.velocity = transform.forward * speed / 3.6f;
        // Brake lights follow the brake input, including forced stops.
        materials.ToggleLights(brake > 0);
    }

    void OnCollisionEnter (Collision collision)
    {
        float force = collision.relativeVelocity.magnitude;
        Vector3 normal = collision.contacts[0].normal;
        sounds.Crash(collision);
        CarCollider other = collision.collider.GetComponent<CarCollider>();
        if (other)
        {
            car.EnableDamageForAI();
            // Damage is 1 plus half the impact speed, rounded down, so an impact of 9 gives 5.
            car.HitReceived(1 + (int)(force / 2), Car.DamageSource.Car);
            car.CollidedWithSomething(force);
            // Car hits return early, so speed loss and wall sliding apply only to track
            // collisions.
            return;
        }
        car.HitReceived(1 + (int)(force / 2), Car.DamageSource.Track);
        // The angle comes from the dot product of normal and velocity: head-on gives 90 and a
        // glancing hit gives close to 0.
        car.WallHit(Mathf.Abs(Vector3.Dot(normal, collision.relativeVelocity.normalized)) * 90, force);
        speed /= 2;
        if (!avoidWalls) return;
        // Removes the normal part of forward, so the car turns parallel to the wall it hit.
        Vector3 along = transform.forward - normal * Vector3.Dot(transform.forward, normal);
        transform.eulerAngles = new Vector3(0, Mathf.Atan2(along.x, along.z) * Mathf.Rad2Deg, 0);
    }

    public float GetVeloFactor ()
    {
        // Above 1 whenever speed is past maxSpeed, as with a higher nitro top speed.
        return speed / maxSpeed;
    }

    public float GetDisplaySpeed ()
    {
        return speed / 1.5f;
    }

    public string GetDebugString ()
    {
        return "SPEED\n" + (int)speed + "/" + maxSpeed;
    }
}
