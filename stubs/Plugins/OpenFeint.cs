// Stand-in for the OpenFeint SDK, a sign-in and achievement service that can't be reached here:
// each call is printed and kept in Calls; nothing is sent anywhere.
using System;
using System.Collections.Generic;

public static class OpenFeint
{
	public enum eDashboardPage { HIGHSCORES, LEADERBOARDS, ACHIEVEMENTS, CHALLENGES, FIND_FRIENDS, WHOS_PLAYING }

	public static string releaseVersionString = "OpenFeint stand-in (no service)";
	public static readonly List<string> Calls = new List<string>();

	internal static void Reset() { Calls.Clear(); }

	static void Keep(string call)
	{
		Console.WriteLine("[OpenFeint] " + call);
		Calls.Add(call);
	}

	public static void LaunchDashboard() { Keep("LaunchDashboard"); }
	public static void LaunchDashboard(eDashboardPage page) { Keep("LaunchDashboard " + page); }
	public static void UnlockAchievement(string achievementId) { Keep("UnlockAchievement " + achievementId); }
	public static void UpdateAchievement(string achievementId, int percentComplete, bool showNotification) { Keep("UpdateAchievement " + achievementId + " " + percentComplete + " " + showNotification); }
	public static void InGameNotification(string text, string imageName) { Keep("InGameNotification " + text); }
}
