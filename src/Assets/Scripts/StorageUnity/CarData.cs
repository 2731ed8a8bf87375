/*
 * Holds each car's settings and saved progress in PlayerPrefs, under keys that start with the
 * car's model. DataProperty holds a table of upgrade levels, a cost per level and a wait time. It
 * stores the current level under its key and the time it becomes usable again under that key plus
 * Ready. CarData copies static settings from a template, then Refresh reads back ownership,
 * colour, hit points and four upgrade levels. It also finishes any repair whose time has passed.
 * Repairs and upgrades are timed in DataManager.Now seconds and paid in gold through PlayerData.
 */
using UnityEngine;

public enum CarStatType { HitPoints, Acceleration, MaxSpeed, NitroSpeed, NitroAmount }
public enum CarState { BeingRepaired, Repairable, Ready, Locked, Unlocked }
public enum CarDetailFlow { Garage, Race }

/// <summary>
/// Pairs a stat's current value with its maximum, as returned by GetStatData.
/// </summary>
public struct CarStatData
{
	public float value;
	public float max;

	public CarStatData(float value, float max)
	{
		this.value = value;
		this.max = max;
	}
}

/// <summary>
/// One upgradable stat. levels[i] is the stat value at level i, and costs[i] is the gold to go from
/// level i to i+1, so costs needs at least levels.Length-1 entries. time is how many seconds Delay
/// stays positive after an upgrade.
/// </summary>
[System.Serializable]
public class DataProperty
{
	public float[] levels;
	public int[] costs;
	public int time;
	/// <summary>
	/// Set only by Load, which must run before Delay or Upgrade use it.
	/// </summary>
	string key;

	/// <summary>
	/// Read from PlayerPrefs and 0 for a key never written. It must stay below levels.Length for
	/// Value to index the table.
	/// </summary>
	public int Level { get; private set; }
	public float Value { get { return levels[Level]; } }
	public float Max { get { return levels[levels.Length - 1]; } }
	public bool HasNextLevel { get { return Level < levels.Length - 1; } }
	public int NextCost { get { return costs[Level]; } }

	public float Delay
	{
		// Seconds until the Ready timestamp. A missing key reads as 0, and that or any past time
		// gives 0.
		get { return Mathf.Max(0, PlayerPrefs.GetInt(key + "Ready") - DataManager.Now); }
	}

	public void Load(string key)
	{
		this.key = key;
		Level = PlayerPrefs.GetInt(key);
	}

	public bool Upgrade()
	{
		// The checks run in this order, so gold is spent only when a next level exists and no wait
		// is running. A failed check changes nothing.
		if (!HasNextLevel || Delay > 0 || !PlayerData.TrySpendingResources(new Price { gold = NextCost }))
			return false;
		Level++;
		PlayerPrefs.SetInt(key, Level);
		// The wait starts after the level rises, so the new value applies at once while the next
		// upgrade is held back for time seconds.
		PlayerPrefs.SetInt(key + "Ready", DataManager.Now + time);
		PlayerPrefs.Save();
		return true;
	}
}

[System.Serializable]
public class DrivetrainData
{
	public DataProperty accelTime;
	public DataProperty maxSpeed;
}

[System.Serializable]
public class NitroData
{
	public DataProperty maxSpeed;
	public DataProperty tanks;
}

/// <summary>
/// Live copy of one car's data, created per template by CarDataManager.Init. The owned, new,
/// unlocked, colour and hit-point state mirrors PlayerPrefs keys built from model.
/// </summary>
public class CarData : MonoBehaviour
{
	public string model;
	public string displayName;
	public bool isOwned;
	public bool isNew;
	public int unlockLevel;
	public Price unlockCost;
	public Price buyCost;
	public int maxHitPoints;
	public int repairCost;
	public int repairTime;
	public DrivetrainData dtData;
	public NitroData nitroData;
	public Color[] colors;

	bool isUnlocked;
	int colorIndex;
	int hitPoints;

	/// <summary>
	/// Copies every setting from the template and sets hit points to full as the default for a car
	/// never saved, then Refresh lays stored progress over it. dtData and nitroData are class
	/// references, so the template and this object share the same DataProperty instances.
	/// </summary>
	public void Load(CarData data)
	{
		model = data.model;
		displayName = data.displayName;
		isOwned = data.isOwned;
		unlockLevel = data.unlockLevel;
		unlockCost = data.unlockCost;
		buyCost = data.buyCost;
		maxHitPoints = data.maxHitPoints;
		repairCost = data.repairCost;
		repairTime = data.repairTime;
		dtData = data.dtData;
		nitroData = data.nitroData;
		colors = data.colors;
		hitPoints = maxHitPoints;
		Refresh();
	}

	/// <summary>
	/// Each read falls back to the current field, so a key never written keeps the template value.
	/// colorIndex has no fallback and starts at 0.
	/// </summary>
	public void Refresh()
	{
		isOwned = PlayerPrefs.GetInt(model + "Owned", isOwned ? 1 : 0) == 1;
		isNew = PlayerPrefs.GetInt(model + "New", isNew ? 1 : 0) == 1;
		isUnlocked = PlayerPrefs.GetInt(model + "Unlocked", isUnlocked ? 1 : 0) == 1;
		colorIndex = PlayerPrefs.GetInt(model + "Color");
		hitPoints = PlayerPrefs.GetInt(model + "HitPoints", hitPoints);
		dtData.accelTime.Load(model + "Accel");
		dtData.maxSpeed.Load(model + "Speed");
		nitroData.maxSpeed.Load(model + "NitroSpeed");
		nitroData.tanks.Load(model + "Tanks");
		// A repair deadline that is set and already passed is completed here, which restores full
		// hit points.
		if (PlayerPrefs.GetInt(model + "Repair") > 0 && !HasRepairDelay())
			FinishRepair();
	}

	/// <summary>
	/// Writes only the flags, colour and hit points. Upgrade levels and repair deadlines are
	/// written by DataProperty and the repair methods.
	/// </summary>
	void Save()
	{
		PlayerPrefs.SetInt(model + "Owned", isOwned ? 1 : 0);
		PlayerPrefs.SetInt(model + "New", isNew ? 1 : 0);
		PlayerPrefs.SetInt(model + "Unlocked", isUnlocked ? 1 : 0);
		PlayerPrefs.SetInt(model + "Color", colorIndex);
		PlayerPrefs.SetInt(model + "HitPoints", hitPoints);
		PlayerPrefs.Save();
	}

	public bool IsOwned { get { return isOwned; } }
	/// <summary>
	/// Owning a car counts as unlocked even if Unlock never ran.
	/// </summary>
	public bool IsUnlocked { get { return isUnlocked || isOwned; } }

	public Color CurrentPlayerMenuColor { get { return colors[colorIndex]; } }

	public void CycleColorForward()
	{
		// Wraps around: with 4 colours, index 3 goes to 0.
		colorIndex = (colorIndex + 1) % colors.Length;
		Save();
	}

	public void SetNotNew()
	{
		isNew = false;
		Save();
	}

	public bool CanAutoUnlock(int level)
	{
		return level >= unlockLevel;
	}

	public void Unlock()
	{
		isUnlocked = true;
		Save();
	}

	/// <summary>
	/// Sets isNew as well, which stays true until SetNotNew clears it.
	/// </summary>
	public void Buy()
	{
		isOwned = true;
		isNew = true;
		Save();
	}

	public int RemainingPlayerHitpoints
	{
		get { return hitPoints; }
		set
		{
			// Every assignment is written to PlayerPrefs at once.
			hitPoints = value;
			Save();
		}
	}

	public float RepairDelay
	{
		// Seconds until the stored repair deadline, or 0 when none is stored or it has passed.
		get { return Mathf.Max(0, PlayerPrefs.GetInt(model + "Repair") - DataManager.Now); }
	}

	public float LongestUpgradeDelay
	{
		// The largest remaining wait across the four upgradable stats.
		get { return Mathf.Max(Mathf.Max(dtData.accelTime.Delay, dtData.maxSpeed.Delay), Mathf.Max(nitroData.maxSpeed.Delay, nitroData.tanks.Delay)); }
	}

	public bool HasRepairDelay()
	{
		return RepairDelay > 0;
	}

	public bool HasUpgradeDelay()
	{
		return LongestUpgradeDelay > 0;
	}

	public float GetShorterDelay()
	{
		// Returns the repair wait when a repair is running and either no upgrade wait exists or
		// the repair ends first. Otherwise it returns the longest upgrade wait, which may be 0.
		// Example: repair 40 s and upgrade 100 s gives 40, while repair 0 and upgrade 100 gives
		// 100.
		return HasRepairDelay() && (!HasUpgradeDelay() || RepairDelay < LongestUpgradeDelay) ? RepairDelay : LongestUpgradeDelay;
	}

	public bool HasAnythingToRepair()
	{
		return hitPoints < maxHitPoints;
	}

	public bool CanRepair()
	{
		return HasAnythingToRepair() && !HasRepairDelay();
	}

	public Price GetRepairPrice()
	{
		// Example: max 10, current 7 and repairCost 5 costs 15 gold.
		return new Price { gold = (maxHitPoints - hitPoints) * repairCost };
	}

	public float GetRepairTime()
	{
		// Seconds, one repairTime for each missing hit point.
		return (maxHitPoints - hitPoints) * repairTime;
	}

	public Price GetRepairSkipPrice()
	{
		// Charges twice repairCost for each repairTime block left, plus one block. With repairTime
		// 60 and 130 s left, floor(130/60)+1 = 3 blocks, costing 6 times repairCost.
		return new Price { gold = (Mathf.FloorToInt(RepairDelay / repairTime) + 1) * repairCost * 2 };
	}

	public void StartRepair()
	{
		// Pays first, and if gold is short nothing is stored. Hit points stay the same until
		// FinishRepair runs, which Refresh does once the deadline passes.
		if (PlayerData.TrySpendingResources(GetRepairPrice()))
		{
			PlayerPrefs.SetInt(model + "Repair", DataManager.Now + (int)GetRepairTime());
			PlayerPrefs.Save();
		}
	}

	public void FinishRepair()
	{
		// Clearing the deadline first keeps Refresh from finishing the same repair again.
		PlayerPrefs.SetInt(model + "Repair", 0);
		RemainingPlayerHitpoints = maxHitPoints;
	}

	int Power(float accelTime, float maxSpeed, float nitroSpeed, float tanks)
	{
		// One power score. Example: maxSpeed 120, nitroSpeed 160, 2 tanks and accelTime 5 give
		// 120+80+20+20 = 240.
		return Mathf.RoundToInt(maxSpeed + nitroSpeed / 2 + tanks * 10 + 100 / accelTime);
	}

	public int GetCurrentPower()
	{
		return Power(dtData.accelTime.Value, dtData.maxSpeed.Value, nitroData.maxSpeed.Value, nitroData.tanks.Value);
	}

	public int GetMaxPower()
	{
		// Uses each stat's top level, so this is the score once the car is fully upgraded.
		return Power(dtData.accelTime.Max, dtData.maxSpeed.Max, nitroData.maxSpeed.Max, nitroData.tanks.Max);
	}

	public CarStatData GetStatData(CarStatType type)
	{
		switch (type)
		{
		case CarStatType.Acceleration: return new CarStatData(dtData.accelTime.Value, dtData.accelTime.Max);
		case CarStatType.MaxSpeed: return new CarStatData(dtData.maxSpeed.Value, dtData.maxSpeed.Max);
		case CarStatType.NitroSpeed: return new CarStatData(nitroData.maxSpeed.Value, nitroData.maxSpeed.Max);
		case CarStatType.NitroAmount: return new CarStatData(nitroData.tanks.Value, nitroData.tanks.Max);
		// HitPoints reports maxHitPoints as both its value and its max.
		default: return new CarStatData(maxHitPoints, maxHitPoints);
		}
	}
}
