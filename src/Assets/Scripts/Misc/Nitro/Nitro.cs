/*
 * Tracks a car's nitro supply in tank units. Boost is on while the CarController asks for nitro
 * and some fill remains, and it drains one tank every tankTime seconds. CarSounds hears when boost
 * starts and stops, and CarController's nitro state is reset when boost stops.
 */
using UnityEngine;

public class Nitro : MonoBehaviour
{
	public float maxSpeed = 150f;
	public float tankTime = 3f;
	public bool on;
	private int tanks = 1;
	private float fill = 1f;
	private CarSounds sounds;

	public int TankCount { get { return tanks; } }
	/// <summary>
	/// Fill is stored in tank units, so with 2 tanks and fill 1 this reports 0.5.
	/// </summary>
	public float FillPercent { get { return fill / tanks; } }

	private void Start()
	{
		sounds = GetComponentInChildren<CarSounds>();
	}

	public void LoadParams(NitroParams nitroParams)
	{
		maxSpeed = nitroParams.maxSpeed;
		tanks = nitroParams.tanks;
		fill = tanks;
	}

	public void RefillTanks(int count)
	{
		fill = Mathf.Min(tanks, fill + count);
	}

	public void Refill()
	{
		fill = tanks;
	}

	public string GetDebugString()
	{
		return fill.ToString("0.00") + "/" + tanks;
	}

	private void Update()
	{
		CarController controller = GetComponent<CarController>();
		// The state flips only when it differs from what is wanted, so the start and stop sounds
		// fire once per change.
		if (on != (controller.nitro && fill > 0f))
		{
			on = !on;
			if (on)
				sounds.StartNitro();
			else
			{
				sounds.StopNitro();
				controller.ResetNitro();
			}
		}
		if (on)
			fill = Mathf.Max(0f, fill - Time.deltaTime / tankTime);
	}
}
