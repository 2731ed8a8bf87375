/*
 * Sets the race clock text, and shows a best-lap readout only when canShowBestTime is set.
 */
using UnityEngine;
using MoPubLib;

public class TimeDisplay : MonoBehaviour
{
	public TextMesh timeDisplay;
	public TextMesh bestLapTimeDisplay;

	public bool canShowBestTime;

	
	public void SetTime(string timeString)
	{
		timeDisplay.text = timeString;
	}
	
	/// <summary>
	/// iTween scales the whole object up from double size over 0.5 s.
	/// </summary>
	public void SetBestTime(string timeString)
	{
		if (canShowBestTime)
		{
        	bestLapTimeDisplay.gameObject.SetActive(true);
        	bestLapTimeDisplay.text = timeString;
        	iTween.ScaleFrom(gameObject, transform.localScale * 2f, 0.5f);
		}
	}
}
