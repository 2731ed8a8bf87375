/*
 * Shows a car's current and maximum hit points as text, so SetTarget must run before Refresh.
 */
using UnityEngine;

public class HitpointDisplay : MonoBehaviour
{
	public TextMesh display;
	private Car target;

	public void SetTarget(Car target)
	{
		this.target = target;
	}

	public void Refresh()
	{
		display.text = target.hitPoints + "/" + target.maxHitPoints;
	}
}
