/*
 * Writes "LAP current/total" text. Init stores the total, so it must run before Set, and Hide
 * turns the display off.
 */
using UnityEngine;

public class LapDisplay : MonoBehaviour
{
	public TextMesh display;
	private int lapCount;

	public void Init(int lapCount)
	{
		this.lapCount = lapCount;
	}

	public void Hide()
	{
		gameObject.SetActive(false);
	}

	public void Set(int lap, bool animate)
	{
		display.text = "LAP " + lap + "/" + lapCount;
	}
}
