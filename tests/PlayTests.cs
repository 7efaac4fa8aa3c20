// A stage played from Continue, with keys, tilt and touches, contacts from the trigger pass.
using System.Linq;
using UnityEngine;
using Xunit;
using S = PlayerMotionController.StatePlayer;
using A = AnimManagerPlayer;

public class PlayTests : StageHost
{
	int Anim { get { return player.GetComponent<PackedSprite>().CurAnimIndex; } }
	Vector3 At { get { return player.transform.position; } }

	// The outer box (player) and inner box (child) widths of the pose shown.
	void Shape(float outer, float inner)
	{
		Assert.Equal(outer, player.GetComponent<BoxCollider>().size.x, 3);
		Assert.Equal(inner, Get<BoxCollider>("PlayerPartialCollider").size.x, 3);
	}

	[Fact]
	public void PlayerWalksJumpsGlidesPoundsTurnsAndDiesBelowTheScreen()
	{
		Play("Stage_1_1", () => StageScene.Platform(60, 20, 60));
		Assert.Equal(S.IDLE, motion.CurrState);
		Assert.Equal(A.ANIM_IDLE, Anim);
		Shape(8.5f, 7.49f);

		// Space jumps an idle player; above the top a stalker follows; the jump pose gives way to the glide.
		Key(KeyCode.Space, true, 3);
		Key(KeyCode.Space, false);
		Assert.Equal(S.GLIDE, motion.CurrState);
		Assert.Equal(A.ANIM_JUMP_GLIDE_R, Anim);
		Shape(14.67f, 8.03f);
		Assert.Equal("Jump", player.audio.clip.name);
		Until(() => At.y > 70);
		Run(1);
		Assert.Equal(At.x, Find("Stalker(Clone)").transform.position.x);
		Until(() => Anim == A.ANIM_GLIDE_R_3);
		Shape(12.47f, 8.5f);

		// It glides down onto the lower platform and stands on it.
		Until(() => motion.CurrState == S.IDLE);
		Assert.Null(GameObject.Find("Stalker(Clone)"));
		Assert.Equal(28.9f, At.y, 3);
		Assert.Equal(A.ANIM_IDLE, Anim);

		// Walking right to the edge jumps by itself; past x 90 the player turns round.
		float x = At.x;
		Key(KeyCode.RightArrow, true, 5);
		Assert.Equal(S.WALK, motion.CurrState);
		Assert.Equal(A.ANIM_WALK_R, Anim);
		Assert.True(At.x > x);
		Until(() => motion.CurrState == S.GLIDE);
		Key(KeyCode.RightArrow, false);
		Assert.InRange(At.x, 85.7f, 86.5f);
		Until(() => PlayerMotionController.LastFrwdDir == PlayerMotionController.LEFT_DIR);
		Assert.Equal(A.ANIM_JUMP_GLIDE_L, Anim);
		Shape(12.95f, 8.14f);

		// Left tilts to level 1: facing left, the slowest fall and fastest speed.
		Key(KeyCode.LeftArrow, true, 13);
		Key(KeyCode.LeftArrow, false);
		Assert.Equal(PlayerMotionController.PULL_1, motion.velocityMin.y);
		Assert.Equal(A.ANIM_GLIDE_L_5, Anim);
		Shape(10.71f, 7.04f);
		x = At.x;
		Run(1);
		Assert.Equal(-210f / 60, At.x - x, 3);

		// Down pounds straight down, down to death below the screen.
		Until(() => At.x < 20);
		Key(KeyCode.DownArrow, true, 2);
		Assert.Equal(S.POUND, motion.CurrState);
		Assert.Equal(A.ANIM_POUND_L, Anim);
		Shape(10.21f, 8.01f);
		x = At.x;
		float y = At.y;
		Run(1);
		Assert.Equal(x, At.x);
		Assert.Equal(-150f / 60, At.y - y, 3);
		Until(() => motion.CurrState == S.DEATH);
		Run(1);
		Assert.Equal(new Vector3(0, -6, -1.5f), At);
		Assert.Equal(A.ANIM_DEATH, Anim);
		Assert.Equal("Death", player.audio.clip.name);
		Assert.Equal(StateManagerGame.STATE_GAME_OVER, State.currGameState);
		NoScriptErrors();
	}

	[Fact]
	public void OnAndroidTiltWalksAndPicksTheFiveGlideLevelsTwoFingersJumpThenPound()
	{
		Application.platform = RuntimePlatform.Android;
		Play("Stage_1_1", null);
		Input.acceleration = new Vector3(0, -0.2f, 0);
		Run(3);
		Assert.Equal(S.WALK, motion.CurrState);
		Input.acceleration = Vector3.zero;
		Run(2);
		Assert.Equal(S.IDLE, motion.CurrState);
		Touch finger = new Touch(0, Vector2.zero, TouchPhase.Began);
		Input.SetTouches(finger, finger);
		Run(3);
		Assert.Equal(S.GLIDE, motion.CurrState);
		Input.SetTouches();

		// Facing right, tilting back (level 1) falls fastest and flies slowest; each level has its own pose.
		float[] tilt = { 0.2f, 0.05f, 0, -0.05f, -0.2f };
		float[] fall = { PlayerMotionController.PULL_5, PlayerMotionController.PULL_4, PlayerMotionController.PULL_3, PlayerMotionController.PULL_2, PlayerMotionController.PULL_1 };
		float[] speed = { 50, 75, 100, 150, 210 };
		float[] outer = { 10.6f, 11.03f, 12.47f, 10.95f, 11.86f };
		float[] inner = { 8.37f, 8.2f, 8.5f, 7.8f, 8.33f };
		for (int level = 0; level < 5; level++)
		{
			Input.acceleration = new Vector3(0, tilt[level], 0);
			Run(2);
			Assert.Equal(A.ANIM_GLIDE_R_1 + level, Anim);
			Assert.Equal(fall[level], motion.velocityMin.y);
			Shape(outer[level], inner[level]);
			float x = At.x;
			Run(1);
			Assert.Equal(speed[level] / 60, At.x - x, 3);
		}

		// Two fingers again after letting go pound.
		Input.SetTouches(finger, finger);
		Run(2);
		Assert.Equal(S.POUND, motion.CurrState);
		NoScriptErrors();
	}

	[Fact]
	public void PlayerCollectsBouncesLandsPoundsBoxAndEnemyAndDiesOnContact()
	{
		GameObject underFeet = null, cherry = null, golden = null, spring = null, box = null, mushroom = null;
		Play("Stage_1_1", () =>
		{
			// Only the inner box meets these two: the fruit under the feet and a thin platform on the way down.
			underFeet = StageScene.Pickup(-55, 46, false);
			StageScene.Platform(33, 13.5f, 2);
			cherry = StageScene.Pickup(-30, 79, false);
			golden = StageScene.Pickup(0, 78, true);
			StageScene.Pickup(0, -200, false);
			spring = StageScene.Spring(60, 15);
			StageScene.Platform(20, 0, 40);
			box = StageScene.Box(-25, -10, Engine.Prefab(StageScene.Pickup(0, 0, true)));
			mushroom = StageScene.Enemy("Mushroom", -85, -20);
			StageScene.Enemy("Snake", -12, 3, StageScene.Platform(-12, 0, 10));
		});
		LevelManager level = Get<LevelManager>("LevelManager");
		Assert.False(underFeet.active);

		// The jump's arc takes both fruits, bounces on the spring, turns at the edge and lands.
		Key(KeyCode.Space, true, 3);
		Key(KeyCode.Space, false);
		Until(() => !golden.active);
		Assert.False(cherry.active);
		Assert.Equal(1, level.goldenFruitsCollected);
		Assert.Equal("GoldenFruit", player.audio.clip.name);
		Until(() => motion.VeclocityY > 0);
		Assert.Equal("SpringJump", player.audio.clip.name);
		Assert.True(spring.GetComponent<PackedSprite>().IsAnimating());
		Until(() => motion.CurrState == S.IDLE);
		// PlayerColliderManager dropped the thin platform; the player stands on the lower one.
		Assert.Equal(8.9f, At.y, 3);

		// Pounding breaks the box, which gives its fruit; the player springs up from it.
		Key(KeyCode.Space, true, 3);
		Key(KeyCode.Space, false);
		Until(() => At.x < -25);
		Key(KeyCode.DownArrow, true, 2);
		Until(() => motion.CurrState == S.GLIDE);
		Key(KeyCode.DownArrow, false);
		Assert.True(motion.VeclocityY > 0);
		// The relaunch holds the fall floor to the jump range (-120), not the pound's -150.
		Assert.Equal(-120f, motion.velocityMin.y);
		Assert.True(box.GetComponent<PackedSprite>().IsAnimating());
		Until(() => !box.active);
		Assert.Equal(new Vector3(-25, -10, 0), Find("GoldenFruit").transform.position);

		// Pounding the mushroom stuns it; gliding into the snake kills.
		Until(() => PlayerMotionController.LastFrwdDir == PlayerMotionController.RIGHT_DIR);
		Key(KeyCode.DownArrow, true, 2);
		Until(() => motion.CurrState == S.GLIDE);
		Key(KeyCode.DownArrow, false);
		Assert.True(mushroom.GetComponent<PoisonMushroomMotion>().isStunned);
		Assert.Equal("EnemyStun", player.audio.clip.name);
		Until(() => motion.CurrState == S.DEATH);
		Assert.InRange(At.y, 0, 15);
		NoScriptErrors();
	}

	[Fact]
	public void EnemiesAndPlatformsDoTheirRoundsAndRestartResetsThem()
	{
		GameObject crow = null, snake = null, mushroom = null, across = null, up = null;
		Play("Stage_1_1", () =>
		{
			crow = StageScene.Enemy("Crow", -85, 0);
			snake = StageScene.Enemy("Snake", 40, -37, StageScene.Platform(40, -40, 30));
			mushroom = StageScene.Enemy("Mushroom", -30, 30);
			StageScene.Platform(40, 53, 30);
			across = StageScene.Platform(-30, -80, 20, PlatformMotion.MotionType.Horizontal);
			up = StageScene.Platform(60, -90, 20, PlatformMotion.MotionType.Vertical);
		});
		CrowMotion crowMotion = crow.GetComponent<CrowMotion>();
		SnakeMotion snakeMotion = snake.GetComponent<SnakeMotion>();
		PoisonMushroomMotion poison = mushroom.GetComponent<PoisonMushroomMotion>();

		// The player pounds the mushroom, which wobbles while stunned, and lands on a platform.
		Key(KeyCode.Space, true, 3);
		Key(KeyCode.Space, false);
		Until(() => At.x > -30);
		Key(KeyCode.DownArrow, true, 2);
		Until(() => motion.CurrState == S.GLIDE);
		Key(KeyCode.DownArrow, false);
		Assert.True(poison.isStunned);
		Assert.True(mushroom.GetComponent<PackedSprite>().IsAnimating());
		Until(() => motion.CurrState == S.IDLE);
		Until(() => !poison.isStunned);
		Assert.False(mushroom.GetComponent<PackedSprite>().IsAnimating());

		// The crow climbed at the left, dives right down to the right edge, climbs again and dives left.
		Assert.Equal(EnemyMotion.EnemyState.STATE_ATTACK, crowMotion.currState);
		Until(() => crowMotion.currState == EnemyMotion.EnemyState.STATE_STRATEGY);
		Assert.InRange(crow.transform.position.x, 89, 90);
		Until(() => crowMotion.currState == EnemyMotion.EnemyState.STATE_ATTACK);
		Assert.InRange(crow.transform.position.y, 69, 70);
		float x = crow.transform.position.x;
		Run(1);
		Assert.True(crow.transform.position.x < x);
		// The snake turns at its platform's edge; the platforms move.
		Until(() => snakeMotion.velocitySnake.x > 0);
		Until(() => snakeMotion.velocitySnake.x < 0);
		Assert.InRange(snake.transform.position.x, 50.5f, 51.5f);
		Assert.NotEqual(-30, across.transform.position.x);
		Assert.Equal(-80, across.transform.position.y);
		Assert.NotEqual(-90, up.transform.position.y);
		Assert.Equal(60, up.transform.position.x);

		// Restart puts them all back.
		Press("PauseButton(Clone)");
		Get<UIButton>("RestartButton").Press();
		Assert.Equal(new Vector3(-85, 0, 0), crow.transform.position);
		Assert.Equal(EnemyMotion.EnemyState.STATE_STRATEGY, crowMotion.currState);
		Assert.Equal(40, snake.transform.position.x);
		Assert.Equal(Vector3.zero, snakeMotion.velocitySnake);
		Assert.Equal(new Vector3(-30, -80, 0), across.transform.position);
		Assert.Equal(new Vector3(60, -90, 0), up.transform.position);
		NoScriptErrors();
	}

	[Fact]
	public void LastEssentialFruitEndsTheStageAndItsRecordKeepsTheBest()
	{
		Play("Stage_1_1", () =>
		{
			StageScene.Pickup(-50, 76, true);
			StageScene.Pickup(-45, 78, true);
			StageScene.Pickup(-7, 80.5f, false);
		});
		LevelData level = (LevelData)Get<LevelDataHandler>("LevelDataHandler").levelDataList[0];
		StageData stage = (StageData)level.stages[0];

		// A jump takes both golden fruits, then the cherry ends the stage: sound, icons and text.
		Key(KeyCode.Space, true, 3);
		Key(KeyCode.Space, false);
		Until(() => State.currGameState == StateManagerGame.STATE_LEVEL_END);
		Assert.Equal("TwoPeanut", Find("LevelManager").audio.clip.name);
		Assert.Equal(2, GameObject.FindGameObjectsWithTag("Untagged").Count(go => go.name == "GoldenFruitIcon(Clone)"));
		Assert.Equal("Two golden fruits", Get<SpriteText>("MenuText").Text);
		Assert.NotNull(GameObject.Find("StageEndFeedback"));
		Assert.Null(GameObject.Find("PauseButton(Clone)"));
		Assert.Equal(0, Time.timeScale);
		Assert.NotNull(GameObject.Find("PlayerIdle(Clone)"));
		Assert.False(player.renderer.enabled);
		Assert.Equal(2, stage.fruitsPicked);
		Assert.True(stage.isCompleted);
		Assert.True(((StageData)level.stages[1]).isUnlocked);
		Assert.Equal(2, level.fruitsPicked);
		Assert.Equal(2, StateManagerGame.totalGoldenFruitsCollected);
		Assert.Equal("Stage_1_2", State.lastPlayedStage);

		// A key shows the end menu.
		Key(KeyCode.Return, true);
		Key(KeyCode.Return, false);
		Assert.Null(GameObject.Find("GoldenFruitIcon(Clone)"));
		foreach (string button in new[] { "NextButton", "RestartButton", "LevelSelectButton", "MainMenuButton" }) Find(button);

		// Played again walking off the edge, below the golden fruit: the record keeps the best.
		Press("RestartButton");
		Key(KeyCode.RightArrow, true);
		Until(() => motion.CurrState == S.GLIDE);
		Key(KeyCode.RightArrow, false);
		Until(() => State.currGameState == StateManagerGame.STATE_LEVEL_END);
		Assert.Equal("NoPeanut", Find("LevelManager").audio.clip.name);
		Assert.Equal("No golden fruit", Get<SpriteText>("MenuText").Text);
		Assert.Equal(2, stage.fruitsPicked);
		Assert.Equal(2, StateManagerGame.totalGoldenFruitsCollected);
		NoScriptErrors();
	}

	[Fact]
	public void PauseGameOverRestartNextAndBackToTheMenus()
	{
		GameObject box = null;
		Play("Stage_1_1", () =>
		{
			box = StageScene.Box(-20, 20, Engine.Prefab(StageScene.Pickup(0, 0, true)));
			StageScene.Pickup(20, 67, false);
			// Out of the way, a box with no top whose only item is a snake with no platform.
			StageScene.Box(300, 300, Engine.Prefab(StageScene.Enemy("Snake", 0, 0))).GetComponent<BoxScript>().boxTop = null;
		});

		// Pause stops time under its menu; skipping the tutorial restores time; resume plays on.
		Press("PauseButton(Clone)");
		Assert.Equal(StateManagerGame.STATE_PAUSE, State.currGameState);
		Assert.Equal(0, Time.timeScale);
		foreach (string button in new[] { "ResumeButton", "RestartButton", "LevelSelectButton", "MainMenuButton" }) Find(button);
		Press("ForwardButton");
		Assert.Equal(1, Time.timeScale);
		Press("ResumeButton");
		Assert.Equal(StateManagerGame.STATE_PLAY, State.currGameState);
		Assert.Null(GameObject.Find("ResumeButton"));
		Find("PauseButton(Clone)");

		// The player pounds the box open, then falls below the screen: game over, then on a key its menu.
		Key(KeyCode.Space, true, 3);
		Key(KeyCode.Space, false);
		Until(() => At.x > -25);
		Key(KeyCode.DownArrow, true, 2);
		Until(() => motion.CurrState == S.GLIDE);
		Key(KeyCode.DownArrow, false);
		Until(() => State.currGameState == StateManagerGame.STATE_GAME_OVER);
		Assert.False(box.active);
		Assert.Equal("Game Over", Get<SpriteText>("MenuText").Text);
		Assert.Equal(0, Time.timeScale);
		Assert.Null(GameObject.Find("RestartButton"));
		Key(KeyCode.Return, true);
		Key(KeyCode.Return, false);
		foreach (string button in new[] { "RestartButton", "LevelSelectButton", "MainMenuButton" }) Find(button);
		Assert.Null(GameObject.Find("NextButton"));

		// Restart: the player at its start, the box whole again, play on.
		Press("RestartButton");
		Assert.Equal(StateManagerGame.STATE_PLAY, State.currGameState);
		Assert.Equal(1, Time.timeScale);
		Assert.Equal(S.IDLE, motion.CurrState);
		Assert.Equal(new Vector3(-60, 58.9f, 0), At);
		Assert.True(box.active);
		Find("BoxTop");
		Assert.Null(GameObject.Find("GoldenFruit"));

		// Turned right again (the facing outlives the restart), a jump takes the cherry; Next plays the next stage.
		Key(KeyCode.RightArrow, true, 3);
		Key(KeyCode.RightArrow, false, 2);
		Key(KeyCode.Space, true, 3);
		Key(KeyCode.Space, false);
		Until(() => State.currGameState == StateManagerGame.STATE_LEVEL_END);
		Key(KeyCode.Return, true);
		Key(KeyCode.Return, false);
		Press("NextButton");
		Run(1);
		Assert.Equal("Stage_1_2", Application.loadedLevelName);
		Assert.Equal(StateManagerGame.STATE_PLAY, State.currGameState);
		Assert.Equal(1, Time.timeScale);

		// From the pause menu to the main menu, Continue back, then to level select.
		Press("PauseButton(Clone)");
		Press("MainMenuButton");
		Run(1);
		Assert.Equal("MainMenuScene", Application.loadedLevelName);
		Assert.Equal(StateManagerGame.STATE_MAIN_MENU, State.currGameState);
		Press("ContinueButton");
		Run(1);
		Assert.Equal("Stage_1_2", Application.loadedLevelName);
		Press("PauseButton(Clone)");
		Press("LevelSelectButton");
		Assert.Equal("LevelSelectMenu", Application.loadedLevelName);
		Assert.Equal(StateManagerGame.STATE_LEVEL_SELECT, State.currGameState);
		Assert.Equal(1, Time.timeScale);
		NoScriptErrors();
	}

	[Fact]
	public void NextAfterTheTenthStageGoesToLevelSelectWithNoStageToUnlock()
	{
		Play("Stage_1_10", () => StageScene.Pickup(-30, 79, false));
		Key(KeyCode.Space, true, 3);
		Key(KeyCode.Space, false);
		Until(() => State.currGameState == StateManagerGame.STATE_LEVEL_END);
		Assert.Equal("Stage_1_10", State.lastPlayedStage);
		Assert.True(((StageData)((LevelData)Get<LevelDataHandler>("LevelDataHandler").levelDataList[0]).stages[9]).isCompleted);
		Key(KeyCode.Return, true);
		Press("NextButton");
		Assert.Equal("LevelSelectMenu", Application.loadedLevelName);
		Assert.Equal(StateManagerGame.STATE_LEVEL_SELECT, State.currGameState);
		Assert.Equal(1, Time.timeScale);
		NoScriptErrors();
	}

	[Fact]
	public void TutorialTriggerShowsThePromptUntilStopPauseOrFiveSeconds()
	{
		TutorialManager tutorial = null;
		Play("Stage_1_1", () => tutorial = StageScene.Tutorial(-52, -42, 60).GetComponent<TutorialManager>());
		GameObject arrow = tutorial.arrow, text = tutorial.textClone;

		// Walking into the start trigger shows the arrow prompt (the arrow scheme) and the text.
		Key(KeyCode.RightArrow, true);
		Until(() => arrow.active);
		Assert.True(text.active);
		Assert.Equal("Tilt to glide", text.GetComponent<SpriteText>().Text);
		Assert.False(tutorial.Key.active);
		// The stop trigger hides them.
		Until(() => !arrow.active);
		Key(KeyCode.RightArrow, false, 3);
		Assert.False(text.active);

		// Back at the start trigger, shown again; a pause hides them.
		Press("PauseButton(Clone)");
		Press("ResumeButton");
		Key(KeyCode.LeftArrow, true);
		Until(() => arrow.active);
		Key(KeyCode.LeftArrow, false);
		Press("PauseButton(Clone)");
		Assert.False(arrow.active);
		Assert.False(text.active);

		// Standing in the trigger after resuming shows them again, for five seconds.
		Press("ResumeButton");
		Run(1);
		Assert.True(arrow.active);
		float shown = Time.time;
		Until(() => !arrow.active);
		Assert.InRange(Time.time - shown, 4.4f, 5.6f);
		Assert.False(text.active);
		NoScriptErrors();
	}

	[Fact]
	public void HudShowsStageAndSensitivityDebugLinesLastRectAndTimer()
	{
		Play("Stage_2_3", null);
		Assert.Equal(new[] { "2-3", "1" }, GUI.Labels);

		for (int i = 1; i <= 7; i++)
		{
			DebugStreamer.message = "line " + i;
			Run(1);
		}
		Assert.Equal("line 3\nline 4\nline 5\nline 6\nline 7", Find("Debug Streamer").guiText.text);

		VisualDebugger.DrawRect(new Bounds(new Vector3(10, 20, 0), new Vector3(4, 6, 0)));
		Run(1);
		Assert.Equal(new Rect(8, 17, 4, 6), GUI.TextureRects.Single());

		float start = Time.time;
		Timer.StartTimer(2);
		Until(() => Timer.timerStopped);
		Assert.InRange(Time.time - start, 1f, 2.05f);
		Timer.StartTimer(2);
		Run(1);
		Assert.False(Timer.timerStopped);
		NoScriptErrors();
	}
}
