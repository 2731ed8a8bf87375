/*
 * Shows the bound drivetrain's display speed as a whole number, in the unit chosen in Options when
 * SetTarget runs.
 */
using UnityEngine;

public class SpeedDisplay : MonoBehaviour
{
	public TextMesh display;
	public TextMesh unitsDisplay;
	
	private Drivetrain target;

	private bool isKMUnit = true;
	
	public void SetTarget(Drivetrain newTarget)
	{
		target = newTarget;
		isKMUnit = Options.SpeedUnits == SpeedDisplayUnits.KPH;

		unitsDisplay.text = isKMUnit ? "KMH" : "MPH";
		
		Refresh();
	}
	
	/// <summary>
	/// Example: display speed 100 gives 150 KMH, or 150/1.609 ≈ 93 MPH after truncation.
	/// </summary>
	public void Refresh()
	{
		// speed
		int speed = isKMUnit ? (int)(target.GetDisplaySpeed() * 1.5f) : (int)(target.GetDisplaySpeed() * 1.5f/1.609f);
		
		display.text = speed.ToString();
	}
}
