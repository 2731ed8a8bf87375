/*
 * Counts down once a second on a TextMesh, shows GO! after the last number, then hides itself a
 * second later.
 */
using UnityEngine;

public class RaceStartCountdown : MonoBehaviour
{
	public TextMesh display;
	private int count;

	public void Init()
	{
		gameObject.SetActive(false);
	}

	public void Play(int seconds)
	{
		count = seconds;
		gameObject.SetActive(true);
		Tick();
	}

	private void Tick()
	{
		display.text = count > 0 ? count.ToString() : "GO!";
		// The test happens before the decrement, so Play(3) shows 3, 2, 1 and then GO!.
		if (count-- > 0)
			this.Invoke(Tick, 1f);
		else
			this.Invoke(Hide, 1f);
	}

	private void Hide()
	{
		gameObject.SetActive(false);
	}
}
