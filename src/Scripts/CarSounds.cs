/*
 * Mixes a car's engine, idle, brake, skid, crash and nitro sounds. Each frame it reads speed from
 * the parent's Drivetrain and throttle and brake from its CarController, and sets volumes and
 * pitches from them. Crashes pick a high or low clip by impact strength. The component follows the
 * game's pause and resume events until it is destroyed.
 */
using UnityEngine;

public class CarSounds : MonoBehaviour 
{
	public CarSoundSource engineSource;
	public float engineThrottlePitchFactor = 1;

	public CarSoundSource engineIdleSource;
	public float engineNoThrottlePitchFactor = 1;

	public CarSoundSource brakeSource;
	
	public CarSoundSource skidSource;
	float skidVolume;
	
	public CarSoundSource crashHighSource;
	public CarSoundSource crashLowSource;
	
	float volumeFactor;
	
	Drivetrain drivetrain;

	CarController carController;

	public CarNitroSoundSource nitroSource;
	
	Transform parent;
	
	void Start ()
	{
		parent = transform.parent;
		carController = parent.GetComponent<CarController>();
		drivetrain = parent.GetComponent<Drivetrain>();
		// Without a drivetrain Update never runs, since it needs the speed factor.
		if (!drivetrain) enabled = false;
		SetSkidVolume(0);
		skidSource.Play();
		// The engine loops start two seconds after Start.
		this.Invoke(StartEngine, 2);

        // The events are static, so OnDestroy must unsubscribe to drop references to this object.
        GameController.RaceResumedEvent += Resumed;
        GameController.RacePausedEvent += Paused;
	}

	void StartEngine ()
	{
		engineSource.Play();
		engineIdleSource.Play();
	}
	
	public void SetSkidVolume (float volume)
	{
		if (volume > 0.2f)
		{
			// Maps inputs 0.2–1 onto 0–1, so 0.6 becomes 0.5. Anything at or below 0.2 is silent.
			skidVolume = (volume - 0.2f) / 0.8f;
		}
		else
			skidVolume = 0;
	}

	void Update ()
	{
		if (!carController)
		{
			// Looks up the controller again while none is present, because a controller can be
			// removed and a new one added later.
			carController = parent.GetComponent<CarController>();
		}
		float vf = Mathf.Abs(drivetrain.GetVeloFactor());
		// A two-part curve that meets at 0.25 when the input is 0.75. It stays quiet at low speed
		// and then rises steeply: an input of 1 gives 1, and 0.9 gives 0.7.
		if (vf <= 0.75f)
		{
			vf /= 3;
		}
		else
		{
			vf = 3 * vf - 2;
		}
		
		// At 0 the factor is 0.25, at 1 it is 1, and at 0.7 it is 0.775.
		float scaleFactor = Mathf.Abs(vf) * 0.75f + 0.25f;
		
		// Throttle minus brake drives the engine and idle in opposite directions. At full throttle
		// the engine is loud and the idle is silent. With no throttle the idle is at the full
		// scale factor.
		float tb = carController.throttle - carController.brake;
		brakeSource.Volume = Mathf.Clamp01(carController.brake * scaleFactor * 0.1f);
		engineSource.Volume = Mathf.Clamp01(tb * scaleFactor + 0.2f  * scaleFactor);
		engineSource.Pitch = (0.6f + engineThrottlePitchFactor * scaleFactor) / 1.3f;
		engineIdleSource.Volume = Mathf.Clamp01((1 - tb) * scaleFactor);
		engineIdleSource.Pitch = (0.6f + engineNoThrottlePitchFactor * scaleFactor) / 1.3f;
		skidSource.Volume = skidVolume * scaleFactor;
	}
	
	public void Crash (Collision collInfo)
	{
		// A relative speed of 10 or more gives the full speed factor.
		volumeFactor = Mathf.Clamp01(collInfo.relativeVelocity.magnitude * 0.1f);
		// The speed factor is weighted by how directly the impact meets the contact normal:
		// head-on hits are loud and glancing ones are quiet. For speed 15 and alignment 0.95 the
		// result is 0.95, which plays the high crash.
		volumeFactor *= Mathf.Clamp01(Mathf.Abs(Vector3.Dot(collInfo.relativeVelocity.normalized, collInfo.contacts[0].normal)));
		volumeFactor = Mathf.Clamp01(volumeFactor);
		// When the high clip is already playing, even a strong hit falls through to the low clip.
		if (volumeFactor > 0.9f && !crashHighSource.IsPlaying)
		{
			crashHighSource.Volume = volumeFactor;
			crashHighSource.Play();		
		}
		else if (!crashLowSource.IsPlaying)
		{	
			crashLowSource.Volume = volumeFactor;
			crashLowSource.Play();
		}
	}
	public void Scrape (Collision collInfo)
	{
	}
	public void StopScrape ()
	{
	}
	
	public void StartNitro ()
	{
		nitroSource.StartNitro();
	}
	
	public void StopNitro ()
	{
		nitroSource.StopNitro();
	}
	
	float SetScrapeNoiseVolume (Collision collInfo, float factor = 1)
	{
		float spd = collInfo.relativeVelocity.magnitude / factor;
		float perpendicularFactor = 0;
		if (collInfo.contacts.Length > 0)
		{
			// One minus the alignment, so sliding contacts score high and head-on contacts score
			// near zero. With no contacts the factor stays 0.
			perpendicularFactor = 1 - Mathf.Abs(Vector3.Dot(collInfo.contacts[0].normal, collInfo.relativeVelocity.normalized));
		}
		float volume = Mathf.Clamp01(spd * perpendicularFactor);
		return volume;
	}

    void Paused()
    {
        engineSource.Pause();
        engineIdleSource.Pause();
        brakeSource.Pause();
        skidSource.Pause();
        crashHighSource.Pause();
        crashLowSource.Pause();
        nitroSource.Pause();
    }

    void Resumed()
    {
        engineSource.Resume();
        engineIdleSource.Resume();
        brakeSource.Resume();
        skidSource.Resume();
        crashHighSource.Resume();
        crashLowSource.Resume();
        nitroSource.Resume();
    }

    void OnDestroy()
    {
        GameController.RaceResumedEvent -= Resumed;
        GameController.RacePausedEvent -= Paused;
    }
}
