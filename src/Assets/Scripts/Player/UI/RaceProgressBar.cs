/*
 * Creates one child marker per racer and moves each along local X to length times that racer's
 * fraction of the whole race.
 */
using UnityEngine;

public class RaceProgressBar : MonoBehaviour
{
	public float length = 10f;
	private Transform[] markers;

	private void Start()
	{
		markers = new Transform[TrackController.instance.racerCount];
		for (int i = 0; i < markers.Length; i++)
		{
			markers[i] = new GameObject("Racer" + i).transform;
			markers[i].parent = transform;
		}
	}

	private void Update()
	{
		for (int i = 0; i < markers.Length; i++)
			if (markers[i])
				markers[i].SetLocalPositionX(length * TrackController.instance.GetRacerProgress(i));
	}

	public void RemoveRacer(int racerID)
	{
		Destroy(markers[racerID].gameObject);
	}
}
