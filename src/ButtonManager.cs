/*
 * Routes menu buttons and the Android back key to the shared state stack in StateManagerGame, and
 * loads scenes through the LoadScene component on the LevelManager object. Start has to run first,
 * because it caches the references that most handlers use without null checks. Navigation follows
 * one pattern: edit the stack with PushState or PopState, then apply it with ChangeGameState. Some
 * handlers pop repeatedly until a named state is on top. Screen-specific work is passed to
 * MainMenuManager, LevelGUIManager or CutsceneHandler, each found by object name when the button
 * is pressed.
 */
using UnityEngine;

public class ButtonManager : MonoBehaviour {
	
	//! links to the full version on the app store
	const string fullVersionLink = "https://apps.example/full-version";
	
	//! variables to the level gui
	GameObject levelManagerRef;

	//! variable to store gameObject ref of the state manager
	public StateManagerGame stateManager;
	
	/// <summary>
	/// Resolved in Start from the LevelManager object and used by every handler that changes scene.
	/// </summary>
	private LoadScene loadScene;
	
	// for debugging purpose
	public bool isDebug;
		
	//! check if button is moving so when dragging it wont trigger the button
	//! this is aplicable to prevent from going back in the level select screen
	public bool isButtonMoving;
	
	//! check if its a reset confirmation dialog
	public bool isResetConfirmDialog;
  private string LOAD_SCENE = "LoadScene";
	
	// Use this for initialization
	void Awake () {
		
	}
	
	// Use this for initialization
	void Start () {
		
		
		levelManagerRef = GameObject.Find("LevelManager");
		loadScene = levelManagerRef.GetComponent(LOAD_SCENE) as LoadScene;
		
		/// find the state manager and get it reference
		GameObject stateRef = GameObject.Find("StateManagerGame");
		// Without a StateManagerGame object, stateManager keeps any value set in the Inspector,
		// and the missing object is only logged when isDebug is set.
		if (null != stateRef) {
			
			stateManager = stateRef.GetComponent("StateManagerGame") as StateManagerGame;
			
			if (null == stateManager && isDebug== true)
				Debug.LogError("stateManager is null");
		}
		else if (isDebug) {
			Debug.LogError("stateRef is null");
		}
	}
	
	// Update is called once per frame
	void Update () {
		if (Application.platform == RuntimePlatform.Android) {
			// GetKeyDown is true only on the frame the key goes down, so a long press acts once.
			if (Input.GetKeyDown(KeyCode.Escape)) {
				
				// The state manager is fetched again on each press rather than taken from Start.
				GameObject stateRef = GameObject.Find("StateManagerGame");
				if (null != stateRef) {
					
					stateManager = stateRef.GetComponent("StateManagerGame") as StateManagerGame;
		
					if (stateManager.currGameState == "STATE_MAIN_MENU")
						OnExitGame();
					
					else if (stateManager.currGameState == "STATE_PLAY")
						OnPauseButton();
					
					else if (stateManager.currGameState == "STATE_OPTIONS") {
						
						// In options, the back key first closes a pending reset confirmation and
						// only otherwise pops the options state.
						if (isResetConfirmDialog) {
							BackToOptionsMenu();
							// BackToOptionsMenu clears the flag only when MainMenuManager is
							// found, while this line clears it in every case.
							isResetConfirmDialog = false;
						}
						else { BackButton(); }
					}
					
					else if (stateManager.currGameState == "STATE_CUTSCENE" || stateManager.currGameState == "STATE_LEVEL_SELECT" 
						|| stateManager.currGameState == "STATE_STAGE_SELECT")
							ReturnMainMenuButton();
				}
			}
			
		}
		
	}
	
	/// <summary>
	/// Called when the exit button is pressed
	/// </summary>
	public void OnExitGame() {
		
		// On Android the exit goes through MainMenuManager's confirmation instead of quitting at
		// once; other platforms only log.
		if (Application.platform == RuntimePlatform.Android) {
		
			GameObject mainMenuRef = GameObject.Find("MainMenuManager");
			if (null != mainMenuRef) {
				
				MainMenuManager mainMenuManager = mainMenuRef.GetComponent("MainMenuManager") as MainMenuManager;
				mainMenuManager.onExitGameConfirm();
				
			}
		}
		else {
			Debug.Log("Not on Android Device");
		}
	}
	
	void ExitGame() {
		
		// quit the application
		if (Application.platform == RuntimePlatform.IPhonePlayer) {
			
		}
		else {
			
			// Progress is saved before Application.Quit so the session's state is written out; on
			// iPhone nothing happens.
			stateManager.SaveGameProgress();
			Application.Quit();
			}
	}
	
	void OnOpenFeint() {
		DebugStreamer.message = "OpenFeint Clicked";
		
		Debug.Log("OpenFeint Open");
		OpenFeint.LaunchDashboard();
		
	}
	
	/// <summary>
	/// Opens the full version store page only on iPhone; other platforms ignore the press.
	/// </summary>
	public void OnLiteVersionIconButton() {
		if(Application.platform == RuntimePlatform.IPhonePlayer) {
			Application.OpenURL(fullVersionLink);
		}
	}
	
	void OnPauseButton() {
		
		if (null == gameObject) {
			Debug.LogError("game object is empty");
		}
		
		if(null == stateManager) {
			Debug.LogError("state manager is empty");
		}
			// Pause is pushed on top of the current state, so a later PopState returns to the
			// state beneath it.
			stateManager.PushState("STATE_PAUSE");
			stateManager.ChangeGameState();
			
	}
	
	public void OnLevelRestart() {
		
		// The restart itself is handled by LevelManager, then the top state is popped so the state
		// below becomes current again.
		LevelManager levelManager = levelManagerRef.GetComponent("LevelManager") as LevelManager;
		levelManager.OnLevelRestart();
		
		
		// control for playing state
		stateManager.PopState();
		stateManager.ChangeGameState();
	}
	
	void ReturnMainMenuButton() {
		
		// Pops until the main menu is on top, so STATE_MAIN_MENU must be somewhere on the stack.
		while(stateManager.currGameState != "STATE_MAIN_MENU") {
			stateManager.PopState();
		}
		
		stateManager.ChangeGameState();
		
	}
	
	void ReturnToLevelSelect() {
		
		// Same unwinding as ReturnMainMenuButton, but it stops at STATE_LEVEL_SELECT and starts
		// the level select scene load before applying the state.
		while(stateManager.currGameState != "STATE_LEVEL_SELECT") {
			stateManager.PopState();
		}
		
		loadScene.LoadLevel("LevelSelectMenu");
		stateManager.ChangeGameState();
		
	}
	
	public void OnNextButton() {
		
		string currentGameStage;
		
		// Scene names are expected in the form Stage_n_m, and tokens[1] is the stage number; a
		// name without an underscore makes tokens[1] throw.
		string[] tokens = (Application.loadedLevelName).Split('_');
		
		// For example, from Stage_2_10 the rebuilt name matches and play returns to level select,
		// while from Stage_2_3 it does not and the next build index is loaded.
		currentGameStage = "Stage_" + tokens[1] + "_10";
		
		if (currentGameStage == Application.loadedLevelName) {
					
			while(stateManager.currGameState != "STATE_LEVEL_SELECT") {
				stateManager.PopState();
			}
		
			loadScene.LoadLevel("LevelSelectMenu");
			stateManager.ChangeGameState();
		}
		else {
			// Loads by build index, so each level must directly follow the previous one in the
			// build order.
			loadScene.LoadLevel(Application.loadedLevel + 1);
			
			// control for playing state
			stateManager.PopState();
			stateManager.ChangeGameState();
		}
	}
	
	void BackButton() {
		
		// Pops one state to return to the previous screen.
		stateManager.PopState();			
		stateManager.ChangeGameState();
		
	}
	
	void forwardButton() {
		
		// Skipping the tutorial is handled by LevelGUIManager; a missing object or component makes
		// the press do nothing.
		GameObject levelGUIManager = GameObject.Find("LevelGUIManager");
		if (null != levelGUIManager) {
			
			LevelGUIManager guiManager = levelGUIManager.GetComponent("LevelGUIManager") as LevelGUIManager;
			
			if (null != guiManager) {
				guiManager.OnSkipTutorial();
			}
		}
	}
	
	public void ContinueButton(string stageToLoad) {
		
		// Builds the full stack beneath play, so backing out of a continued stage passes through
		// stage select and level select as on the normal path; ChangeGameState is not called here.
		stateManager.PushState("STATE_LEVEL_SELECT");
		stateManager.PushState("STATE_STAGE_SELECT");
		
		stateManager.PushState("STATE_PLAY");
		loadScene.LoadLevel(stageToLoad);
	}
	
	void PlayButton() {
		
		if (isDebug == true)
			Debug.Log("Play button called");
		
		// Pushes level select and loads its scene without calling ChangeGameState.
		stateManager.PushState("STATE_LEVEL_SELECT");
		loadScene.LoadLevel("LevelSelectMenu");
		
	}
	
	void OnCreditsButton() {
		stateManager.PushState("STATE_CREDITS");
		stateManager.ChangeGameState();
	}
	
	void OnoptionsButton() {
		stateManager.PushState("STATE_OPTIONS");
		stateManager.ChangeGameState();
	}
		
	void OnReset() {
		GameObject mainMenuRef = GameObject.Find("MainMenuManager");
		if (null != mainMenuRef) {
			MainMenuManager mainMenuManager = mainMenuRef.GetComponent("MainMenuManager") as MainMenuManager;
			mainMenuManager.OnReset();
			// Set so that the Android back key in STATE_OPTIONS closes this dialog instead of
			// leaving options.
			isResetConfirmDialog = true;
		}
	}
	
	void ResetConfirmed() {
		
		// After the reset the options menu is shown again and the confirmation flag is cleared,
		// but only if MainMenuManager is found.
		stateManager.GameReset();
		GameObject mainMenuRef = GameObject.Find("MainMenuManager");
		if (null != mainMenuRef) {
			
			MainMenuManager mainMenuManager = mainMenuRef.GetComponent("MainMenuManager") as MainMenuManager;
			mainMenuManager.OnOptions();
			isResetConfirmDialog = false;
		}
	}
	
	void BackToOptionsMenu() {
		GameObject mainMenuRef = GameObject.Find("MainMenuManager");
		if (null != mainMenuRef) {
			MainMenuManager mainMenuManager = mainMenuRef.GetComponent("MainMenuManager") as MainMenuManager;
			mainMenuManager.OnOptions();
			isResetConfirmDialog = false;
		}
	}
	
	void TutorialSelect() {
		GameObject mainMenuRef = GameObject.Find("MainMenuManager");
		if (null != mainMenuRef) {
			
			MainMenuManager mainMenuManager = mainMenuRef.GetComponent("MainMenuManager") as MainMenuManager;
			mainMenuManager.OnTutorials();
			
		}
	}
	
	void ChangeControlKeys() {
		
		
		// Toggles between arrow keys and WSAD; the label names the scheme that the next press
		// switches to.
		stateManager.isArrowControlEnabled = !stateManager.isArrowControlEnabled;
		
		SpriteText text = GameObject.Find("ChangeControllerScheme").GetComponentInChildren<SpriteText>();
		
		if (stateManager.isArrowControlEnabled == true)
			text.Text = "Change to WSAD";
		else
			text.Text = "Change to ArrowKeys";

	}
	
	void OnFaceBook () {
		DebugStreamer.message = "button clicked";
		// Posts the total golden fruit count as text.
		SocialNetwork.FacebookMakeLevelPost(StateManagerGame.totalGoldenFruitsCollected.ToString());
	}
	
	void OnTwitter() {
		
	
		SocialNetwork.TwitterMakeLevelPost( StateManagerGame.totalGoldenFruitsCollected.ToString());
	}
	
	public void LevelSelectButton() {
		
		// ignore the press while the buttons are dragged or a cutscene is playing
		if (!isButtonMoving  && stateManager.currGameState != "STATE_CUTSCENE") {
			stateManager.PushState("STATE_STAGE_SELECT");
			stateManager.ChangeGameState();
		}
	}
	
	public void NextPage() {
		
		GameObject cutsceneHandlerControlObject = GameObject.Find ("CutsceneHandler");
		
		if (cutsceneHandlerControlObject != null) {
			CutsceneHandler cutsceneHandler = cutsceneHandlerControlObject.GetComponent("CutsceneHandler") 
			as CutsceneHandler;
		
			// [Hack]: cannot track last image of the cutscene in cutscene handler
			if (cutsceneHandler.pageNumber == cutsceneHandler.cutScenes.Length - 1) {
				
				// Clearing playCutscene makes CutsceneHandler.FixedUpdate destroy the pages and
				// the prompt, and pop STATE_CUTSCENE if it is current.
				cutsceneHandler.playCutscene = false;
				
			}
			else {
				// Starts the scroll that CutsceneHandler.FixedUpdate animates; pageNumber is
				// increased there once the scroll finishes.
				cutsceneHandler.nextPage = true;
			}
		}
	
	}
	
	public void PrevPage() {
		
		GameObject cutsceneHandlerControlObject = GameObject.Find ("CutsceneHandler");
		
		if (cutsceneHandlerControlObject != null) {
			CutsceneHandler cutsceneHandler = cutsceneHandlerControlObject.GetComponent("CutsceneHandler") 
			as CutsceneHandler;
		
			// Page 0 has no previous page.
			if (0 != cutsceneHandler.pageNumber)
				cutsceneHandler.prevPage = true;
		}
	}
	
	public void StageSelectButton(string stageId)   {
		
		// The state is applied before the scene load starts.
		stateManager.PushState("STATE_PLAY");
		stateManager.ChangeGameState();
		loadScene.LoadLevel(stageId);
		
		
	}
	
	void IncreaseS() {
		// No upper bound is applied.
		stateManager.SENSITIVITY += 0.1f;	
	}
	
	void DecreaseS() {
		// Steps stop once the value is 0.2 or lower, and rounding to one decimal keeps float error
		// from building up; for example, 0.3 becomes 0.2, after which 0.2 > 0.2 is false and
		// further presses do nothing.
		if (stateManager.SENSITIVITY > 0.2f) {
			stateManager.SENSITIVITY -= 0.1f;
			stateManager.SENSITIVITY = (float)System.Math.Round(stateManager.SENSITIVITY,1);
		}
	}
	
	void DefaultS() {
		// Restores the default sensitivity of 1.0.
		stateManager.SENSITIVITY = 1.0f;
	}
	
	void OnSlide() {
		
		UISlider uiSLider;
		
		GameObject controlObj = GameObject.Find("Slider");
		if (null != controlObj) {
			
			uiSLider = controlObj.GetComponent("UISlider") as UISlider;
			if (uiSLider.Value > 0.1f) {
			
			}
		}
	}
}
