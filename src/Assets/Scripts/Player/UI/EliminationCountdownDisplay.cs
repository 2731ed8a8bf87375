/*
 * Its only behaviour is to hide its own GameObject when Init runs.
 */
using UnityEngine;

public class EliminationCountdownDisplay : MonoBehaviour
{
	public void Init()
	{
		gameObject.SetActive(false);
	}
}
