/*
 * Keeps sound volume and speed units in static fields backed by PlayerPrefs. Load must run to pick
 * up saved values, and changing the volume raises SoundVolumeChangedEvent.
 */
using UnityEngine;

public enum SpeedDisplayUnits { KPH, MPH }

public static class Options
{
	public static event System.Action SoundVolumeChangedEvent;

	private static float soundVolume = 1f;
	private static SpeedDisplayUnits speedUnits;

	public static void Load()
	{
		soundVolume = PlayerPrefs.GetFloat("SoundVolume", 1f);
		// A missing key gives 0, which is KPH.
		speedUnits = (SpeedDisplayUnits)PlayerPrefs.GetInt("SpeedUnits");
	}

	public static float SoundVolume
	{
		get { return soundVolume; }
		set
		{
			soundVolume = value;
			PlayerPrefs.SetFloat("SoundVolume", value);
			if (SoundVolumeChangedEvent != null)
				SoundVolumeChangedEvent();
		}
	}

	public static SpeedDisplayUnits SpeedUnits
	{
		get { return speedUnits; }
		set
		{
			speedUnits = value;
			PlayerPrefs.SetInt("SpeedUnits", (int)value);
		}
	}
}
