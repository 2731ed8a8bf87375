// Stand-ins for the device and store services the game calls: ads, notifications, billing and the rating prompt.
using System;
using System.Collections.Generic;

namespace MIVEFEN.Ads
{
    // Ads are not rebuilt: the manager only starts.
    public class AdManagerBase<T> where T : AdManagerBase<T>, new()
    {
        static T instance;
        public static T Instance { get { return instance ?? (instance = new T()); } }
        public bool initialized;
        public void Init() { initialized = true; }
    }
}

public class AdManager : MIVEFEN.Ads.AdManagerBase<AdManager>
{
}

// The device's notification service: keeps what was scheduled, by id.
public static class NotificationsAndroid
{
    public class Notification { public DateTime date; public long repeatMs; public string title, subtitle, text; }
    public static Dictionary<int, Notification> scheduled = new Dictionary<int, Notification>();

    public static void Init() { }

    public static void ClearFew(int count, bool cancelRepeating)
    {
        for (int id = 0; id < count; id++) scheduled.Remove(id);
    }

    public static void SetNotification(int id, DateTime date, string title, string subtitle, string text)
    {
        scheduled[id] = new Notification { date = date, title = title, subtitle = subtitle, text = text };
    }

    public static void SetRepeatingNotification(int id, DateTime date, long repeatMs, string title, string subtitle, string text)
    {
        scheduled[id] = new Notification { date = date, repeatMs = repeatMs, title = title, subtitle = subtitle, text = text };
    }
}

// Billing: no purchase is ever paid here, so nothing is granted.
public static class StoreManager
{
    public static List<string> requested = new List<string>();
    public static void Init() { }
    public static bool PurchaseItem(string iapId) { requested.Add(iapId); return false; }
}

// The app store's rating prompt.
public static class RatingManager
{
    public static void Init() { }
}
