/*
 * Adds linear volume fades to a car sound source. FadePlay ramps from the current volume up to 1.
 * FadeStop ramps down to 0 and then stops the clip. The component enables itself while fading and
 * disables itself when done.
 */
using UnityEngine;

public class CarSoundFadingSource : CarSoundSource 
{
	public float fadeInTime = 1;
	public float fadeOutTime = 1;

	State state;
	
	/// <summary>
	/// The volume when the fade began, read back from the AudioSource.
	/// </summary>
	float fadeStartVolume;
	
	/// <summary>
	/// Seconds left in the current fade.
	/// </summary>
	float currentFade;
	float currentVolumeFactor;
	
	public void FadePlay ()
	{
		fadeStartVolume = Volume;
		state = State.FadingIn;
		
		currentFade = fadeInTime;
		
		Play();
		enabled = true;
	}

	public void FadeStop ()
	{
		fadeStartVolume = Volume;
		state = State.FadingOut;
		
		currentFade = fadeOutTime;
		
		enabled = true;
	}

	void Update ()
	{
		switch (state)
		{
		case State.FadingIn:
			currentFade -= Time.deltaTime;
			// Linear ramp from the start volume to 1. Starting at 0.2 with a 1 s fade, halfway
			// gives 0.5 × 0.8 + 0.2 = 0.6.
			Volume = (1 - currentFade / fadeInTime) * (1 - fadeStartVolume) + fadeStartVolume;
			if (currentFade <= 0)
			{
				currentFade = 0;
				FadeFinished();
			}
			break;
		case State.FadingOut:
			currentFade -= Time.deltaTime;
			// Linear ramp to 0. Starting at 0.8, after a quarter of the fade the volume is 0.8 −
			// 0.25 × 0.8 = 0.6.
			Volume = fadeStartVolume - (1 - currentFade / fadeOutTime) * fadeStartVolume;
			if (currentFade <= 0)
			{
				currentFade = 0;
				FadeFinished();

			}
			break;
		default:
			// With no fade running, Update only switches the component off.
			FadeFinished();
			break;
		}
	}

	void FadeFinished ()
	{
		// The playing clip is only stopped when a fade-out ends, so a finished fade-in keeps
		// playing.
		enabled = false;
		if (state == State.FadingOut)
			Stop();
		state = State.Ready;
	}

	enum State
	{
		Ready, FadingIn, FadingOut
	}
}
