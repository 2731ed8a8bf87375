/*
 * Wraps an AudioSource with volume scaled by the source's own inspector volume and the global
 * sound option. Pause remembers whether the source was playing, so Resume restarts only the
 * sources that were playing.
 */
using UnityEngine;

public class CarSoundSource : MonoBehaviour 
{
	public AudioSource source;
	
	/// <summary>
	/// The AudioSource's inspector volume, captured in Awake and used as the full-volume level.
	/// </summary>
	float baseVolume = 1;

    bool isPaused;

	void Awake ()
	{
		if (source == null)
			source = GetComponent<AudioSource>();
		baseVolume = source.volume;
	}

	public float Volume {
		get { return source.volume; }
		// For example, base 0.5, value 1 and option 0.8 give 0.4. The getter returns the
		// already-scaled AudioSource volume.
		set { source.volume = Mathf.Clamp01(baseVolume * value * Options.SoundVolume); }
	}

	public bool Looping {
		get { return source.loop; }
		set { source.loop = value; }
	}

	public float Pitch {
		get { return source.pitch; }
		set { source.pitch = value; }
	}
	
	public bool IsPlaying { get { return source.isPlaying; } }

	public float ClipLength { get { return source.clip.length; }}

	public void Play () {
		source.Play();
		isPaused = false;
	}

	public void Pause()
	{
		// Must be read before pausing, because isPlaying turns false once the source is paused.
		isPaused = source.isPlaying;
		source.Pause();
	}

	public void Resume ()
	{
		if(isPaused) source.Play();
	}

	public void Stop () {
		source.Stop();
	}

}
