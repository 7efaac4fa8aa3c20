/*
 * Draws a test panel of buttons with Unity's immediate-mode GUI, and each click calls OpenFeint.
 * The buttons open the dashboard or its leaderboard and achievement pages, unlock or update one
 * achievement id, and show an in-game notification. A label shows the release version string.
 */
using UnityEngine;

public class OFUnityTest : MonoBehaviour
{
	void OnGUI()
	{
		var buttonHeight = 40.0f;
		if (GUILayout.Button("Dashboard", GUILayout.Height(buttonHeight)))
		{
			OpenFeint.LaunchDashboard();
		}

		GUILayout.Space(10);
		if (GUILayout.Button("Leaderboards", GUILayout.Height(buttonHeight)))
		{
			OpenFeint.LaunchDashboard(OpenFeint.eDashboardPage.LEADERBOARDS);
		}

		GUILayout.Space(10);
		if (GUILayout.Button("Achievements", GUILayout.Height(buttonHeight)))
		{
			OpenFeint.LaunchDashboard(OpenFeint.eDashboardPage.ACHIEVEMENTS);
		}

		GUILayout.BeginHorizontal();
		if (GUILayout.Button("Unlock Achievement", GUILayout.Height(buttonHeight)))
		{
			OpenFeint.UnlockAchievement( "889482" );
		}
		if (GUILayout.Button("Update Achievement", GUILayout.Height(buttonHeight)))
		{
			// Uses the same achievement id as the unlock button.
			OpenFeint.UpdateAchievement("889482", 10, true);
		}
		GUILayout.EndHorizontal();

		GUILayout.Space(10);
		if (GUILayout.Button("In-game Notification", GUILayout.Height(buttonHeight)))
		{
			OpenFeint.InGameNotification("notification", string.Empty);
		}


		// Development build stuff
		GUILayout.Label(OpenFeint.releaseVersionString);
	}
}
