/*
 * Sequences the nitro sound from three fading sources: a start clip, a looping idle and an end
 * clip. Starting crossfades from start into idle near the end of the start clip. Stopping fades
 * out whatever is playing and fades in the end clip.
 */
using UnityEngine;

public class CarNitroSoundSource : MonoBehaviour 
{
	public CarSoundFadingSource start;
	public CarSoundFadingSource idle;
	public CarSoundFadingSource end;

	float currentIdleTime;
	float currentFadeTime;

	bool isStarted;

	public bool debugStart;

	public void StartNitro () 
	{
		start.Volume = 0;
		idle.Volume = 0;
		end.Volume = 0;
		start.FadePlay();
		CancelInvoke();
		// With a 4 s start clip, idle fades in at 2.5 s and start fades out at 3.5 s, so the two
		// overlap for a second.
		this.Invoke(FadeOutStart, start.ClipLength - 0.5f);
		this.Invoke(FadeInIdle, start.ClipLength - 1.5f);
	}

	void FadeOutStart ()
	{
		start.FadeStop();
	}
	
	void FadeInIdle ()
	{
		idle.FadePlay();
	}

	void FadeOutIdle ()
	{
		idle.FadeStop();
	}

	void FadeInEnd ()
	{
		end.FadePlay();
	}
	
	public void StopNitro () 
	{
		CancelInvoke();
		if (start.IsPlaying)
			start.FadeStop();       
		if (idle.IsPlaying)
			this.Invoke(FadeOutIdle, 1f);
		FadeInEnd();
	}

    public void Pause()
    {
        start.Pause();
        idle.Pause();
        end.Pause();
    }

    public void Resume()
    {
        start.Resume();
        idle.Resume();
        end.Resume();
    }
}
