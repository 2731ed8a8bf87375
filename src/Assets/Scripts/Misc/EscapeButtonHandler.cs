using UnityEngine;

public class EscapeButtonHandler : MonoBehaviour
{
	public static void Init()
	{
		CreationHelper.SpawnScriptInstance<EscapeButtonHandler>(PersistentAnchor.Get());
	}

	private void Update()
	{
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			if (MenuControl.instance)
				MenuControl.instance.GoBack();
		}
	}
}
