/*
 * Loads game configuration from the data text asset as JSON into a static DataManager, and writes
 * starting gold and level on first launch. It turns car templates into persistent CarData objects
 * and refreshes chapter unlock state. CarDataManager also finds cars by model and remembers the
 * last chosen car by its array index.
 */
using UnityEngine;

[System.Serializable]
public class DataManager
{
	public static DataManager Instance;

	public int startingGold;
	public int startingLevel;
	public CarDataManager carDataManager;
	public ChapterDataManager chapterDataManager;
	public PromoPackManager promoPackManager;
	public MapData currentMap;

	public static int Now
	{
		// Whole seconds from the Unix epoch to the local clock time. Every cooldown, delay and
		// promo window is compared against this clock.
		get { return (int)(System.DateTime.Now - new System.DateTime(1970, 1, 1)).TotalSeconds; }
	}

	public static void Init()
	{
		Instance = JsonUtility.FromJson<DataManager>(Resources.Load<TextAsset>("data").text);
		// The FirstLaunch key marks that starting values were written, and it also stores the
		// launch time that promo packs measure from.
		if (!PlayerPrefs.HasKey("FirstLaunch"))
		{
			PlayerPrefs.SetInt("FirstLaunch", Now);
			PlayerPrefs.SetInt("Gold", Instance.startingGold);
			PlayerPrefs.SetInt("Level", Instance.startingLevel);
			PlayerPrefs.Save();
			PlayerData.Load();
		}
		Instance.carDataManager.Init();
		for (int i = 0; i < Instance.chapterDataManager.Count; i++)
			Instance.chapterDataManager[i].Refresh();
	}
}

[System.Serializable]
public class CarDataManager
{
	public CarData[] datas;

	public int Count { get { return datas.Length; } }
	public CarData this[int index] { get { return datas[index]; } }

	public void Init()
	{
		for (int i = 0; i < datas.Length; i++)
		{
			// Each template is replaced in the array by a live component under PersistentAnchor,
			// so later lookups return the loaded copies.
			CarData car = new GameObject(datas[i].model).AddComponent<CarData>();
			car.transform.parent = PersistentAnchor.Get();
			car.Load(datas[i]);
			datas[i] = car;
		}
	}

	public CarData FindCarByModel(string model)
	{
		return System.Array.Find(datas, car => car.model == model);
	}

	public CarData LastChosen
	{
		get
		{
			int index = PlayerPrefs.GetInt("LastChosen", -1);
			// With no stored choice, returns the first owned car, which is null if none is owned.
			return index < 0 ? System.Array.Find(datas, car => car.isOwned) : datas[index];
		}
		set
		{
			// Stores the array index, so it stays right only while datas keeps its order. A car
			// not in the array stores -1, which reads back as no choice.
			PlayerPrefs.SetInt("LastChosen", System.Array.IndexOf(datas, value));
			PlayerPrefs.Save();
		}
	}
}
