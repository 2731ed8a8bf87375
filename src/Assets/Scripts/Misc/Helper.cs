/*
 * Formats ordinals, spawns prefabs or script objects under a parent, and keeps one anchor
 * transform that survives scene loads.
 */
using UnityEngine;

public static class Helper
{
	public static string IntToOrdinal(int number)
	{
		// 11, 12 and 13 in each hundred take "th": 112 gives "112th", while 21 gives "21st" and
		// 102 gives "102nd".
		if (number % 100 >= 11 && number % 100 <= 13)
			return number + "th";

		switch (number % 10)
		{
		case 1: return number + "st";
		case 2: return number + "nd";
		case 3: return number + "rd";
		default: return number + "th";
		}
	}
}

public static class CreationHelper
{
	public static T SpawnLocal<T>(string prefabPath, Transform parent, Vector3 localPosition) where T : Component
	{
		GameObject go = (GameObject)Object.Instantiate(Resources.Load<GameObject>(prefabPath));
		go.transform.parent = parent;
		go.transform.localPosition = localPosition;
		// T is added when the prefab lacks it.
		return go.GetOrAddComponent<T>();
	}

	public static T SpawnScriptInstance<T>(Transform parent) where T : Component
	{
		GameObject go = new GameObject(typeof(T).Name);
		go.transform.parent = parent;
		return go.AddComponent<T>();
	}
}

public static class PersistentAnchor
{
	private static Transform anchor;

	public static Transform Get()
	{
		// This is also true after the anchor's object was destroyed, which recreates it.
		if (!anchor)
		{
			GameObject go = new GameObject("PersistentAnchor");
			Object.DontDestroyOnLoad(go);
			anchor = go.transform;
		}
		return anchor;
	}
}
