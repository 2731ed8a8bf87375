/*
 * Base class that turns each frame's touches into virtual down, drag and up calls for subclasses
 * to override.
 */
using UnityEngine;

public class MultiTouchable : MonoBehaviour
{
	public virtual void OnTouchDown(Vector2 position) { }
	public virtual void OnTouchDrag(Vector2 position) { }
	public virtual void OnTouchUp() { }

	private void Update()
	{
		foreach (Touch touch in Input.touches)
		{
			// Stationary touches raise no call, and OnTouchUp gets no position.
			if (touch.phase == TouchPhase.Began)
				OnTouchDown(touch.position);
			else if (touch.phase == TouchPhase.Moved)
				OnTouchDrag(touch.position);
			else if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
				OnTouchUp();
		}
	}
}
