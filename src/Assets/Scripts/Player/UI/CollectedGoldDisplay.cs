/*
 * Keeps a running gold total and rewrites a TextMesh each time gold is added.
 */
using UnityEngine;

public class CollectedGoldDisplay : MonoBehaviour
{
	public TextMesh display;
	private int collected;

	public void Refresh()
	{
		display.text = collected.ToString();
	}

	public void AddCollected(int gold)
	{
		collected += gold;
		Refresh();
	}
}
