// Stand-in for the device's local notification service (Android notification center): scheduled
// notifications are logged and kept; none is shown.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Unity.Notifications.Android
{
    public class AndroidNotification
    {
        public string Title, Text;
        public DateTime FireTime;
        public AndroidNotification(string title, string text, DateTime fireTime) { Title = title; Text = text; FireTime = fireTime; }
    }

    public static class AndroidNotificationCenter
    {
        static readonly List<AndroidNotification> scheduled = new List<AndroidNotification>();

        public static void CancelAllScheduledNotifications() { scheduled.Clear(); }

        public static int SendNotification(AndroidNotification notification, string channelId)
        {
            // Nothing is posted, unlike on a device; the id is just the count of kept
            // notifications.
            scheduled.Add(notification);
            Debug.Log("Notification scheduled on '" + channelId + "': " + notification.Title + " at " + notification.FireTime.ToString("yyyy-MM-dd HH:mm:ss"));
            return scheduled.Count;
        }
    }
}
