/*
 * Forwards Unity's application pause, focus and quit callbacks to static events, so listeners
 * subscribe without holding a reference to the dispatcher. Create spawns a single instance under
 * the persistent anchor and returns early if one already exists. Each callback raises only the
 * event that has subscribers; the null checks skip events with no listeners.
 */
using UnityEngine;

public class AppStateEventDispatcher : MonoBehaviour
{
	private static AppStateEventDispatcher instance;
	
	public static event System.Action WillPause;
	public static event System.Action WillResume;
	public static event System.Action WillLoseFocus;
	public static event System.Action WillRegainFocus;
	public static event System.Action WillQuit;
	
	public static void Create()
	{
		if (instance) return;
		
		instance = CreationHelper.SpawnScriptInstance<AppStateEventDispatcher>(
			PersistentAnchor.Get());
	}
	
	private void OnApplicationPause(bool paused)
	{
		if (paused)
		{
			if (WillPause != null)
				WillPause();
		}
		else
		{
			if (WillResume != null)
				WillResume();
		}
	}
	
	private void OnApplicationFocus(bool regainedFocus)
	{
		if (regainedFocus)
		{
			if (WillRegainFocus != null)
				WillRegainFocus();
		}
		else
		{
			if (WillLoseFocus != null)
				WillLoseFocus();
		}
	}
	
	private void OnApplicationQuit()
	{
		if (WillQuit != null)
			WillQuit();
	}
	
	private string GetTag()
	{
		return "[AppStateDispatcher] ";
	}
}
