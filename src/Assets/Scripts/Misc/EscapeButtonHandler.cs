/*
 * Routes the Escape key to the race UI when one exists, otherwise to menu back navigation.
 */
using UnityEngine;

public class EscapeButtonHandler : MonoBehaviour
{
	public static void Init()
	{
		// The handler lives under the persistent anchor, so it survives scene loads.
		CreationHelper.SpawnScriptInstance<EscapeButtonHandler>(PersistentAnchor.Get());
	}

	private void Update()
	{
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			UIControl ui = FindObjectOfType<UIControl>();
			if (ui)
				ui.EscapeAction();
			else if (MenuControl.instance)
				MenuControl.instance.GoBack();
		}
	}
}
