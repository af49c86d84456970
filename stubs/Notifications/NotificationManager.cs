// Stand-in for the Simple Android Notifications asset (Assets.SimpleAndroidNotifications.NotificationManager): a plain
// stand-in, nothing is posted. It keeps the scheduled and the cancelled notifications, readable by tests.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.SimpleAndroidNotifications
{
    public static class NotificationManager
    {
        /// <summary>Host: one notification as it was asked for.</summary>
        public sealed class Notification
        {
            public int Id { get; internal set; }
            public TimeSpan Delay { get; internal set; }
            public string Title { get; internal set; }
            public string Message { get; internal set; }
            public Color SmallIconColor { get; internal set; }
            public NotificationIcon SmallIcon { get; internal set; }
        }

        private static readonly List<Notification> scheduled = new List<Notification>();
        private static readonly List<Notification> cancelled = new List<Notification>();
        private static int nextId = 1;

        static NotificationManager()
        {
            EngineHost.AddResetHook(OnReset);
        }

        /// <summary>Host: the notifications scheduled and not cancelled, in the order sent.</summary>
        public static IReadOnlyList<Notification> Scheduled
        {
            get { return scheduled; }
        }

        /// <summary>Host: the notifications cancelled, in the order they were sent.</summary>
        public static IReadOnlyList<Notification> Cancelled
        {
            get { return cancelled; }
        }

        public static int SendWithAppIcon(TimeSpan delay, string title, string message, Color smallIconColor, NotificationIcon smallIcon)
        {
            Notification notification = new Notification
            {
                Id = nextId++,
                Delay = delay,
                Title = title,
                Message = message,
                SmallIconColor = smallIconColor,
                SmallIcon = smallIcon
            };
            scheduled.Add(notification);
            return notification.Id;
        }

        public static void CancelAll()
        {
            cancelled.AddRange(scheduled);
            scheduled.Clear();
        }

        private static void OnReset()
        {
            scheduled.Clear();
            cancelled.Clear();
            nextId = 1;
        }
    }
}
