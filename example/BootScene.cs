// The host's part of the boot scene (MainMenuScene): the objects the scripts look up by name or
// hold in their inspector fields, as blank placeholders with no art.
using UnityEngine;

public static class BootScene
{
	/// <summary>
	/// LEVELS levels of STAGES stages each make up the stage scenes of the build list. Changing
	/// either one changes both the array size and every build index after LevelSelectMenu.
	/// </summary>
	public const int LEVELS = 3;
	public const int STAGES = 10;

	/// <summary>MainMenuScene, LevelSelectMenu, then Stage_&lt;level&gt;_&lt;n&gt; in order.</summary>
	public static string[] BuildList()
	{
		// The array holds two menu scenes plus one scene per stage. With 3 levels of 10 stages
		// that is 2 + 30 = 32 names, at build indexes 0 to 31.
		string[] names = new string[2 + LEVELS * STAGES];
		names[0] = "MainMenuScene";
		names[1] = "LevelSelectMenu";
		// Stage n of a level lands at index 1 + (level - 1) * STAGES + n, so the stages follow
		// straight after LevelSelectMenu: Stage_1_1 at 2, Stage_1_10 at 11, Stage_2_1 at 12 and
		// Stage_3_10 at 31, the last slot.
		for (int level = 1; level <= LEVELS; level++)
			for (int stage = 1; stage <= STAGES; stage++)
				names[1 + (level - 1) * STAGES + stage] = "Stage_" + level + "_" + stage;
		return names;
	}

	/// <summary>Sets the build list and the boot scene's builder, then builds the boot scene.</summary>
	public static void Start()
	{
		// SetBuildList makes MainMenuScene the loaded scene at index 0 without running a load, so
		// Build is called here directly. The SceneBuilders entry is what rebuilds the menu when a
		// later load returns to MainMenuScene, because a load first destroys the old scene's
		// objects.
		Engine.SetBuildList(BuildList());
		Engine.SceneBuilders["MainMenuScene"] = Build;
		Build();
	}

	public static GameObject Prefab(string name)
	{
		// The new object is taken out of the scene at once, so its scripts never get Awake or
		// Start. It lives only in the fields that hold it, as a source for copies.
		return Engine.Prefab(new GameObject(name));
	}

	// A button whose UIButton ButtonReferenceManager points at the ButtonManager.
	public static GameObject Button(string name, string method)
	{
		GameObject go = new GameObject(name);
		UIButton button = go.AddComponent<UIButton>();
		button.methodToInvoke = method;
		go.AddComponent<ButtonReferenceManager>().reference = ButtonReferenceManager.References.ReferenceButtonManager;
		return go;
	}

	public static GameObject Inactive(GameObject go)
	{
		// This deactivates the object together with all its children. Engine skips inactive
		// objects, so none of their scripts run until something activates them again.
		go.SetActiveRecursively(false);
		return go;
	}

	/// <summary>The save, button and scene-load objects every menu scene holds.</summary>
	public static void Managers()
	{
		new GameObject("FileHandler").AddComponent<FileHandler>();
		new GameObject("GameSave").AddComponent<SaveXml>();
		new GameObject("ButtonManager").AddComponent<ButtonManager>();
		new GameObject("LevelManager").AddComponent<LoadScene>();
	}

	public static void Build()
	{
		// The state manager and the level data handler stay out of the scene and can be reached
		// only through Factory's fields. The splash, loading screen and Android background are
		// prefabs too. A copy of the state manager keeps pointing at these same objects, because
		// Engine remaps only references that lie inside the copied hierarchy.
		GameObject stateManager = Prefab("StateManagerGame");
		StateManagerGame state = stateManager.AddComponent<StateManagerGame>();
		state.splashScreen = Prefab("SplashScreen");
		state.loadingScreenPrefab = Prefab("LoadingScreen");
		state.androidBG = Prefab("AndroidBG");
		GameObject levelDataHandler = Prefab("LevelDataHandler");
		levelDataHandler.AddComponent<LevelDataHandler>();

		Factory factory = new GameObject("Factory").AddComponent<Factory>();
		factory.stateManagerGamePrefab = stateManager;
		factory.levelDataHandlerPrefab = levelDataHandler;

		Managers();
		new GameObject("UIManager");
		GameObject score = new GameObject("Score");
		score.AddComponent<GUIText>();
		Score scoreScript = score.AddComponent<Score>();
		scoreScript.showStageId = false;
		scoreScript.showSensitivty = true;

		MainMenuManager menu = new GameObject("MainMenuManager").AddComponent<MainMenuManager>();
		menu.playButton = Button("PlayButton", "PlayButton");
		menu.continueButton = Button("ContinueButton", "OnContinue");
		// Button already set the ButtonManager reference, and this line overwrites it, so it must
		// come after the Button call.
		menu.continueButton.GetComponent<ButtonReferenceManager>().reference = ButtonReferenceManager.References.ReferenceInvalid;
		menu.continueButton.AddComponent<Continue>();
		menu.creditsButton = Button("CreditsButton", "OnCreditsButton");
		menu.optionsButton = Button("OptionsButton", "OnoptionsButton");
		menu.backButton = Button("BackButton", "BackButton");
		menu.creditScreen = new GameObject("CreditScreen");
		menu.facebookButton = Button("FacebookButton", "OnFaceBook");
		menu.twitterButton = Button("TwitterButton", "OnTwitter");
		menu.exitButton = Button("ExitButton", "OnExitGame");
		GameObject confirmText = new GameObject("ConfirmationText");
		confirmText.AddComponent<SpriteText>();
		menu.confirmText = confirmText;

		GameObject options = new GameObject("OptionsScreen");
		// Both buttons are parented to the options screen before the screen is deactivated, so
		// Inactive switches them off along with it. Parenting them afterwards would leave them
		// active.
		Button("ResetGame", "OnReset").transform.parent = options.transform;
		Button("Tutorials", "TutorialSelect").transform.parent = options.transform;
		menu.optionsScreen = Inactive(options);
		menu.yesButton = Inactive(Button("YesButton", "ResetConfirmed"));
		menu.noButton = Inactive(Button("NoButton", "BackToOptionsMenu"));
		GameObject slider = new GameObject("Slider");
		slider.AddComponent<UISlider>();
		menu.slider = Inactive(slider);
		menu.sliderText = Inactive(new GameObject("SliderText"));
		GameObject scheme = Button("ChangeControllerScheme", "ChangeControlKeys");
		GameObject label = new GameObject("ChangeControllerSchemeText");
		label.AddComponent<SpriteText>();
		// Parenting the label first lets Inactive below switch it off together with the scheme
		// button.
		label.transform.parent = scheme.transform;
		menu.changeControlScheme = Inactive(scheme);

		string[] tutorials = { "Walk", "Jump", "Glide", "Pound", "Stun" };
		GameObject[] tutorialButtons = new GameObject[tutorials.Length];
		for (int i = 0; i < tutorials.Length; i++)
		{
			// The buttons are named TutorialButton_1 to TutorialButton_5 and call WalkTutorial to
			// StunTutorial. Unlike the ones made by Button, they get no ButtonReferenceManager.
			GameObject button = new GameObject("TutorialButton_" + (i + 1));
			button.AddComponent<UIButton>().methodToInvoke = tutorials[i] + "Tutorial";
			TutorialScreensManager screens = button.AddComponent<TutorialScreensManager>();
			// Each button gets its own five screen prefabs, 25 in all, and no button shares its
			// screens with another.
			screens.walkTutScreen = Prefab("WalkTutorialScreen");
			screens.jumpTutScreen = Prefab("JumpTutorialScreen");
			screens.glideTutScreen = Prefab("GlideTutorialScreen");
			screens.poundTutScreen = Prefab("PoundTutorialScreen");
			screens.stunTutScreen = Prefab("StunTutorialScreen");
			tutorialButtons[i] = Inactive(button);
		}
		// The five fixed slots match the five entries of tutorials. A longer list would need more
		// fields, and a shorter one would throw an index error here.
		menu.tutorialButton_1 = tutorialButtons[0];
		menu.tutorialButton_2 = tutorialButtons[1];
		menu.tutorialButton_3 = tutorialButtons[2];
		menu.tutorialButton_4 = tutorialButtons[3];
		menu.tutorialButton_5 = tutorialButtons[4];
	}
}
