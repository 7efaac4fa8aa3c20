// The services (social pages, ads, OpenFeint, lite icon) and the stage record.
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Tests that drive the achievement, social, ad, OpenFeint and lite icon code through booted
/// scenes, plus one that checks the values Stage stores.
/// </summary>
public class ServicesTests : StageHost
{
	[Fact]
	public void SeventhCherryAndTwoSnakeHitsUnlockAchievements()
	{
		// Space held: the player jumps and glides along one arc, through seven cherries (an eighth,
		// off the arc, keeps the stage going) and onto a snake; after the restart it flies it again.
		float[] arc = { -48.3f, 70.1f, -31.7f, 78.6f, -15f, 81.2f, 1.7f, 77.7f, 18.3f, 68.2f, 35f, 52.7f, 51.7f, 33.6f };
		Play("Stage_1_1", () =>
		{
			new GameObject("AchievementManager").AddComponent<AchievementManager>();
			// Reads the arc two numbers at a time as x and y: seven pairs, so seven cherries.
			for (int i = 0; i < arc.Length; i += 2) StageScene.Pickup(arc[i], arc[i + 1], false);
			StageScene.Pickup(0, -70, false);
			StageScene.Enemy("Snake", 77, 0, StageScene.Platform(77, 2, 10));
		});
		Assert.Equal(13, Get<AchievementManager>("AchievementManager").achievementsList.Count);
		// Space is set down and never released, so the player jumps and then keeps gliding.
		Input.SetKey(KeyCode.Space, true);
		Until(() => null != GameObject.Find("StageEndFeedback"));
		// Assert.Single requires exactly one matching line, so the cherry achievement is logged
		// once.
		Assert.Single(Debug.Lines, "Achievement Unlocked with id: 1220482");
		Assert.DoesNotContain("UnlockEnemyAchievement", Debug.Lines);
		Press("StageEndFeedback");
		Press("RestartButton");
		// The enemy line appears only after the second snake contact, on the replay.
		Until(() => Debug.Lines.Contains("UnlockEnemyAchievement"));
		// Still one line: the replay's cherries do not log the cherry achievement again.
		Assert.Single(Debug.Lines, "Achievement Unlocked with id: 1220482");
		NoScriptErrors();
	}

	[Fact]
	public void ShareAndFollowOpenTheSocialPages()
	{
		Boot();
		// The 37 set here is the count the encoded share text carries.
		StateManagerGame.totalGoldenFruitsCollected = 37;
		Press("FacebookButton");
		Press("TwitterButton");
		SocialNetwork.FacebookLike();
		SocialNetwork.TwitterFollow();
		var urls = Application.OpenedURLs;
		// In order: the Facebook share, the Twitter share, the Facebook page and the Twitter
		// follow page.
		Assert.Equal(4, urls.Count);
		Assert.StartsWith("http://www.facebook.com/dialog/feed?app_id=", urls[0]);
		// Percent-encoded text: %27 is an apostrophe and %20 a space.
		Assert.Contains("&name=I%27ve%20collected%2037%20out%20of%20120%20Golden%20Nuts", urls[0]);
		Assert.Contains("&caption=studio.example&description=", urls[0]);
		Assert.Contains("%3Cbr%2F%3E%3Ca%20href%3D%27https%3A%2F%2F", urls[0]);
		Assert.StartsWith("http://twitter.com/share?original_referer=http%3A%2F%2Ftwitter.com%2FExampleStudio&source=tweetbutton&text=I%27ve%20collected%2037%20", urls[1]);
		Assert.Contains("%20%40ExampleStudio.%20To%20play%20Visit%3A&url=https%3A%2F%2Fplay.google.com%2F", urls[1]);
		Assert.StartsWith("http://www.facebook.com/pages/", urls[2]);
		Assert.Equal("http://twitter.com/ExampleStudio", urls[3]);

		// The web player opens the share pages through browser script instead.
		Application.platform = RuntimePlatform.WindowsWebPlayer;
		Press("FacebookButton");
		Press("TwitterButton");
		// The count stays at four because the web player opened no new URL; each script wraps the
		// earlier share URL with a window name.
		Assert.Equal(4, urls.Count);
		Assert.Equal("window.open('" + urls[0] + "','Facebook')", Application.EvaluatedScripts[0]);
		Assert.Equal("window.open('" + urls[1] + "','Twitter')", Application.EvaluatedScripts[1]);
		NoScriptErrors();
	}

	[Fact]
	public void AdsFollowTheGameStateOnAndroid()
	{
		// With no activity, nothing is an instance of the ad activity: no call, no banner.
		Application.platform = RuntimePlatform.Android;
		Boot();
		Press("OptionsButton");
		Assert.Empty(AndroidJNI.MethodsCalled);
		Assert.False(AdvertisementManager.IsAdvVisible);
		// The first class looked up other than UnityPlayer is taken as the activity.
		string activity = AndroidJNI.ClassesFound.First(c => c != "com/unity3d/player/UnityPlayer");

		Restart();
		// Set after Restart and before Boot, so this run finds the activity class.
		AndroidJNI.ActivityClass = activity;
		var calls = AndroidJNI.MethodsCalled;
		var seen = new System.Collections.Generic.List<string>();
		// After each press and a second of play: the state, the number of ad calls and the last one.
		System.Action<string> press = name =>
		{
			if (null != name) Press(name);
			Run(60);
			// Substring drops the activity name and its dot, so "<activity>.HideAdv" becomes
			// "HideAdv".
			seen.Add(State.currGameState + " " + calls.Count + " " + calls.Last().Substring(activity.Length + 1));
		};
		Boot();
		LevelSelectScene.Register();
		StageScene.Register(null);
		// A null name presses nothing and records the state just after boot.
		foreach (string name in new[] { null, "OptionsButton", "BackButton", "PlayButton", "NextPageButton", "NextPageButton",
			"LevelSelectButton_1", "BackButton", "LevelSelectButton_1", "Stage1" })
			press(name);
		press("PauseButton(Clone)");
		press("ResumeButton");
		// Entering the cutscene and the first level select add no call, so the count stays at 4
		// there. The options, stage select and pause entries end on ShowAdv, and the others end on
		// HideAdv.
		Assert.Equal(new[] { "STATE_MAIN_MENU 2 HideAdv", "STATE_OPTIONS 3 ShowAdv", "STATE_MAIN_MENU 4 HideAdv",
			"STATE_CUTSCENE 4 HideAdv", "STATE_CUTSCENE 4 HideAdv", "STATE_LEVEL_SELECT 4 HideAdv", "STATE_STAGE_SELECT 5 ShowAdv",
			"STATE_LEVEL_SELECT 6 HideAdv", "STATE_STAGE_SELECT 7 ShowAdv", "STATE_PLAY 8 HideAdv", "STATE_PAUSE 9 ShowAdv", "STATE_PLAY 10 HideAdv" }, seen);
		Assert.Equal(activity + ".EnableAds", calls[0]);
		NoScriptErrors();
	}

	[Fact]
	public void OpenFeintButtonAndTestScreenReachTheService()
	{
		BootScene.Button("OpenFeintButton", "OnOpenFeint");
		Boot();
		Press("OpenFeintButton");
		Assert.Equal("OpenFeint Clicked", DebugStreamer.message);

		new GameObject("OFUnityTest").AddComponent<OFUnityTest>();
		string[] captions = { "Dashboard", "Leaderboards", "Achievements", "Unlock Achievement", "Update Achievement", "In-game Notification" };
		// All six captions are clicked before a single frame runs; the expected list holds seven
		// calls for them.
		foreach (string caption in captions) GUI.Click(caption);
		Run(1);
		Assert.Equal(new[] { "LaunchDashboard", "LaunchDashboard", "LaunchDashboard LEADERBOARDS", "LaunchDashboard ACHIEVEMENTS",
			"UnlockAchievement 889482", "UpdateAchievement 889482 10 True", "InGameNotification notification" }, OpenFeint.Calls);
		Assert.Contains(OpenFeint.releaseVersionString, GUI.Labels);
		NoScriptErrors();
	}

	[Fact]
	public void LiteVersionIconOpensTheFullVersionOnIPhone()
	{
		Application.platform = RuntimePlatform.IPhonePlayer;
		Boot();
		LevelSelectScene.Register();
		Press("PlayButton");
		// Two frames pass to reach the level select scene before its icon is pressed.
		Run(2);
		Press("UpcomingLevels");
		Assert.Equal(new[] { "https://apps.example/full-version" }, Application.OpenedURLs);
		// Elsewhere the icon opens nothing.
		Application.platform = RuntimePlatform.WindowsPlayer;
		Press("UpcomingLevels");
		// Still only the single URL from the iPhone press.
		Assert.Single(Application.OpenedURLs);
		NoScriptErrors();
	}

	[Fact]
	public void StageKeepsTheValuesGiven()
	{
		Stage stage = new Stage();
		// The three arguments land in isStageUnlocked, noOfOptionalFruitsCollectedInStage and
		// stageButtonId.
		stage.StoreStageData(false, 3, "Stage_2_4");
		Assert.False(stage.isStageUnlocked);
		Assert.Equal(3, stage.noOfOptionalFruitsCollectedInStage);
		Assert.Equal("Stage_2_4", stage.stageButtonId);
	}
}
