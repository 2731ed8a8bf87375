/*
 * Plays the button and bonus sounds from a prefab kept under the persistent anchor. The Instance
 * getter creates it on first use. Start records the inspector volumes as base levels and scales
 * them by Options.SoundVolume. RefreshVolumes reruns whenever the sound-volume event fires, and
 * OnDestroy unsubscribes.
 */
using UnityEngine;

public class SFXManager : MonoBehaviour
{
	private const string prefabPath = "Prefabs/SFXManager";

	private static SFXManager instance;

	public static SFXManager Instance
	{
		get
		{
			if (instance == null)
				Create();

			return instance;
		}
	}

	public static void Create()
	{
		// Replaces instance on every call; the getter calls this only while instance is null.
		instance = CreationHelper.SpawnLocal<SFXManager>(prefabPath, PersistentAnchor.Get(), Vector3.zero);
	}

	public AudioSource buttonSound;
	public float buttonVolume;
	public AudioSource bonusSound;
	public float bonusVolume;

	private void Start()
	{
		buttonVolume = buttonSound.volume;
		bonusVolume = bonusSound.volume;

		RefreshVolumes();
		
		Options.SoundVolumeChangedEvent += RefreshVolumes;
	}

	private void OnDestroy()
	{
		Options.SoundVolumeChangedEvent -= RefreshVolumes;
	}
	
	public void PlayButtonSound()
	{
		buttonSound.Play();
	}
	
	public void PlayLevelSound()
	{
	}
	
	public void PlayBonusSound()
	{
		bonusSound.Play();
	}

	private void RefreshVolumes()
	{
		buttonSound.volume = buttonVolume * Options.SoundVolume;
		bonusSound.volume = bonusVolume * Options.SoundVolume;
	}
}
