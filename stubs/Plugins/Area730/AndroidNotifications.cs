// Stand-in for Area730 Android local notifications: nothing is posted; the scheduled notifications are kept (a new one replaces an earlier one with the same id).
using System.Collections.Generic;

namespace Area730.Notifications
{
	public class Notification
	{
		public int id;
		public string title, body, largeIcon, smallIcon;
		public long delay;
	}

	public class NotificationBuilder
	{
		private readonly Notification _notification = new Notification();

		public NotificationBuilder(int id, string title, string body)
		{
			_notification.id = id; _notification.title = title; _notification.body = body;
		}

		public NotificationBuilder setDelay(long delayMs) { _notification.delay = delayMs; return this; }
		public NotificationBuilder setLargeIcon(string iconName) { _notification.largeIcon = iconName; return this; }
		public NotificationBuilder setSmallIcon(string iconName) { _notification.smallIcon = iconName; return this; }
		public Notification build() { return _notification; }
	}

	public static class AndroidNotifications
	{
		private static readonly List<Notification> _scheduled = new List<Notification>();

		/// <summary>What is scheduled now, in order of scheduling.</summary>
		public static IReadOnlyList<Notification> scheduled { get { return _scheduled; } }

		public static void scheduleNotification(Notification notification)
		{
			_scheduled.RemoveAll(n => n.id == notification.id);
			_scheduled.Add(notification);
		}

		public static void cancelAll() { _scheduled.Clear(); }

		/// <summary>Clears the shown notifications, of which there are none.</summary>
		public static void clearAll() { }
	}
}
