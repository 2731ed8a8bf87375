/*
 * Schedules local reminder notifications through NotificationsAndroid and clears them again while
 * the app is in use. Leaving the app (pause, focus loss or quit) schedules reminders, and
 * returning clears them. The notifsSet flag makes each step happen once per transition. Ids come
 * from a counter that only grows during a run.
 */
using System;
using UnityEngine;

public static class Notifications
{
	private const string iOSAskedForNotifsPrefsKey = "iOSAskedForNotifs";

	/// <summary>
	/// True while reminders are scheduled and not yet cleared.
	/// </summary>
	private static bool notifsSet = false;
	
	private static int currentNotifId = 0;

	public static void Init()
	{
		NotificationsAndroid.Init();

		// Clears notifications left from an earlier run before subscribing, so nothing stale fires
		// while the app is open.
		ClearAll();
		RegisterForAppStateEvents();
		if(AskedForNotifs) RegisterForNotifs();
	}
	

	/// <summary>
	/// Determines if the notifications request alert was shown earlier.
	/// </summary>
	/// <value><c>true</c> if asked for notifs; otherwise, <c>false</c>.</value>
	public static bool AskedForNotifs
	{
		// PlayerPrefs.GetInt returns 0 for a missing key, so this reads false until the setter has
		// stored 1.
		get { return (PlayerPrefs.GetInt(iOSAskedForNotifsPrefsKey) == 1); }
		set { PlayerPrefs.SetInt(iOSAskedForNotifsPrefsKey, value ? 1 : 0); }
	}
	

	/// <summary>
	/// Acts only on the first call. After that the stored flag makes later calls do nothing, and
	/// reminders are scheduled right away.
	/// </summary>
	public static void AskForNotifs()
	{
		if (!AskedForNotifs)
		{
			RegisterForNotifs();

			AskedForNotifs = true;
	
			SetReminderNotifs();
		}
	}
	
	private static void RegisterForNotifs()
	{

	}
	
	private static void RegisterForAppStateEvents()
	{
		
		// Focus loss, pause and quit all count as leaving, and focus regain and resume count as
		// returning.
		AppStateEventDispatcher.WillLoseFocus += OnPause;
		AppStateEventDispatcher.WillRegainFocus += OnResume;
		AppStateEventDispatcher.WillPause += OnPause;
		AppStateEventDispatcher.WillResume += OnResume;
		AppStateEventDispatcher.WillQuit += OnPause;
	}

	public static void ClearAll()
	{
		NotificationsAndroid.ClearFew(25, true);
	}
			
	private static void SetReminderNotifs()
	{
		string title = "Long time no see!";
		string message = "Come back and race on awesome real asphalt tracks!";


		int hour = 17;
		DateTime day = DateTime.Now.AddDays(7f);
		// Moves the time of day to 17:00. Example: now is 10:30, so seven days ahead is 10:30, and
		// adding 17:00 − 10:30 gives 17:00. At 20:00 the difference is −3 h, which still lands on
		// 17:00 of that day.
		day = day.Add(new TimeSpan(hour,0,0) - day.TimeOfDay);

		CreateNotification(day, title, message);
		// The second reminder falls 14 days out.
		CreateNotification(day.AddDays(7f), title, message);
	}
	
	private static void SetStandardReminderNotifs()
	{
		string title = "Opponents are waiting for You";
		string message = "Start your Engine and Race!";
		
		// set few notifcations a day once a week to get user to the game
		foreach(DayOfWeek d in new DayOfWeek[] { DayOfWeek.Wednesday, DayOfWeek.Friday, DayOfWeek.Saturday, DayOfWeek.Sunday })
		{
			DateTime date = NearestDay(d, 17);

			// check if the hour has passed, if so add another weeek
			if((date - DateTime.Now).TotalHours < 4f)
				date = date.AddDays(7f);

			CreateRepeatingNotification(date, title, message, currentNotifId++);
		}
	}

	public static void CreateNotification(DateTime date, string title, string message)
	{
		// Takes the next counter value, so repeated calls never reuse an id within a run.
		CreateNotification(date, title, message, currentNotifId++);
	}

	public static void CreateNotification(DateTime date, string title, string message, int id)
	{
		NotificationsAndroid.SetNotification(id, date, "Racing 3D", title, message);
	}

	private static void CreateRepeatingNotification(DateTime date, string title, string message, int id = 0)
	{
		NotificationsAndroid.SetRepeatingNotification(id, date, 604800000L, "It's been a while", title, message);
	}
	
	private static DateTime NearestDay(DayOfWeek dayOfWeek, int hour)
	{
		DateTime now = DateTime.Now;
		int daysToAdd = (((int)dayOfWeek - (int)now.DayOfWeek) + 7) % 7;
		
		DateTime day = now.AddDays(daysToAdd);
		
		return new DateTime(day.Year, day.Month, day.Day, hour, 0, 0, 0, day.Kind);
	}

	/// <summary>
	/// Pause and focus loss often arrive together; the flag keeps reminders from being scheduled
	/// twice.
	/// </summary>
	private static void OnPause()
	{
		if (!notifsSet)
		{
			SetReminderNotifs();
			notifsSet = true;
		}
	}

	
	private static void OnResume()
	{
		if (notifsSet)
		{
			ClearAll();
			notifsSet = false;
		}
	}
}
