/*
 * Shows the race position as an ordinal. When the position changes, the text pops to 1.5 times its
 * size and eases back over half a second. Set enables the component and Update disables it when
 * the animation ends, so Update only runs while animating.
 */
using UnityEngine;

public class PositionDisplay : MonoBehaviour
{
	public TextMesh display;
	
	private Vector3 baseScale;
	private Vector3 fromScale;
	
	/// <summary>
	/// -1 matches no real position, so the first Set always updates the text.
	/// </summary>
	private int currentPosition = -1;
	private float currentTime;
	private float time = 0.5f;

	
	public void Init(int positionCount)
	{
		baseScale = transform.localScale;
		fromScale = baseScale * 1.5f;
		
		display.text = Helper.IntToOrdinal(positionCount);
	}
	
	public void Set(int position)
	{
		if (currentPosition != position)
		{
			currentPosition = position;
			// position is zero-based, so position 0 is passed to IntToOrdinal as 1.
			display.text = Helper.IntToOrdinal(currentPosition + 1);
			
			transform.localScale = fromScale;
			currentTime = 0f;
			
			enabled = true;
		}
	}

	public void Toggle(bool enable)
	{
		gameObject.SetActive(enable);
	}
	
	
	
	private void Update()
	{
		if (currentTime < time)
		{
			// With baseScale 1, the eased factor runs from 1.5 at t=0 to 1 at t=1.
			transform.localScale = baseScale * easeInSine(fromScale.x, baseScale.x, currentTime/time);
			currentTime += Time.deltaTime;
		}
		else
		{
			transform.localScale = baseScale;
			enabled = false;
		}
	}
	
	float easeInBack(float start, float end, float value)
	{
		end -= start;
		value /= 1;
		float s = 1.70158f;
		
		return end * value * value * ((s + 1) * value - s) + start;
	}
	
	float easeInCirc (float start, float end, float value)
	{
		end -= start;
		return -end * (Mathf.Sqrt(1 - value * value) - 1f) + start;
	}
	
	float easeInSine (float start, float end, float value)
	{
		end -= start;
		return -end * Mathf.Cos(value/1 * (Mathf.PI/2f)) + end + start;
	}
}
