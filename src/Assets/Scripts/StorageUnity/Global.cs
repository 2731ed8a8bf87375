/*
 * Holds the run-wide game counters and the one-time startup sequence. Only the session count is
 * persisted, under the GameSession key in PlayerPrefs. The game count, win balance and streak live
 * only in memory for the current run. Init and LateInit each run their body once, guarded by their
 * own flags.
 */
using UnityEngine;

/// <summary>
/// Global class containing all main references to all classes
/// </summary>
public static class Global
{
	private static bool initialized = false; // did initialize once
	private static bool lateInitialized = false;

	private static int session = 0;
	private static int gameCounter = 0;
	private static int gameBalance = 0;
    private static int wonInARow = 0;

    private static bool sessionIncremented = false;
    public static int Session
    {
        get
        {

        	// Re-read from PlayerPrefs on every access, so it reflects whatever AddSession last
        	// saved.
        	session = CheckSession();

        	return session;

        }
    }

    public static int GameCounter
    {
        get
        {
            return gameCounter;
        }
    }

    public static int GameBalance
    {
        get
        {
            return gameBalance;
        }
    }

    public static int WonInARow
    {
        get
        {
            return wonInARow;
        }
    }

    private static int CheckSession()
    {
        if (PlayerPrefs.HasKey("GameSession"))
            return PlayerPrefs.GetInt("GameSession");
        return 0;
    }

    public static int AddSession(bool debug = false)
    {

        // Example: with 4 stored, the first call saves 5 and returns it. Later calls return 5
        // unchanged unless debug forces another increment.
        if (!sessionIncremented || debug)
        {
        	session = CheckSession();
        	session++;

	        PlayerPrefs.SetInt("GameSession", session);
	        PlayerPrefs.Save();

	        sessionIncremented = true;
	        
        }

        return session;
    }
    
    public static int AddGameCount()
    {
        gameCounter++;
        return gameCounter;
    }

    /// <summary>
    /// A win also extends the win streak.
    /// </summary>
    public static int AddGameBalance()
    {
    	AddWonInARow();
    	
        gameBalance++;
        return gameBalance;
    }

    /// <summary>
    /// A loss ends the streak, and the balance never goes below zero: at 0 it stays 0.
    /// </summary>
    public static int RemoveGameBalance()
    {
    	EndWonInARowStreak();
    	
        gameBalance--;
        if (gameBalance < 0) gameBalance = 0;
        return gameBalance;
    }

    public static int AddWonInARow()
    {
        wonInARow++;
        return wonInARow;
    }

    public static void EndWonInARowStreak()
    {
        wonInARow = 0;
    }

	/// <summary>
	/// The dispatcher created here raises the app-state events that Notifications subscribes to
	/// during LateInit.
	/// </summary>
	public static void Init()
	{
		if(!initialized)
		{
			EscapeButtonHandler.Init();

			Options.Load();
			PlayerData.Load();
			
			MIVEFEN.Ads.AdManagerBase<AdManager>.Instance.Init();
			
			DataManager.Init();
			StoreManager.Init();
			AppStateEventDispatcher.Create();

			initialized = true;
		}
	}

	public static void LateInit()
	{
		if (!lateInitialized)
		{
			SFXManager.Create();
			RatingManager.Init();
			Notifications.Init();
			
			lateInitialized = true;
		}
	}
}
