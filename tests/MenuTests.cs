// The main menu's screens, settings, reset, exit, back key, save and load, continue.
using System.Collections;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests : Host
{
	const string MM = StateManagerGame.STATE_MAIN_MENU;

	/// <summary>
	/// Top of the state stack first: after Continue it reads play, stage select, level select, main
	/// menu.
	/// </summary>
	static string[] Stack() { return State.state.ToArray().Select(s => s.ToString()).ToArray(); }

	static LevelDataHandler Levels { get { return Get<LevelDataHandler>("LevelDataHandler"); } }

	// A fresh engine with the same platform and save folder: the game started again.
	void Reboot()
	{
		Restart();
		Boot();
	}

	// Boots, writes a save through the game's own save call (FileHandler.saveGameData, as the first
	// stage select and SaveGameProgress make it) with one level of one stage, and boots again.
	void SaveAndReboot(string lastPlayed, float slider, int golden)
	{
		Boot();
		LevelData level = new LevelData();
		level.levelID = "1";
		level.fruitsPicked = 3;
		level.isUnlocked = true;
		StageData stage = new StageData();
		stage.Initialize("Stage_1_1", true, true, 2);
		level.stages.Add(stage);
		Get<FileHandler>("FileHandler").saveGameData(new ArrayList { level }, lastPlayed, "testFile", slider, golden);
		Reboot();
	}

	// Back (or any main menu return) reloads MainMenuScene; one more step starts its objects.
	static void PressAndReload(string button)
	{
		Press(button);
		Run(1);
	}

	// The back key held for a few frames, as a press lasts.
	static void Escape()
	{
		Input.SetKey(KeyCode.Escape, true);
		Run(3);
		Input.SetKey(KeyCode.Escape, false);
		Run(1);
	}

	// Booted with a full save (StageScene's) whose last played stage is Stage_1_1; the stage and
	// level select scenes built.
	void SavedStage()
	{
		StageScene.Register(null);
		LevelSelectScene.Register();
		StageScene.Save(SaveXml.pathForDocumentsFile("testFile"), "Stage_1_1");
		Boot();
	}

	static string Text(string name) { return Get<SpriteText>(name).Text; }

	[Fact]
	public void OptionsCreditsAndBackReloadTheMainMenu()
	{
		Boot();
		Assert.False(Get<UIButton>("ContinueButton").controlIsEnabled);
		Press("OptionsButton");
		Assert.Equal(StateManagerGame.STATE_OPTIONS, State.currGameState);
		Assert.Equal(0.5f, Get<UISlider>("Slider").Value);
		Assert.Equal("Change to WSAD", Text("ChangeControllerSchemeText"));
		Find("Score");
		Assert.Null(GameObject.Find("PlayButton"));

		GameObject menu = Find("MainMenuManager");
		PressAndReload("BackButton");
		// The back press reloaded the scene, destroying the old menu object.
		Assert.True(null == menu);
		Assert.Equal("MainMenuScene", Application.loadedLevelName);
		Assert.Equal(MM, State.currGameState);
		Find("PlayButton");
		Assert.Null(GameObject.Find("Score"));

		// The reloaded menu hears the state changes; the destroyed one is skipped.
		Press("CreditsButton");
		Assert.Equal(StateManagerGame.STATE_CREDITS, State.currGameState);
		Find("CreditScreen");
		Assert.Null(GameObject.Find("PlayButton"));
		PressAndReload("BackButton");
		Assert.Null(GameObject.Find("CreditScreen"));
		Find("PlayButton");
		Assert.Single(GameObject.FindGameObjectsWithTag("Untagged"), go => go.name == "StateManagerGame");
		Assert.Single(GameObject.FindGameObjectsWithTag("Untagged"), go => go.name == "LevelDataHandler");
		NoScriptErrors();
	}

	[Fact]
	public void SliderAndButtonsSetTheSensitivityTheStageTiltUses()
	{
		Application.platform = RuntimePlatform.Android;
		SavedStage();
		Press("OptionsButton");
		// Made after options opened, then a step to start them. Each press moves sensitivity by
		// 0.1, and Default sets 1.0.
		GameObject up = BootScene.Button("Up", "IncreaseS"), down = BootScene.Button("Down", "DecreaseS"), reset = BootScene.Button("Default", "DefaultS");
		Run(1);
		Press(up);
		Assert.Equal(1.1f, State.SENSITIVITY, 4);
		Press(down);
		Press(down);
		Assert.Equal(0.9f, State.SENSITIVITY, 4);
		Press(reset);
		Assert.Equal(1.0f, State.SENSITIVITY);

		// Leaving options turns slider 0.74 into sensitivity 1.4, and the slider then reads 0.7.
		Get<UISlider>("Slider").Value = 0.74f;
		PressAndReload("BackButton");
		Assert.Equal(1.4f, State.SENSITIVITY, 4);
		Press("OptionsButton");
		Assert.Equal(0.7f, Get<UISlider>("Slider").Value, 4);
		Assert.Contains("1.4", GUI.Labels);
		PressAndReload("BackButton");

		// In the stage a glide tilted by 0.025 reaches level 4 (0.035) only at this sensitivity.
		Press("ContinueButton");
		Run(2);
		Input.acceleration = new Vector3(0, -0.025f, 0);
		Input.SetTouches(new Touch(0, Vector2.zero, TouchPhase.Stationary), new Touch(1, new Vector2(9, 0), TouchPhase.Stationary));
		Run(30);
		Assert.Equal(AnimManagerPlayer.ANIM_GLIDE_R_4, Get<PackedSprite>("Player").CurAnimIndex);
		NoScriptErrors();
	}

	[Fact]
	public void SensitivityFloors()
	{
		Boot();
		Press("OptionsButton");
		// Slider 0.46 gives 1.0; 0.05 gives 0.4, and the slider then reads 0.2.
		Get<UISlider>("Slider").Value = 0.46f;
		PressAndReload("BackButton");
		Assert.Equal(1.0f, State.SENSITIVITY, 4);
		Press("OptionsButton");
		Get<UISlider>("Slider").Value = 0.05f;
		PressAndReload("BackButton");
		Assert.Equal(0.4f, State.SENSITIVITY, 4);
		Press("OptionsButton");
		Assert.Equal(0.2f, Get<UISlider>("Slider").Value, 4);

		GameObject down = BootScene.Button("Down", "DecreaseS");
		Run(1);
		// From 0.4 the down button stops at 0.2, below what the slider gives.
		for (int i = 0; i < 4; i++) Press(down);
		Assert.Equal(0.2f, State.SENSITIVITY, 4);
		NoScriptErrors();
	}

	[Fact]
	public void ChangeControlKeysFlipsLabelAndStageKeys()
	{
		SavedStage();
		Press("OptionsButton");
		Press("ChangeControllerScheme");
		Assert.False(State.isArrowControlEnabled);
		Assert.Equal("Change to ArrowKeys", Text("ChangeControllerSchemeText"));
		PressAndReload("BackButton");
		Press("OptionsButton");
		Assert.Equal("Change to ArrowKeys", Text("ChangeControllerSchemeText"));
		PressAndReload("BackButton");

		Press("ContinueButton");
		Run(2);
		PlayerMotionController player = Get<PlayerMotionController>("Player");
		// With WSAD chosen, RightArrow leaves the player idle and D makes it walk.
		Input.SetKey(KeyCode.RightArrow, true);
		Run(3);
		Assert.Equal(PlayerMotionController.StatePlayer.IDLE, player.currState);
		Input.SetKey(KeyCode.RightArrow, false);
		Input.SetKey(KeyCode.D, true);
		Run(3);
		Assert.Equal(PlayerMotionController.StatePlayer.WALK, player.currState);
		NoScriptErrors();
	}

	[Fact]
	public void TutorialPageShowsInFrontThenBackReturnsToListAndOptions()
	{
		Boot();
		Press("OptionsButton");
		Press("Tutorials");
		for (int i = 1; i <= 5; i++) Find("TutorialButton_" + i);
		Assert.Null(GameObject.Find("Slider"));
		Press("TutorialButton_4");
		GameObject page = Find("PoundTutorialScreen(Clone)");
		// z = -3 puts the page in front of the options screen.
		Assert.Equal(-3f, page.transform.position.z);
		Assert.Null(GameObject.Find("TutorialButton_1"));

		// The first Back closes only the page and shows the tutorial list again; the second
		// returns to options.
		Press("BackButton");
		Assert.True(null == page);
		Find("TutorialButton_5");
		Press("BackButton");
		Assert.Null(GameObject.Find("TutorialButton_1"));
		Find("Slider");
		Find("Tutorials");
		Assert.Equal(StateManagerGame.STATE_OPTIONS, State.currGameState);
		NoScriptErrors();
	}

	[Fact]
	public void ResetDeletesSaveAndClearsProgress()
	{
		Application.platform = RuntimePlatform.Android;
		SaveAndReboot("Stage_1_2", 0.5f, 12);
		Press("OptionsButton");
		Press("ResetGame");
		Assert.Equal("Are you Sure?", Text("ConfirmationText"));
		Find("NoButton");
		Assert.Null(GameObject.Find("ResetGame"));
		Assert.Null(GameObject.Find("Slider"));

		Press("YesButton");
		Assert.False(File.Exists(SaveFile));
		Assert.Null(GameObject.Find("LevelDataHandler"));
		Assert.Null(State.lastPlayedStage);
		Assert.Equal(0, StateManagerGame.totalGoldenFruitsCollected);
		Find("Slider");
		Assert.Null(GameObject.Find("YesButton"));

		// The back key leaves options at once; on the main menu a fresh LevelDataHandler is made,
		// and Continue is off.
		Escape();
		Assert.Empty(Levels.levelDataList);
		Assert.False(Get<UIButton>("ContinueButton").controlIsEnabled);
		NoScriptErrors();
	}

	[Fact]
	public void ExitConfirmationSavesAndQuitsOnAndroid()
	{
		Application.platform = RuntimePlatform.Android;
		SaveAndReboot("Stage_1_3", 0.5f, 5);
		// The save is deleted first, so finding it after Yes shows the exit wrote it.
		string save = Path.Combine(folder, "Persistent", "testFile");
		File.Delete(save);
		Press("ExitButton");
		Assert.Equal("Do you want to Exit?", Text("ConfirmationText"));
		Assert.Equal("ReturnMainMenuButton", Get<UIButton>("NoButton").methodToInvoke);
		Press("YesButton");
		Assert.True(Application.HasQuit);
		Assert.True(File.Exists(save));
		NoScriptErrors();
	}

	[Fact]
	public void BackKeyRoutesByStateOnAndroid()
	{
		Application.platform = RuntimePlatform.Android;
		SavedStage();
		Escape();
		Assert.Equal("Do you want to Exit?", Text("ConfirmationText"));
		// No reloads the main menu, hence the extra step.
		PressAndReload("NoButton");
		Assert.Null(GameObject.Find("YesButton"));
		Assert.Equal(MM, State.currGameState);

		Press("OptionsButton");
		Press("ResetGame");
		// On the reset confirmation the back key closes only the confirmation; a second press
		// leaves options.
		Escape();
		Assert.Null(GameObject.Find("YesButton"));
		Assert.Equal(StateManagerGame.STATE_OPTIONS, State.currGameState);
		Escape();
		Assert.Equal(MM, State.currGameState);
		Find("PlayButton");

		PressAndReload("PlayButton");
		Assert.Equal(StateManagerGame.STATE_LEVEL_SELECT, State.currGameState);
		Escape();
		Assert.Equal("MainMenuScene", Application.loadedLevelName);
		Assert.Equal(MM, State.currGameState);

		PressAndReload("ContinueButton");
		Escape();
		Assert.Equal(StateManagerGame.STATE_PAUSE, State.currGameState);
		// In a stage the back key pauses, setting timeScale to 0.
		Assert.Equal(0f, Time.timeScale);
		NoScriptErrors();
	}

	[Fact]
	public void PauseSavesAndTheNextBootLoadsIt()
	{
		// Slider 0.7 is stored and read back as sensitivity 1.4.
		SaveAndReboot("Stage_2_4", 0.7f, 15);
		Assert.True(File.Exists(SaveFile));
		Assert.True(State.isSaveFilePresent);
		Assert.Equal("Stage_2_4", State.lastPlayedStage);
		Assert.Equal(1.4f, State.SENSITIVITY, 4);
		Assert.Equal(15, StateManagerGame.totalGoldenFruitsCollected);
		LevelData level = (LevelData)Assert.Single(Levels.levelDataList);
		Assert.Equal(new object[] { "1", 3, true }, new object[] { level.levelID, level.fruitsPicked, level.isUnlocked });
		StageData stage = (StageData)Assert.Single(level.stages);
		Assert.Equal(new object[] { "Stage_1_1", true, true, 2 }, new object[] { stage.stageID, stage.isUnlocked, stage.isCompleted, stage.fruitsPicked });

		Press("OptionsButton");
		Get<UISlider>("Slider").Value = 0.3f;
		PressAndReload("BackButton");
		// Pausing writes the save while one exists. Slider 0.3 comes back as 0.6, and the level
		// list is not duplicated.
		Find("StateManagerGame").SendMessage("OnApplicationPause");
		Reboot();
		Assert.Equal(0.6f, State.SENSITIVITY, 4);
		Assert.Equal("Stage_2_4", State.lastPlayedStage);
		Assert.Equal(15, StateManagerGame.totalGoldenFruitsCollected);
		Assert.Single(Levels.levelDataList);
		NoScriptErrors();
	}

	[Fact]
	public void PauseWritesNothingWithoutASaveFile()
	{
		Boot();
		Find("StateManagerGame").SendMessage("OnApplicationPause");
		Assert.False(File.Exists(SaveFile));
		Assert.False(State.isSaveFilePresent);
	}

	[Fact]
	public void GameAndLevelFilesRoundTripThroughFileHandler()
	{
		Boot();
		FileHandler files = Get<FileHandler>("FileHandler");
		files.InitializeGame("Stage_3_1", "Ann", "fb", "tw", false, "gameFile");
		files.GetGameData("gameFile");
		Assert.Equal(new object[] { "Stage_3_1", "Ann", false }, new object[] { State.lastPlayedStage, State.playerName, State.isLite });

		StageSelectId button = Engine.Prefab(new GameObject("Stage1")).AddComponent<StageSelectId>();
		button.stageButtonId = "Stage_2_1";
		button.isCompleted = false;
		button.goldenFruitsPicked = 2;
		// A stage button stored as a level's stage keeps its id, completion and fruit count.
		files.InitializeLevel(new ArrayList { button }, "2", 7, true, "levelFile");
		files.GetData("levelFile");
		LevelData level = (LevelData)Assert.Single(Levels.levelDataList);
		Assert.Equal(new object[] { "2", 7, true }, new object[] { level.levelID, level.fruitsPicked, level.isUnlocked });
		StageData stage = (StageData)Assert.Single(level.stages);
		Assert.Equal(new object[] { "Stage_2_1", true, false, 2 }, new object[] { stage.stageID, stage.isUnlocked, stage.isCompleted, stage.fruitsPicked });

		// A null level is skipped and the next one still saved.
		files.saveGameData(new ArrayList { null, level }, null, "gameFile", 0.5f, 0);
		Assert.Contains("\"Stage_2_1\"", File.ReadAllText(SaveXml.pathForDocumentsFile("gameFile")));

		// Reading a missing file clears the flag even when it was set.
		State.isSaveFilePresent = true;
		files.GetData("missing");
		Assert.False(State.isSaveFilePresent);
		NoScriptErrors();
	}

	[Fact]
	public void ContinueLoadsTheLastPlayedStage()
	{
		SaveAndReboot("Stage_1_2", 0.5f, 0);
		Press("ContinueButton");
		Assert.Equal("Stage_1_2", Application.loadedLevelName);
		Assert.Equal(new[] { StateManagerGame.STATE_PLAY, StateManagerGame.STATE_STAGE_SELECT, StateManagerGame.STATE_LEVEL_SELECT, MM }, Stack());
		NoScriptErrors();
	}

	[Fact]
	public void ContinueStaysOffWithoutALastPlayedStage()
	{
		Boot();
		Press("ContinueButton");
		Assert.Equal("MainMenuScene", Application.loadedLevelName);
		// An empty last played stage keeps Continue off, as having no save does.
		SaveAndReboot("", 0.5f, 0);
		Assert.False(Get<UIButton>("ContinueButton").controlIsEnabled);
		NoScriptErrors();
	}

	[Fact]
	public void SceneLoadShowsLoadingScreenAndLeavesTheStackAsItWas()
	{
		Boot();
		// Pressed without a step, the loading screen and state stack change at once; the scene
		// loads on the next step.
		Get<UIButton>("PlayButton").Press();
		Find("LoadingScreen(Clone)");
		Assert.Equal(StateManagerGame.STATE_LEVEL_LOAD, State.prevGameState);
		Assert.Equal(new[] { StateManagerGame.STATE_LEVEL_SELECT, MM }, Stack());
		Run(1);
		Assert.Equal("LevelSelectMenu", Application.loadedLevelName);
		Assert.Null(GameObject.Find("LoadingScreen(Clone)"));
		NoScriptErrors();
	}
}
