/*
 * Tracks the player's gold and level from PlayerPrefs and spends gold only when enough is held,
 * saving each change at once. Price wraps a gold amount.
 */
using UnityEngine;

[System.Serializable]
public class Price
{
	public int gold;

	public bool HasNoPrices()
	{
		// Zero or negative gold is shown as free.
		return gold <= 0;
	}

	public override string ToString()
	{
		return HasNoPrices() ? "free" : gold + " gold";
	}
}

public static class PlayerData
{
	private static int gold;
	private static int level;

	public static int Gold { get { return gold; } }
	public static int Level { get { return level; } }

	public static void Load()
	{
		gold = PlayerPrefs.GetInt("Gold");
		// Level is 1 when unset, and gold is 0.
		level = PlayerPrefs.GetInt("Level", 1);
	}

	public static bool CanSpendResources(Price price)
	{
		return gold >= price.gold;
	}

	public static bool TrySpendingResources(Price price)
	{
		if (!CanSpendResources(price))
			return false;
		AddGold(-price.gold);
		return true;
	}

	public static void AddGold(int amount)
	{
		gold += amount;
		PlayerPrefs.SetInt("Gold", gold);
		PlayerPrefs.Save();
	}
}
