/*
 * Boots the game and checks its start-up timeline. After one step the cloned splash screen is up
 * and no UIManager exists. The splash is still there after 56 steps and gone by 66, leaving a
 * UIManager, one StateManagerGame, one LevelDataHandler, the main-menu state and no save file.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class BootTests : Host
{
	[Fact]
	public void BootCreatesManagersOnceShowsSplashThenMainMenu()
	{
		BootScene.Start();
		Engine.Step();
		Assert.NotNull(GameObject.Find("SplashScreen(Clone)"));
		Assert.Null(GameObject.Find("UIManager"));
		Run(55);
		Assert.NotNull(GameObject.Find("SplashScreen(Clone)"));
		Run(10);
		Assert.Null(GameObject.Find("SplashScreen(Clone)"));
		Assert.NotNull(GameObject.Find("UIManager"));
		Assert.Null(GameObject.Find("Factory"));
		Assert.Single(GameObject.FindGameObjectsWithTag("Untagged"), go => go.name == "StateManagerGame");
		Assert.Single(GameObject.FindGameObjectsWithTag("Untagged"), go => go.name == "LevelDataHandler");
		Assert.Equal(StateManagerGame.STATE_MAIN_MENU, State.currGameState);
		Assert.False(State.isSaveFilePresent);
		NoScriptErrors();
	}
}
