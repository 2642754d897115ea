// Stand-in for the phone's local notifications: a scheduled notification is printed and kept in a list.
using System.Collections.Generic;

public static class LocalNotifications
{
	public static readonly List<string> Scheduled = new List<string>();

	public static void Schedule(string title, string subtitle, string text, int seconds)
	{
		string n = title + " | " + subtitle + " | " + text + " | in " + seconds + " s";
		Scheduled.Add(n);
		UnityEngine.Player.Print("notification scheduled: " + n);
	}
}
