/*
 * Describes timed promo packs and finds the one whose window, in seconds since first launch,
 * contains the present moment.
 */
using UnityEngine;

[System.Serializable]
public class PromoPackData
{
	public string displayName;
	public string iapId;
	public string carModel;
	public int vipAmount;
	public int cashAmount;
	public int start;
	public int duration;
}

[System.Serializable]
public class PromoPackManager
{
	public PromoPackData[] packs;

	int SinceFirstLaunch
	{
		get { return DataManager.Now - PlayerPrefs.GetInt("FirstLaunch"); }
	}

	public PromoPackData CurrentPack
	{
		// The first match wins if windows overlap. Start is inclusive and the end is exclusive.
		get { return System.Array.Find(packs, pack => pack.start <= SinceFirstLaunch && SinceFirstLaunch < pack.start + pack.duration); }
	}

	public bool IsPromoOngoing { get { return CurrentPack != null; } }

	public float TimeLeft
	{
		// Needs a current pack, and each call looks the pack up again.
		get { return CurrentPack.start + CurrentPack.duration - SinceFirstLaunch; }
	}
}
