/*
 * Turns the vertical drag of the first touch into brake or nitro flags. The drag is measured in
 * fractions of screen height. Flags latch until every touch lifts; example: on a 1000-pixel
 * screen, +250 gives 0.25 > 0.2, so brake.
 */
using UnityEngine;

public class SwipeControl : MultiTouchable
{
	private int touchCount = 0;
	
	private float initCoord;
	public float treshold = 0.2f;
	public bool brake = false;
	public bool nitro = false;
	private float coordFactor;
	
	private void Awake()
	{
		coordFactor = Screen.height;
	}
	
	private void Start()
	{
	}

	public override void OnTouchDown (Vector2 position)
	{
		touchCount++;
		
		if(touchCount == 1)
		{
			initCoord = position.y;
		}
	}

	public override void OnTouchDrag (Vector2 position)
	{
		if(!brake && !nitro)
		{
			float coord = (position.y - initCoord)/coordFactor;
			
			if (coord>treshold) brake = true;
			else if (coord<-treshold) nitro = true;
		}
	}

	public override void OnTouchUp ()
	{
		touchCount--;
		
		if (touchCount == 0)
		{
			brake = false;
			nitro = false;
		}
	}
}
