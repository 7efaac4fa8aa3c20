// The host's part of a stage scene (Stage_<level>_<n>): the player prefab, the level's managers,
// HUD and menu buttons, and the platforms, pickups, springs, enemies, boxes and tutorial triggers
// a test's level design adds, as blank placeholders with no art.
using System;
using System.Collections;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>
/// Builds stage scenes for the tests. Register resets the game's statics and maps every "Stage_"
/// scene to Build, Save writes the file Continue reads, and the factory methods make the colliders,
/// sprites and scripts for a level design.
/// </summary>
public static class StageScene
{
	/// <summary>The level design every stage load builds after the player and managers.</summary>
	public static Action Content;
	/// <summary>The platform the player starts on, at (-60, 50), 40 wide.</summary>
	public static GameObject StartPlatform;

	/// <summary>Builds every stage scene with this content from now on; the game's statics start fresh.</summary>
	public static void Register(Action content)
	{
		// Build calls this last, after the start platform and player exist; a null content adds
		// nothing.
		Content = content;
		// As at a fresh start: zeroed (arrays of the same length), the player facing right.
		foreach (Type t in new[] { typeof(PlayerMotionController), typeof(AnimManagerPlayer).Assembly.GetType("InputManager"), typeof(Timer), typeof(VisualDebugger) })
		{
			// Public and non-public static fields alike are reset.
			foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
			{
				// Constants cannot be set, so they are skipped.
				if (f.IsLiteral) continue;
				Array array = f.GetValue(null) as Array;
				// An array becomes a new zeroed array with the same element type and length. Any
				// other field gets Activator.CreateInstance of its type: the zero value for a
				// value type. A class type needs a parameterless constructor, or this throws.
				f.SetValue(null, null != array ? Array.CreateInstance(f.FieldType.GetElementType(), array.Length) : Activator.CreateInstance(f.FieldType));
			}
		}
		// Zeroing left lastFrwdDir at its default; setting it to RIGHT_DIR makes each run start
		// facing right.
		typeof(PlayerMotionController).GetField("lastFrwdDir", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, PlayerMotionController.RIGHT_DIR);
		// Only build list names starting with "Stage_" are mapped; other scenes keep their
		// builders.
		foreach (string name in BootScene.BuildList())
			if (name.StartsWith("Stage_")) Engine.SceneBuilders[name] = Build;
	}

	/// <summary>A save file as the game writes it: levels 1-3 of ten stages, only the first of level 1 open.</summary>
	public static void Save(string file, string lastPlayedStage)
	{
		ArrayList levels = new ArrayList();
		// Each level from 1 to BootScene.LEVELS gets BootScene.STAGES stages with ids
		// "Stage_<level>_<stage>", so level 2, stage 3 is "Stage_2_3". Only level 1 is unlocked.
		for (int level = 1; level <= BootScene.LEVELS; level++)
		{
			LevelData data = new LevelData();
			data.levelID = level.ToString();
			data.fruitsPicked = 0;
			data.isUnlocked = level == 1;
			for (int stage = 1; stage <= BootScene.STAGES; stage++)
			{
				StageData s = new StageData();
				// The second argument is true only for Stage_1_1.
				s.Initialize("Stage_" + level + "_" + stage, level == 1 && stage == 1, false, 0);
				data.stages.Add(s);
			}
			levels.Add(data);
		}
		GameDataNew game = new GameDataNew();
		// lastPlayedStage is the stage Continue loads, which StageHost.Play checks.
		game.Initialize(levels, lastPlayedStage, "Player", "", "", false, 0.5f, 0);
		// CreateDirectory makes any missing folders and does nothing if they exist; WriteAllText
		// then overwrites any earlier save.
		Directory.CreateDirectory(Path.GetDirectoryName(file));
		File.WriteAllText(file, game.Save().print());
	}

	public static void Build()
	{
		GameObject background = new GameObject("BackGround");
		background.tag = "BackGround";
		// A 200 by 160 sprite with no animations.
		Sprite(background, 200, 160);
		GameObject camera = new GameObject("Main Camera");
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>();
		new GameObject("ButtonManager").AddComponent<ButtonManager>();
		GameObject level = new GameObject("LevelManager");
		// The three clips are the stage-end sounds the tests read back from this object's audio
		// source.
		LevelManager levelManager = level.AddComponent<LevelManager>();
		levelManager.NO_PEANUT = new AudioClip("NoPeanut");
		levelManager.ONE_PEANUT = new AudioClip("OnePeanut");
		levelManager.TWO_PEANUT = new AudioClip("TwoPeanut");
		level.AddComponent<LoadScene>();
		level.AddComponent<StageInfo>();
		level.AddComponent<AudioSource>();

		// Menu buttons first, so they are wired to the ButtonManager before the menu hides them.
		GameObject resume = BootScene.Button("ResumeButton", "BackButton");
		GameObject restart = BootScene.Button("RestartButton", "OnLevelRestart");
		GameObject mainMenu = BootScene.Button("MainMenuButton", "ReturnMainMenuButton");
		GameObject next = BootScene.Button("NextButton", "OnNextButton");
		GameObject levelSelect = BootScene.Button("LevelSelectButton", "ReturnToLevelSelect");
		// The GUI holds no reference to this button; the tests find and press it by name.
		BootScene.Button("ForwardButton", "forwardButton");
		GameObject score = new GameObject("Score");
		score.AddComponent<GUIText>();
		score.AddComponent<Score>().showSensitivty = true;
		GameObject debug = new GameObject("Debug");
		debug.AddComponent<DebugStreamer>();
		debug.AddComponent<VisualDebugger>();
		debug.AddComponent<Timer>();

		LevelGUIManager gui = new GameObject("LevelGUIManager").AddComponent<LevelGUIManager>();
		gui.inGameMenuScreen = new GameObject("InGameMenu");
		gui.resumeMenuButton = resume;
		gui.restartMenuButton = restart;
		gui.mainMenuButton = mainMenu;
		gui.nextButton = next;
		gui.levelSelectButton = levelSelect;
		// The GUI holds a prefab made from the pause button, and the tests find its "(Clone)".
		gui.pauseButton = Engine.Prefab(BootScene.Button("PauseButton", "OnPauseButton"));
		gui.score = score;
		gui.menuText = new GameObject("MenuText");
		gui.menuText.AddComponent<SpriteText>();
		gui.goldenFruit = BootScene.Prefab("GoldenFruitIcon");
		gui.stageEndFeedback = new GameObject("StageEndFeedback");
		gui.stageEndFeedback.AddComponent<UIButton>();
		gui.emptyPeanutLayout = new GameObject("EmptyPeanutLayout");
		gui.atGameOver = "Game Over";
		gui.noPeanutCollected = "No golden fruit";
		gui.onePeanutCollected = "One golden fruit";
		gui.twoPeanutCollected = "Two golden fruits";

		// The platform and player are made before Content runs, so the content may use
		// StartPlatform.
		StartPlatform = Platform(-60, 50, 40);
		Player(StartPlatform);
		if (null != Content) Content();
	}

	/// <summary>
	/// Animation indices follow the order given. A trailing '*' makes the animation loop and is
	/// trimmed from the name. "Death" plays for one second and every other for 0.25, so "WalkR*"
	/// becomes index 0, "WalkR", looping, 0.25 s.
	/// </summary>
	static PackedSprite Sprite(GameObject go, float width, float height, params string[] anims)
	{
		PackedSprite sprite = go.AddComponent<PackedSprite>();
		sprite.width = width;
		sprite.height = height;
		// "name*" loops; the rest play for a quarter of a second (death for one).
		for (int i = 0; i < anims.Length; i++)
			sprite.SetAnimation(i, anims[i].TrimEnd('*'), anims[i] == "Death" ? 1f : 0.25f, anims[i].EndsWith("*"));
		return sprite;
	}

	/// <summary>
	/// Every scene object is placed at z 0 with a box collider one unit deep.
	/// </summary>
	static GameObject Thing(string name, string tag, float x, float y, float width, float height)
	{
		GameObject go = new GameObject(name);
		go.tag = tag;
		go.transform.position = new Vector3(x, y, 0);
		go.AddComponent<BoxCollider>().size = new Vector3(width, height, 1);
		return go;
	}

	/// <summary>The player standing on a platform, with its inner collider child created first.</summary>
	public static GameObject Player(GameObject platform)
	{
		Vector3 at = platform.transform.position;
		// Y is the platform's y plus 2.4 and 6.5. On the start platform at y 50 that gives 58.9,
		// where the restart test expects the player.
		GameObject player = Thing("Player", "Player", at.x, at.y + 4 * 0.6f + 6.5f, 8.5f, 13.16f);
		// The child sits at the player's position with a default-size box collider and a
		// PlayerColliderManager, before any player script is added.
		GameObject part = new GameObject("PlayerPartialCollider");
		part.transform.parent = player.transform;
		part.transform.position = player.transform.position;
		part.AddComponent<BoxCollider>();
		part.AddComponent<PlayerColliderManager>();

		PlayerMotionController motion = player.AddComponent<PlayerMotionController>();
		motion.platformRef = platform;
		// Gliding moves right at 40 to 210 and falls no faster than 190, jumping falls no faster
		// than 120, and walking spans -40 to 40.
		motion.glideVelocityMin = new Vector2(40, -190);
		motion.glideVelocityMax = new Vector2(210, 100);
		motion.jumpVelocityMin = new Vector2(0, -120);
		motion.jumpVelocityMax = new Vector2(0, 100);
		motion.velocityMin = new Vector2(-210, -190);
		motion.velocityMax = new Vector2(210, 100);
		motion.springVelocityMin = new Vector2(0, -190);
		motion.walkVelocityMin = new Vector2(-40, 0);
		motion.walkVelocityMax = new Vector2(40, 0);
		GameObject stalker = new GameObject("Stalker");
		stalker.AddComponent<StalkerMotion>();
		// The stalker is held only as a prefab; the tests look for its "(Clone)".
		motion.stalker = Engine.Prefab(stalker);
		motion.playerIdle = BootScene.Prefab("PlayerIdle");
		player.AddComponent("InputManager");
		player.AddComponent<AnimManagerPlayer>();
		// Twenty-two animations with indices 0 to 21. "Death" is 11, GlideL1 to GlideL5 are 12 to
		// 16, and GlideR1 to GlideR5 are 17 to 21. JumpL, JumpR, PoundL, PoundR, SpringL, SpringR
		// and Death do not loop.
		Sprite(player, 10, 13, "WalkR*", "WalkL*", "JumpL", "JumpR", "GlideL*", "GlideR*", "Idle*", "PoundL", "PoundR", "SpringL", "SpringR", "Death",
			"GlideL1*", "GlideL2*", "GlideL3*", "GlideL4*", "GlideL5*", "GlideR1*", "GlideR2*", "GlideR3*", "GlideR4*", "GlideR5*");
		player.AddComponent<CollisionHandlerPlayer>();
		PlayerAudioManager sounds = player.AddComponent<PlayerAudioManager>();
		sounds.JUMP = new AudioClip("Jump");
		sounds.SPRING_JUMP = new AudioClip("SpringJump");
		sounds.DEATH = new AudioClip("Death");
		sounds.ENEMY_STUN = new AudioClip("EnemyStun");
		sounds.COLLECT_CHERRY = new AudioClip("Cherry");
		sounds.COLLECT_GOLDENFRUIT = new AudioClip("GoldenFruit");
		player.AddComponent<AudioSource>();
		player.AddComponent<Renderer>();
		player.AddComponent<Rigidbody>();
		return player;
	}

	public static GameObject Platform(float x, float y, float width, PlatformMotion.MotionType motion = PlatformMotion.MotionType.Static)
	{
		// Collider and sprite are both width by 4, and the motion type defaults to Static.
		GameObject platform = Thing("Platform", "Platform", x, y, width, 4);
		Sprite(platform, width, 4);
		platform.AddComponent<PlatformMotion>().motionType = motion;
		return platform;
	}

	/// <summary>An essential fruit ("Cherry") or a golden one ("GoldenFruit").</summary>
	public static GameObject Pickup(float x, float y, bool golden)
	{
		GameObject pickup = Thing(golden ? "GoldenFruit" : "Cherry", "Pickup", x, y, 4, 4);
		// A golden fruit is the optional kind and a cherry the essential kind; both are 4 by 4.
		pickup.AddComponent<PickupController>().type = golden ? PickupController.PickUpType.PICKUP_OPTIONAL : PickupController.PickUpType.PICKUP_ESSENTIAL;
		return pickup;
	}

	public static GameObject Spring(float x, float y)
	{
		GameObject spring = Thing("Spring", "Spring", x, y, 10, 4);
		// One non-looping "Wobble" animation at index 0.
		Sprite(spring, 10, 4, "Wobble");
		spring.AddComponent<Spring>();
		return spring;
	}

	/// <summary>"Crow", "Snake" (pacing the platform given) or "Mushroom".</summary>
	public static GameObject Enemy(string kind, float x, float y, GameObject platform = null)
	{
		// Every kind gets the same 8 by 6 collider; only the sprite size differs.
		GameObject enemy = Thing(kind, "Enemy", x, y, 8, 6);
		if (kind == "Crow")
		{
			// "Stun*" is listed twice, at indices 2 and 3.
			Sprite(enemy, 10, 8, "FlyR*", "FlyL*", "Stun*", "Stun*", "AttackL*", "AttackR*");
			enemy.AddComponent<CrowMotion>();
		}
		else if (kind == "Snake")
		{
			Sprite(enemy, 8, 4, "Left*", "Right*", "Stun*");
			SnakeMotion snake = enemy.AddComponent<SnakeMotion>();
			// The platform is null unless one is passed.
			snake.platform = platform;
			snake.maxSpeed = 10;
			snake.acceleration = 1;
		}
		else
		{
			// Any kind other than "Crow" or "Snake" builds a mushroom.
			Sprite(enemy, 6, 6, "Wobble*");
			enemy.AddComponent<PoisonMushroomMotion>();
		}
		return enemy;
	}

	/// <summary>A crate with its "BoxTop" platform that breaks into the prefab given.</summary>
	public static GameObject Box(float x, float y, GameObject spawn, GameObject platform = null)
	{
		GameObject box = Thing("Box", "Misc", x, y, 10, 10);
		Sprite(box, 10, 10, "Break");
		BoxScript script = box.AddComponent<BoxScript>();
		// spawnThis holds just the one prefab given.
		script.spawnThis = new[] { spawn };
		script.platformRef = platform;
		// The top is a prefab of a 10 by 2 object tagged "Platform" at the origin.
		script.boxTop = Engine.Prefab(Thing("BoxTop", "Platform", 0, 0, 10, 2));
		return box;
	}

	/// <summary>A tutorial with its "StartTutorial" and "StopTutorial" triggers.</summary>
	public static GameObject Tutorial(float startX, float stopX, float y)
	{
		GameObject root = new GameObject("Tutorial");
		TutorialManager tutorial = root.AddComponent<TutorialManager>();
		// The prompts and the graphic start inactive.
		tutorial.arrow = BootScene.Inactive(new GameObject("ArrowPrompt"));
		tutorial.Key = BootScene.Inactive(new GameObject("KeyPrompt"));
		tutorial.tutorials = new[] { BootScene.Inactive(new GameObject("TutorialGraphic")) };
		GameObject text = BootScene.Prefab("HelpText");
		text.AddComponent<SpriteText>();
		tutorial.helpText = new[] { text };
		tutorial.tutorialText = "Tilt to glide";
		foreach (string name in new[] { "StartTutorial", "StopTutorial" })
		{
			// Both triggers are 4 wide and 40 tall at height y, children of the root; only x
			// differs.
			GameObject trigger = Thing(name, "Untagged", name == "StartTutorial" ? startX : stopX, y, 4, 40);
			trigger.AddComponent<TutorialHandler>();
			trigger.transform.parent = root.transform;
		}
		return root;
	}
}

/// <summary>Tests that play a stage: a save whose last played stage is Continue'd from the main menu.</summary>
public abstract class StageHost : Host
{
	/// <summary>
	/// Set by Play once the stage has loaded.
	/// </summary>
	protected GameObject player;
	protected PlayerMotionController motion;

	/// <summary>
	/// Order matters here. Register sets the content and resets statics before Boot, and the save
	/// must exist before Continue is pressed. Two frames then load the stage before the player is
	/// looked up.
	/// </summary>
	protected void Play(string stage, Action content)
	{
		StageScene.Register(content);
		StageScene.Save(SaveXml.pathForDocumentsFile("testFile"), stage);
		Boot();
		Press("ContinueButton");
		Run(2);
		Assert.Equal(stage, Application.loadedLevelName);
		player = Find("Player");
		motion = player.GetComponent<PlayerMotionController>();
	}

	protected static void Until(Func<bool> done, int steps = 900)
	{
		// Steps one frame at a time until done holds or the step limit is reached. At 60 frames a
		// second, the default 900 steps is 15 seconds of play.
		for (int i = 0; i < steps && !done(); i++) Engine.Step();
		// done is checked once more, so a timeout fails with the step count.
		Assert.True(done(), "not reached in " + steps + " steps");
	}

	protected static void Key(KeyCode key, bool down, int steps = 1)
	{
		// The key stays in this state after the steps run, until it is set again.
		Input.SetKey(key, down);
		Run(steps);
	}
}
