/*
 * Holds a car's runtime state: id, player flag, hit points and damage rules. It forwards setup,
 * resets, nitro refills and control toggles to the Drivetrain and Nitro components, and turns
 * impacts into camera shake through FollowCamera. Init must run before any method that uses the
 * cached components.
 */
using UnityEngine;

public class Car : MonoBehaviour 
{
    public int maxHitPoints = 10;
    Drivetrain dt;
    Nitro nitro;
    Wheels wheels;
    CarMaterials carMaterials;

    // RuntimeParams
    public int id;
    public RacePlayerData racer;
    public bool isPlayer;
    /// <summary>
    /// Off by default, so AI cars ignore track and obstacle damage except during
    /// EnableDamageForAI's two-second window.
    /// </summary>
    bool aiDamageEnabled = false;
    public int hitPoints;
    public bool skidsEnabled;
    public Transform cameraLookPoint;
    /// <summary>
    /// Set on any hit that passes the early checks, even if no points are removed.
    /// </summary>
    public bool hasReceivedAnyDamage;

    public bool canReceiveDamage = true;
    
	public void Init (int id, bool isPlayer, string playerName) 
	{
        dt = GetComponent<Drivetrain>();
        nitro = GetComponent<Nitro>();
        wheels = GetComponent<Wheels>();
        carMaterials = GetComponent<CarMaterials>();

        this.id = id;
        this.isPlayer = isPlayer;
        // Only the player car leaves skid marks.
        wheels.ToggleSkids(isPlayer);
        // Players are named "CarPlayer (name)" and AI cars "CarAI" plus their id, such as "CarAI3
        // (name)".
        name = (isPlayer ? "CarPlayer" : "CarAI" + id) + " (" + playerName + ")";
        hitPoints = maxHitPoints;
        dt.Init();
        if (isPlayer) dt.ApplyPlayerMassHack();
	}

    public void LoadParams(CarParams carParams)
    {
        // Both the current and the maximum hit points come from the saved params, replacing the
        // values set in Init.
        hitPoints = carParams.currentHitPoints;
        maxHitPoints = carParams.hitPoints;
        if(carMaterials) carMaterials.SetColor(carParams.color);
        dt.LoadParams(carParams.dtParams);
        nitro.LoadParams(carParams.nitroParams);
    }

    public void WallHit (float angle, float speed)
    {
        float absAngle = Mathf.Abs(angle);
        if (absAngle > 3f)
        {
            // Angles and speeds are clamped before scaling. For angle 8 and speed 10 the force is
            // 0.8 × 0.5 = 0.4. Any negative angle clamps to 5, which gives 0.5 for that factor.
            float shakeForce = (Mathf.Clamp(angle, 5f, 10f) / 10f) * (Mathf.Clamp(speed, 5f, 20f) / 20f);
            FollowCamera.instance.ShakeForTarget(id, shakeForce);
        }
    }

    public void CarLanded(float timeAirborne)
    {
        // Airtime is clamped to 0.1–2 s and then halved, so the shake is 0.05–1.
        FollowCamera.instance.ShakeForTarget(id, Mathf.Clamp(timeAirborne, 0.1f, 2f) * 0.5f);
    }

    public void CollidedWithSomething(float magnitude)
    {
        FollowCamera.instance.ShakeForTarget(id, Mathf.Clamp(magnitude, 0f, 30f));
    }

    public enum DamageSource
    {
        Track,
        Car,
        ObstacleCar
    }
    public void HitReceived (int damage, DamageSource source) {
        // Once hit points reach zero further hits are ignored, so CarDestroyed is reported only
        // once per life.
        if (hitPoints <= 0 || !canReceiveDamage) return;
        hasReceivedAnyDamage = true;
        // Players always take damage. AI cars take damage from other cars, or from any source
        // while the AI damage window is open.
        if (isPlayer || source == DamageSource.Car || aiDamageEnabled){
            hitPoints -= damage;
        }
        if (hitPoints <= 0){
            hitPoints = 0;
            GameController.instance.CarDestroyed(this);
            return;
        }
    }

    public void EnableDamageForAI()
    {
        if (isPlayer) return;
        aiDamageEnabled = true;
        // Each call restarts the two-second window through Reinvoke.
        this.Reinvoke(DisableDamageForAI, 2f);
    }
    public void DisableDamageForAI ()
    {
        aiDamageEnabled = false;
    }

    public void HealPerc (float percentage)
    {
        // The amount is cut down to a whole number. For example, 0.25 × 10 max gives 2 points, not
        // 2.5.
        hitPoints += (int)(percentage * maxHitPoints);
        if (hitPoints > maxHitPoints) hitPoints = maxHitPoints;
    }
    
    public void HealPoints (int points)
    {
        hitPoints += points;
        if (hitPoints > maxHitPoints) hitPoints = maxHitPoints;
    }

    public void Heal ()
    {
        hitPoints = maxHitPoints;
    }

    public void RefillNitro (int tanks)
    {
        nitro.RefillTanks(tanks);
    }
    
    public void TogglePlayerControlled () 
    {
        TogglePlayerControlled(!isPlayer);
    }
    
    public void TogglePlayerControlled (bool shouldBePlayer) 
    {
        // Only acts when the requested state differs from the current one.
        if ((shouldBePlayer && !isPlayer) || (!shouldBePlayer && isPlayer))
        {
            dt.TogglePlayer(shouldBePlayer);
            isPlayer = shouldBePlayer;
        }
    }

    public void ToggleInput(bool enable)
    {
        dt.ToggleController(enable);
    }

    public void ToggleForceStop(bool enable)
    {
        dt.forcedStop = enable;
    }

    public void ResetMe ()
    {
        GameController.instance.ResetCar(id);
    }

    public void Reset (Transform point, bool withSpeed = true, bool keepSpeed = false)
    {
        dt.Reset(point, withSpeed, keepSpeed);
    }

    public string GetDebugString ()
    {
        return hitPoints + "/" + maxHitPoints;
    }

    Vector3 savedVelocity;

    /// <summary>
    /// Disables driving and applies a 3-unit velocity kick from the car's own position with an
    /// upward modifier of 2. The radius of 0 applies the full force.
    /// </summary>
    public void Explode ()
    {
        dt.enabled = false;
        Rigidbody rb = rigidbody;
        float r = 3;
        float upward = 2;
        rb.AddExplosionForce(r, transform.position, 0, upward, ForceMode.VelocityChange);
        rb.useGravity = true;
    }
    
    public void Resume ()
    {
        // Restores the velocity Stop saved, so Stop must have run first.
        rigidbody.isKinematic = false;
        rigidbody.velocity = savedVelocity;
        dt.enabled = true;
    }

    public void Stop ()
    {
        savedVelocity = rigidbody.velocity;
        rigidbody.isKinematic = true;
        dt.enabled = false;
    }
}
