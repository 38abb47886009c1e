/*
 * Local notifications on the device: the reminders that the game schedules while it is away. Each one
 * carries the pet's name as its title; RefreshMessages puts a new name on those already scheduled.
 */
using System.Collections.Generic;

public static class NotifficationsManager {
	public static string petName = string.Empty;

	static readonly Dictionary<int, KeyValuePair<int, string>> scheduled = new Dictionary<int, KeyValuePair<int, string>>();

	public static void SetNottification(int delaySeconds, string message, int id) {
		scheduled[id] = new KeyValuePair<int, string>(delaySeconds, message);
		LocalNotifications.Schedule(id, petName, message, delaySeconds);
	}

	public static void CancelNotiffication(int id) {
		scheduled.Remove(id);
		LocalNotifications.Cancel(id);
	}

	public static void RefreshMessages() {
		foreach (KeyValuePair<int, KeyValuePair<int, string>> notification in new Dictionary<int, KeyValuePair<int, string>>(scheduled))
			LocalNotifications.Schedule(notification.Key, petName, notification.Value.Value, notification.Value.Key);
	}
}
