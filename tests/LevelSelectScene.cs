// The host's part of the LevelSelectMenu scene (build index 1): the objects the level select,
// stage select and cutscene scripts look up by name or hold in their fields, blank placeholders.
using UnityEngine;

/// <summary>
/// Builds the level select scene as named placeholder objects and puts them into the fields of the
/// menu, stage select and cutscene scripts. Register only stores Build under "LevelSelectMenu" in
/// Engine.SceneBuilders. Build then creates the shared managers, a camera, the menu manager with
/// its speeds and sounds, a jar holding two pickups per stage, one button for each level and each
/// stage, and the cutscene pages. All level buttons share one pair of audio sources and all stage
/// buttons share another. Only level 1 and stage 1 start unlocked.
/// </summary>
public static class LevelSelectScene
{
	/// <summary>The real levels, then the "UpcomingLevels" icon in the last slot.</summary>
	public const int LEVELS = BootScene.LEVELS + 1;
	public const int FRUITS = 2 * BootScene.STAGES;
	public const int PAGES = 2;

	public static void Register() { Engine.SceneBuilders["LevelSelectMenu"] = Build; }

	/// <summary>
	/// Each call makes a separate object, so the level buttons share one open/locked pair and the
	/// stage buttons share another.
	/// </summary>
	static AudioSource Sound(string name) { return new GameObject(name).AddComponent<AudioSource>(); }

	static PackedSprite Sprite(string name, Transform parent)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent;
		return go.AddComponent<PackedSprite>();
	}

	public static void Build()
	{
		BootScene.Managers();
		GameObject camera = new GameObject("Main Camera");
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>();
		GameObject emitter = new GameObject("ParticleEmitter");
		emitter.AddComponent<ParticleEmitter>();

		GameObject managerObject = new GameObject("LevelSelectMenuManager");
		LevelSelectMenuManager manager = managerObject.AddComponent<LevelSelectMenuManager>();
		manager.noOfLevels = LEVELS;
		manager.noOfStages = BootScene.STAGES;
		// 5 units a frame at 60 fps: a slot (133) in about half a second
		manager.maxSpeed = 300f;
		manager.acceleration = 30f;
		manager.SWIPE_SOUND = new AudioClip("Swipe");
		manager.LOCK_OPEN_SOUND = new AudioClip("LockOpen");
		manager.handPointer = new GameObject("HandPointer");
		manager.backButton = BootScene.Button("BackButton", "BackButton");
		manager.swipePrompter = new GameObject("SwipePrompter");
		manager.swipeArrow = new GameObject("SwipeArrow");
		manager.swipeTextKeys = new GameObject("SwipeTextKeys");
		managerObject.AddComponent<ButtonMotion>();
		managerObject.AddComponent<SwipeDrag>();
		managerObject.AddComponent<AudioSource>();

		GameObject jar = new GameObject("Jar");
		jar.AddComponent<LevelSelectJar>();
		// Two children per stage, all named and tagged "Pickup", parented to the jar.
		for (int i = 0; i < FRUITS; i++)
		{
			GameObject fruit = new GameObject("Pickup");
			fruit.tag = "Pickup";
			fruit.transform.parent = jar.transform;
		}

		AudioSource levelOpen = Sound("LevelOpenSound"), levelLocked = Sound("LevelLockedSound");
		// Runs to LEVELS inclusive. If BootScene.LEVELS were 3, LEVELS would be 4, giving
		// LevelSelectButton_1 to _3 and then "UpcomingLevels" with LevelId "4".
		for (int i = 1; i <= LEVELS; i++)
		{
			GameObject button = new GameObject(i < LEVELS ? "LevelSelectButton_" + i : "UpcomingLevels");
			button.AddComponent<UIButton>().methodToInvoke = "OnLevelSelect";
			LevelSelectId level = button.AddComponent<LevelSelectId>();
			level.LevelId = i.ToString();
			level.isLevelUnlocked = 1 == i;
			level.emitter = emitter;
			level.jar = jar;
			level.levelOpen = levelOpen;
			level.levelLocked = levelLocked;
			// The upcoming icon gets no lock sprite, so its levelLock is left unset.
			if (i < LEVELS)
			{
				PackedSprite levelLock = Sprite("Lock", button.transform);
				// Index 0 plays "Unlock" over half a second and does not loop.
				levelLock.SetAnimation(0, "Unlock", 0.5f, false);
				level.levelLock = levelLock.gameObject;
			}
		}

		// One empty stage select root per real level, referenced by no field.
		for (int level = 1; level < LEVELS; level++) new GameObject("StageSelect_L" + level);
		AudioSource stageOpen = Sound("StageOpenSound"), stageLocked = Sound("StageLockedSound");
		for (int i = 1; i <= BootScene.STAGES; i++)
		{
			GameObject button = new GameObject("Stage" + i);
			button.AddComponent<UIButton>().methodToInvoke = "OnStageSelect";
			StageSelectId stage = button.AddComponent<StageSelectId>();
			stage.buttonIndex = i;
			stage.isUnlocked = 1 == i;
			stage.isCompleted = false;
			stage.stageOpen = stageOpen;
			stage.stageLocked = stageLocked;
			stage.stageLock = Sprite("Lock", button.transform).gameObject;
			PackedSprite ring = Sprite("Ring", button.transform);
			// Index 0 is the half ring and index 1 the full ring, both looping.
			ring.SetAnimation(0, "HalfRing", 1f, true);
			ring.SetAnimation(1, "FullRing", 1f, true);
			stage.goldenFruitFeedback = ring.gameObject;
		}

		GameObject cutsceneObject = new GameObject("CutsceneHandler");
		CutsceneHandler cutscene = cutsceneObject.AddComponent<CutsceneHandler>();
		cutscene.cutScenes = new GameObject[PAGES];
		// Pages start inactive and fill the PAGES slots in order, with CutscenePage_1 first.
		for (int i = 0; i < PAGES; i++) cutscene.cutScenes[i] = BootScene.Inactive(new GameObject("CutscenePage_" + (i + 1)));
		cutscene.swipe = BootScene.Prefab("SwipePrompt");
		cutscene.swipeLength = 50;
		cutscene.swipeVariance = 30;
		cutscene.maxSpeed = 300f;
		cutscene.acceleration = 30f;
		// The page buttons are not stored anywhere; they exist to be found and pressed by name.
		BootScene.Button("NextPageButton", "NextPage");
		BootScene.Button("PrevPageButton", "PrevPage");
	}
}
