/*
 * Holds chapter, game mode and map assets with their unlock and cooldown state. ChapterDataManager
 * indexes the chapters. A chapter's Refresh has each game mode reload its own unlock flag and its
 * maps' flags from PlayerPrefs keys named after each asset, keeping the asset's value when no key
 * exists. MapData times a cooldown against DataManager.Now and saves its unlock flag.
 */
using UnityEngine;

[System.Serializable]
public class ChapterDataManager
{
	public ChapterData[] chapters;

	public int Count { get { return chapters.Length; } }
	public ChapterData this[int index] { get { return chapters[index]; } }
}

public class ChapterData : ScriptableObject
{
	public string displayName;
	public GameModeData[] gameModes;

	public int ModeCount { get { return gameModes.Length; } }

	public void Refresh()
	{
		foreach (GameModeData mode in gameModes)
			mode.Load();
	}
}

public class GameModeData : ScriptableObject
{
	public string displayName;
	public bool isUnlocked;
	public Price costToUnlock;
	public MapData[] maps;

	public int MapCount { get { return maps.Length; } }

	public void Load()
	{
		isUnlocked = PlayerPrefs.GetInt(name + "Unlocked", isUnlocked ? 1 : 0) == 1;
		foreach (MapData map in maps)
			map.isUnlocked = PlayerPrefs.GetInt(map.name + "Unlocked", map.isUnlocked ? 1 : 0) == 1;
	}

	public void Unlock()
	{
		isUnlocked = true;
		PlayerPrefs.SetInt(name + "Unlocked", 1);
		PlayerPrefs.Save();
	}
}

public class MapData : ScriptableObject
{
	public string displayName;
	public bool isUnlocked;
	public Price costToUnlock;
	public Price costToSkipDelay;
	public int cooldown;
	public int requiredPower;
	public int[] rewards;
	public int laps;

	public float CooldownLeft
	{
		// Seconds until the stored cooldown end, or 0 when none is stored or it has passed.
		get { return Mathf.Max(0, PlayerPrefs.GetInt(name + "Cooldown") - DataManager.Now); }
	}

	public bool HasCooldown { get { return CooldownLeft > 0; } }

	public void Unlock()
	{
		isUnlocked = true;
		Save();
	}

	public void StartCooldown()
	{
		// Save also rewrites the unlock flag as it flushes PlayerPrefs.
		PlayerPrefs.SetInt(name + "Cooldown", DataManager.Now + cooldown);
		Save();
	}

	public void ClearCooldown()
	{
		// Unlike StartCooldown, this does not call Save itself.
		PlayerPrefs.SetInt(name + "Cooldown", 0);
	}

	public void Save()
	{
		PlayerPrefs.SetInt(name + "Unlocked", isUnlocked ? 1 : 0);
		PlayerPrefs.Save();
	}
}
