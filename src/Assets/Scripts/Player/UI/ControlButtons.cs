/*
 * Shows or hides the GameObject that holds the control buttons.
 */
using UnityEngine;

public class ControlButtons : MonoBehaviour
{
	public void Toggle(bool enable)
	{
		gameObject.SetActive(enable);
	}
}
