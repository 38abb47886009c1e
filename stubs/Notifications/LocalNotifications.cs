// Stand-in for the device's local notification service: it prints what is scheduled or cancelled.
using UnityEngine;

public static class LocalNotifications
{
	public static void Schedule(int id, string title, string message, int delaySeconds)
	{
		EngineHost.Print("notification: scheduled " + id + " in " + delaySeconds + " s: " + title + ": " + message);
	}

	public static void Cancel(int id)
	{
		EngineHost.Print("notification: cancelled " + id);
	}
}
