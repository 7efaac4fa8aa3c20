using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

// Level select, swipes, unlocking, intro cutscene, stage select, playing a stage;
// from the main menu's PlayButton into the LevelSelectMenu scene (tests/LevelSelectScene.cs).
public class LevelSelectTests : Host
{
	// A level as the game saves it: the first stages unlocked with these golden fruit counts.
	static string Level(int id, int fruits, bool unlocked, params int[] openStages)
	{
		List<string> stages = new List<string>();
		for (int n = 1; n <= BootScene.STAGES; n++)
		{
			// Stages past openStages are locked, not completed and hold 0 fruit. Level(1, 5, true,
			// 2, 1) gives Stage_1_1 two and Stage_1_2 one.
			bool open = n <= openStages.Length;
			stages.Add("{\"id\":\"Stage_" + id + "_" + n + "\",\"fruitsPicked\":" + (open ? openStages[n - 1] : 0)
				+ ",\"isUnlocked\":" + (open ? "true" : "false") + ",\"isCompleted\":" + (open ? "true" : "false") + "}");
		}
		return "{\"id\":\"" + id + "\",\"fruitsPicked\":" + fruits + ",\"isUnlocked\":" + (unlocked ? "true" : "false")
			+ ",\"Stages\":[" + string.Join(",", stages) + "]}";
	}

	/// <summary>
	/// Level 1 holds 5 golden fruit over two stages; levels 2 and 3 are locked.
	/// </summary>
	static readonly string[] Saved = { Level(1, 5, true, 2, 1), Level(2, 3, false), Level(3, 0, false) };

	// Boots (with this save unless golden < 0) and presses Play.
	void Enter(int golden, params string[] levels)
	{
		// A negative count writes no save, so the game boots as on its first run.
		if (golden >= 0)
			File.WriteAllText(SaveFile, "{\"playerName\":\"Player\",\"isLite\":false,\"lastPlayedStage\":null,\"facebookText\":\"\",\"twitterText\":\"\","
				+ "\"Sensitiveness\":0.5,\"GoldenPeanuts\":" + golden + ",\"Levels\":[" + string.Join(",", levels) + "]}\n");
		Boot();
		LevelSelectScene.Register();
		Press("PlayButton");
		Run(2);
	}

	/// <summary>
	/// Began, Moved and Ended take a step each, then 60 steps let the row settle. A negative dx
	/// moves focus to the next level.
	/// </summary>
	static void Swipe(float dx)
	{
		Input.SetTouches(new Touch(0, new Vector2(300, 200), TouchPhase.Began));
		Engine.Step();
		Input.SetTouches(new Touch(0, new Vector2(300 + dx, 200), TouchPhase.Moved));
		Engine.Step();
		Input.SetTouches(new Touch(0, new Vector2(300 + dx, 200), TouchPhase.Ended));
		Engine.Step();
		Input.SetTouches();
		Run(60);
	}

	static void Key(KeyCode key)
	{
		// Held for just one step, so GetKeyDown is seen once.
		Input.SetKey(key, true);
		Engine.Step();
		Input.SetKey(key, false);
		Run(60);
	}

	static LevelSelectMenuManager Manager { get { return Get<LevelSelectMenuManager>("LevelSelectMenuManager"); } }
	/// <summary>
	/// Focus is 1-based: levelIndex 0 is level 1.
	/// </summary>
	static int Focus { get { return Get<ButtonMotion>("LevelSelectMenuManager").levelIndex + 1; } }
	static LevelSelectId Level(int id) { return Get<LevelSelectId>("LevelSelectButton_" + id); }
	static int Fruits { get { return GameObject.FindGameObjectsWithTag("Pickup").Length; } }
	static string Sound { get { AudioClip clip = Manager.audio.clip; return null == clip ? null : clip.name; } }

	[Fact]
	public void PlayOpensLevelSelectWithSavedLocksAndJar()
	{
		Enter(5, Saved);
		Assert.Equal("LevelSelectMenu", Application.loadedLevelName);
		Assert.Equal(StateManagerGame.STATE_LEVEL_SELECT, State.currGameState);
		// Slots are 130 apart from x = 10: level 1 at 10, level 2 at 140, level 3 at 270,
		// UpcomingLevels at 400.
		for (int i = 1; i < LevelSelectScene.LEVELS; i++) Assert.Equal(130 * (i - 1) + 10, Level(i).transform.position.x);
		Assert.Equal(400f, Find("UpcomingLevels").transform.position.x);
		Assert.False(Level(1).levelLock.active);
		Assert.True(Level(2).levelLock.active);
		Assert.True(Level(3).levelLock.active);
		// One Pickup for each golden fruit of the focused level: 5 for level 1, then 3 for level
		// 2.
		Assert.Equal(5, Fruits);
		Assert.True(Manager.handPointer.active);
		NoScriptErrors();
	}

	[Fact]
	public void SwipeAndArrowMoveTheRowOneLevel()
	{
		Enter(5, Saved);
		Swipe(-100);
		Assert.Equal(2, Focus);
		Assert.Equal(0f, Level(2).transform.position.x);
		Assert.Equal(3, Fruits);
		Assert.Equal("Swipe", Sound);
		Assert.False(Manager.handPointer.active);
		Key(KeyCode.LeftArrow);
		Assert.Equal(1, Focus);
		Assert.Equal(0f, Level(1).transform.position.x);
		Assert.Equal(5, Fruits);
		NoScriptErrors();
	}

	[Fact]
	public void EnoughGoldenFruitSwipesToTheLockedLevelAndUnlocksIt()
	{
		Enter(12, Level(1, 12, true, 2, 2, 2, 2, 2, 2), Level(2, 0, false), Level(3, 0, false));
		ParticleEmitter particles = Get<ParticleEmitter>("ParticleEmitter");
		// Level 1's six stages hold 12, so the row moves to locked level 2 by itself and opens it;
		// the lock shows until the burst ends.
		Run(40);
		Assert.Equal(2, Focus);
		Assert.Equal(0f, Level(2).transform.position.x);
		Assert.True(Level(2).isLevelUnlocked);
		Assert.True(Level(2).levelLock.active);
		Assert.True(particles.emit);
		Assert.Equal("LockOpen", Sound);
		Run(90);
		Assert.False(Level(2).levelLock.active);
		Assert.False(particles.emit);
		Assert.True(Level(3).levelLock.active);
		NoScriptErrors();
	}

	[Fact]
	public void FirstRunPlaysTheCutsceneThenLevelSelect()
	{
		Enter(-1);
		Assert.Equal(StateManagerGame.STATE_CUTSCENE, State.currGameState);
		CutsceneHandler cutscene = Get<CutsceneHandler>("CutsceneHandler");
		GameObject[] pages = cutscene.cutScenes;
		GameObject prompt = Find("SwipePrompt(Clone)");
		Assert.True(pages[0].active && pages[1].active);
		Swipe(-100);
		Assert.Equal(1, cutscene.pageNumber);
		Assert.Equal(0f, pages[1].transform.position.x);
		// Back at the default speed, where a step moves the pages less than half a unit.
		cutscene.maxSpeed = 15f;
		Swipe(100);
		// At that speed the return takes hundreds of steps.
		Run(800);
		Assert.Equal(0, cutscene.pageNumber);
		Assert.Equal(0f, pages[0].transform.position.x);
		cutscene.maxSpeed = 300f;
		Swipe(-100);
		Swipe(-100);
		// Leaving the last page destroys the pages, the prompt and the handler itself.
		Assert.True(null == pages[0] && null == pages[1] && null == prompt);
		Assert.True(null == cutscene);
		Assert.Equal(StateManagerGame.STATE_LEVEL_SELECT, State.currGameState);
		Assert.Equal(1, Focus);
		NoScriptErrors();
	}

	[Fact]
	public void PickingALevelShowsItsSavedStagesAndBackReturns()
	{
		Enter(5, Saved);
		Press("LevelSelectButton_1");
		Engine.Step();
		Assert.Equal(StateManagerGame.STATE_STAGE_SELECT, State.currGameState);
		Find("StageSelect_L1");
		Assert.Null(GameObject.Find("StageSelect_L2"));
		Assert.Null(GameObject.Find("LevelSelectButton_1"));
		Assert.Null(GameObject.Find("Jar"));
		StageSelectId[] stages = { Get<StageSelectId>("Stage1"), Get<StageSelectId>("Stage2"), Get<StageSelectId>("Stage3") };
		Assert.Equal("Stage_1_1", stages[0].stageButtonId);
		Assert.Equal(StageSelectId.FruitStatus.FullRing, stages[0].fruitStatus);
		// Stage 1 has two fruit (full ring, index 1) and stage 2 one (half ring, index 0); stage 3
		// is locked and has no ring.
		Assert.Equal(1, stages[0].goldenFruitFeedback.GetComponent<PackedSprite>().CurAnimIndex);
		Assert.Equal(0, stages[1].goldenFruitFeedback.GetComponent<PackedSprite>().CurAnimIndex);
		Assert.False(stages[2].goldenFruitFeedback.active);
		Assert.False(stages[1].stageLock.active);
		Assert.True(stages[2].stageLock.active);
		// New values for a shown button change its ring and lock.
		stages[2].Initialize("Stage_1_3", true, true, 2);
		Engine.Step();
		Assert.Equal(1, stages[2].goldenFruitFeedback.GetComponent<PackedSprite>().CurAnimIndex);
		Assert.False(stages[2].stageLock.active);
		Press("BackButton");
		Assert.Equal(StateManagerGame.STATE_LEVEL_SELECT, State.currGameState);
		Find("LevelSelectButton_1");
		Assert.Null(GameObject.Find("Stage1"));
		Assert.Null(GameObject.Find("StageSelect_L1"));
		NoScriptErrors();
	}

	[Fact]
	public void UnlockedStageLoadsAfterTheBurst_LockedOneDoesNothing()
	{
		Enter(5, Saved);
		Press("LevelSelectButton_1");
		ParticleEmitter particles = Get<ParticleEmitter>("ParticleEmitter");
		Press("Stage3");
		Run(90);
		Assert.Equal(1, Get<AudioSource>("StageLockedSound").timesPlayed);
		Assert.False(particles.emit);
		Assert.Equal(StateManagerGame.STATE_STAGE_SELECT, State.currGameState);
		Press("Stage1");
		Assert.True(particles.emit);
		Assert.Equal("LevelSelectMenu", Application.loadedLevelName);
		Run(60);
		Assert.Equal("Stage_1_1", Application.loadedLevelName);
		Assert.Equal(StateManagerGame.STATE_PLAY, State.currGameState);
		NoScriptErrors();
	}

	[Fact]
	public void SwipesNeverPassTheEnds_WsadKeysAndVerticalDragsIgnored()
	{
		Enter(5, Saved);
		// With arrow control off, RightArrow is ignored and A cannot pass the first level. The
		// drag below is more vertical than horizontal.
		State.isArrowControlEnabled = false;
		Key(KeyCode.A);
		Key(KeyCode.RightArrow);
		Input.SetTouches(new Touch(0, new Vector2(300, 200), TouchPhase.Began));
		Engine.Step();
		Input.SetTouches(new Touch(0, new Vector2(200, 300), TouchPhase.Moved));
		Run(2);
		Input.SetTouches();
		Assert.Equal(1, Focus);
		Assert.Null(Sound);
		// One D more than there are moves. Focus stops on UpcomingLevels and the extra press plays
		// no sound, hence LEVELS - 1.
		for (int i = 1; i <= LevelSelectScene.LEVELS; i++) Key(KeyCode.D);
		Assert.Equal(LevelSelectScene.LEVELS, Focus);
		Assert.Equal(0f, Find("UpcomingLevels").transform.position.x);
		Assert.Equal(LevelSelectScene.LEVELS - 1, Get<AudioSource>("LevelSelectMenuManager").timesPlayed);
		NoScriptErrors();
	}

	[Fact]
	public void LevelShortOfItsGoldenFruitStaysLockedAndCannotBePicked()
	{
		// 23 golden fruit with level 2 at 11 is not enough to open level 3.
		Enter(23, Level(1, 12, true, 2), Level(2, 11, true, 2), Level(3, 0, false));
		Assert.Equal(1, Focus);
		Key(KeyCode.RightArrow);
		Key(KeyCode.RightArrow);
		Assert.Equal(3, Focus);
		Assert.False(Level(3).isLevelUnlocked);
		Assert.True(Level(3).levelLock.active);
		Assert.Equal("Swipe", Sound);
		Press("LevelSelectButton_3");
		Assert.Equal(StateManagerGame.STATE_LEVEL_SELECT, State.currGameState);
		Assert.Equal(1, Get<AudioSource>("LevelLockedSound").timesPlayed);
		NoScriptErrors();
	}

	[Fact]
	public void CutsceneButtonsTurnPages_FirstStageSelectWritesTheSave()
	{
		Enter(-1);
		CutsceneHandler cutscene = Get<CutsceneHandler>("CutsceneHandler");
		string[] buttons = { "PrevPageButton", "NextPageButton", "PrevPageButton", "NextPageButton" };
		int[] pages = { 0, 1, 0, 1 };
		for (int i = 0; i < buttons.Length; i++)
		{
			Press(buttons[i]);
			Run(60);
			Assert.Equal(pages[i], cutscene.pageNumber);
		}
		Press("NextPageButton");
		Assert.Equal(StateManagerGame.STATE_LEVEL_SELECT, State.currGameState);
		// A first run writes no save until the first level is picked.
		Assert.False(File.Exists(SaveFile));
		Press("LevelSelectButton_1");
		Assert.True(State.isSaveFilePresent);
		string save = File.ReadAllText(SaveFile);
		Assert.Contains("{\"id\":\"1\",\"fruitsPicked\":0,\"isUnlocked\":true,", save);
		Assert.Contains("{\"id\":\"Stage_3_10\",\"fruitsPicked\":0,\"isUnlocked\":false,", save);
		Assert.Contains("\"Sensitiveness\":0.5,", save);
		// Storing again keeps one record a level.
		Get<LevelDataHandler>("LevelDataHandler").PrepareDataToStore();
		Assert.Equal(LevelSelectScene.LEVELS, Get<LevelDataHandler>("LevelDataHandler").levelDataList.Count);
		Assert.True(Get<StageSelectId>("Stage2").stageLock.active);
		NoScriptErrors();
	}
}
