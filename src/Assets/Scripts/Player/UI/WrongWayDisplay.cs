/*
 * Blinks the wrong-way text while active by switching its alpha between 1 and 0.5 every second.
 */
using UnityEngine;

public class WrongWayDisplay : MonoBehaviour
{
	public TextMesh display;
	private bool even;

	private void Start ()
	{
		this.InvokeRepeating(Tick, 1f, 1f);
	}

	private void Tick ()
	{
		Color c = display.color;
		c.a = even ? 0.5f : 1f;
		even = !even;
		display.color = c;
	}
	
	public void Toggle(bool enable)
	{
		gameObject.SetActive(enable);
	}
}
