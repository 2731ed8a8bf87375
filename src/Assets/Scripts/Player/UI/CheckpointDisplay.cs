/*
 * Shows the total checkpoint count on a TextMesh and can show or hide its own GameObject.
 */
using UnityEngine;

public class CheckpointDisplay : MonoBehaviour
{
	public TextMesh display;

	public void Init(int total)
	{
		display.text = total + " CHECKPOINTS";
	}

	public void Toggle(bool enable)
	{
		gameObject.SetActive(enable);
	}
}
