using UnityEngine;

/// <summary>
/// Controls the in-level HUD and the pause, game-over and level-end menus, which all share a single
/// set of buttons that are moved into place for each screen.
/// </summary>
public class LevelGUIManager : MonoBehaviour {
	
	//! state manager reference
	private GameObject stateManagerGameObject;
	private const string STATE_MANAGER_GAME = "StateManagerGame";
	
	//! level manager reference
  private GameObject levelManagerRef;
	private const string LEVEL_MANAGER = "LevelManager";
	
	//! tags of the object
	private const string TAG_ENEMY = "Enemy";
	private const string TAG_PLAYER = "Player";
	
	//! screen where the menu screen is dislpayed
	public GameObject inGameMenuScreen;
	
	//! button to trigger the resume
	public GameObject resumeMenuButton;
	
	//! button to trigger restart the game
	public GameObject restartMenuButton;
	
	//! button to go back to the main menu
	public GameObject mainMenuButton;
	
	//! the pause button gameobject
	public GameObject pauseButton;
	
	//! next button game object
	public GameObject nextButton;
	
	//! level select button
	public GameObject levelSelectButton;
	
	//! score
	public GameObject score;
	
	//! text for game over and pause
	public GameObject menuText;

	//! menu text reference to change the text
	private SpriteText spriteText;
	
	//! golden fruit gameobject reference
	public GameObject goldenFruit;
	
	//! object that feedbacks to user if they got the item or not
	public GameObject stageEndFeedback;
	
	//! empty peanut layout object
	public GameObject emptyPeanutLayout;
	
	//! golden fruit clone ref
	private GameObject goldenFruitClone1;
	private GameObject goldenFruitClone2;
	
	//! clone of menu screens
	private Object cloneMenuScreen;
	private Object cloneResumeButton;
	private Object cloneRestartButton;
	private Object cloneMainMenuButton;
	private GameObject clonePasueButton;
	
	//!position of the button
	public Vector3 posButton = new Vector3(4.0f, 70.0f, -2.0f);
	
	//! check if the feedback has been displayed
	public bool isFeedBackDisplayed;
	
	// for UI button for the feedback screen
	private UIButton uiButton;
	
	// texts shown at game over and at the end of the level
	public string atGameOver;
	public string noPeanutCollected;
	public string onePeanutCollected;
	public string twoPeanutCollected;
	
	//! for debugging purpose
	public bool isDebug;
	
	//! reference to statemanagerGaem
	StateManagerGame stateManagerGame;
	
	//! reference to level manager
	LevelManager levelManager;
	
	// use for initialization
	void Awake() {
		
		stateManagerGameObject = GameObject.Find(STATE_MANAGER_GAME);
		levelManagerRef = GameObject.Find(LEVEL_MANAGER);
		
		if (null != levelManagerRef) {
			levelManager = levelManagerRef.GetComponent(LEVEL_MANAGER) as LevelManager;
		}
		
		if (null != stateManagerGameObject) {
			stateManagerGame = stateManagerGameObject.GetComponent(STATE_MANAGER_GAME) as StateManagerGame;
			
			if (null != stateManagerGame) {
				// register the state
				stateManagerGame.Register("STATE_PLAY", this.gameObject);
				stateManagerGame.Register("STATE_PAUSE", this.gameObject);
				stateManagerGame.Register("STATE_LEVEL_END", this.gameObject);
				stateManagerGame.Register("STATE_GAME_OVER", this.gameObject);
				
				// Records the scene so a later continue can reload it.
				stateManagerGame.lastPlayedStage = Application.loadedLevelName;
			}
		}
		
		// for win and feedback purpose
		if (null != menuText) {
			spriteText = menuText.GetComponent("SpriteText") as SpriteText;
			menuText.SetActiveRecursively(false);
		}
		
		// The pause button is cloned at its HUD position; only the clone is shown or hidden later
		// on.
		clonePasueButton = Instantiate(pauseButton, new Vector3(-81.58154f, 52.39547f, -1.5f), Quaternion.identity) as GameObject;
		score.SetActiveRecursively(true);
	}
	
	// use for initialization
	void Start () {
		
		// set menu active false for now
		inGameMenuScreen.SetActiveRecursively(false);
		resumeMenuButton.SetActiveRecursively(false);
		restartMenuButton.SetActiveRecursively(false);
		mainMenuButton.SetActiveRecursively(false);
		levelSelectButton.SetActiveRecursively(false);
		nextButton.SetActiveRecursively(false);
		
		if ( null != stageEndFeedback) {
			uiButton = stageEndFeedback.GetComponent("UIButton") as UIButton;
			uiButton.scriptWithMethodToInvoke = this;
			stageEndFeedback.SetActiveRecursively(false);
			emptyPeanutLayout.SetActiveRecursively(false);
		}
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	//! when game is paused
	public void OnPauseTriggered() {
		
		inGameMenuScreen.SetActiveRecursively(true);
		
		resumeMenuButton.SetActiveRecursively(true);
		resumeMenuButton.transform.position = new Vector3(0.2115479f, 38.6564f, -3.0f);
		restartMenuButton.SetActiveRecursively(true);
		restartMenuButton.transform.position = new Vector3(0.2115479f, 16.003098f, -3.0f);
		levelSelectButton.SetActiveRecursively(true);
		levelSelectButton.transform.position = new Vector3(0.2115479f, -6.9547f, -3.0f);
		
		
		mainMenuButton.SetActiveRecursively(true);
		mainMenuButton.transform.position = new Vector3(0.2115479f, -28.7716f, -3.0f);
		
		clonePasueButton.SetActiveRecursively(false);
		
		// Stopping time freezes gameplay while the menu is open; OnSkipTutorial sets timeScale
		// back to 1.
		Time.timeScale = 0.0f;
		
	}
	
	//! level ended
	public void OnLevelEnd() {
		
		// Runs in two stages: the first call shows the fruit feedback and points the feedback
		// button back at this method, and the second call clears it and shows the menu.
		if (isFeedBackDisplayed == true) {
			Destroy(goldenFruitClone1);
			Destroy(goldenFruitClone2);
			
			stageEndFeedback.SetActiveRecursively(false);
			emptyPeanutLayout.SetActiveRecursively(false);
			inGameMenuScreen.SetActiveRecursively(true);
			
			nextButton.SetActiveRecursively(true);
			nextButton.transform.position = new Vector3(0.2115479f, 31.65373f, -3.0f);
			restartMenuButton.SetActiveRecursively(true);
			restartMenuButton.transform.position = new Vector3(0.2115479f, 10.702957f, -3.0f);
			levelSelectButton.SetActiveRecursively(true);
			levelSelectButton.transform.position = new Vector3(0.2115479f, -12.31406f, -3.0f);
			mainMenuButton.SetActiveRecursively(true);
			mainMenuButton.transform.position = new Vector3(0.2115479f, -32.7716f, -3.0f);
		}
		else {
			
			if (null != menuText) {
					
				stageEndFeedback.SetActiveRecursively(true);
				emptyPeanutLayout.SetActiveRecursively(true);
				
				menuText.SetActiveRecursively(true);
				spriteText.color = new Color(1.0f, 1.0f, 1.0f);
				
				
				// Shows one golden fruit icon per fruit collected; any count other than 1 or 2
				// shows the no-fruit text.
				if (levelManager.goldenFruitsCollected == 1) {
					goldenFruitClone1 = Instantiate(goldenFruit, new Vector3(-4.483985f, 22.7985f, -3.0f), Quaternion.identity) as GameObject;					
					spriteText.Text = onePeanutCollected;
				}
				else if (levelManager.goldenFruitsCollected == 2) {
					goldenFruitClone1 = Instantiate(goldenFruit, new Vector3(-4.483985f, 22.7985f, -3.0f), Quaternion.identity) as GameObject;
					goldenFruitClone2 = Instantiate(goldenFruit, new Vector3(4.552587f, 22.7985f, -3.0f), Quaternion.identity) as GameObject;
					spriteText.Text = twoPeanutCollected;
				}
				else {
					spriteText.Text = noPeanutCollected;
				}
			}
			
			clonePasueButton.SetActiveRecursively(false);
			stageEndFeedback.SetActiveRecursively(true);
			// EZ GUI calls this method by name when the feedback button is pressed.
			uiButton.methodToInvoke = "OnLevelEnd";
			isFeedBackDisplayed = true;
			
		}
		
		Time.timeScale = 0.0f;
	}
	
	//! game over
	public void OnGameOver() {
		
		// Same two-stage flow as level end, with no fruit icons.
		if (isFeedBackDisplayed == true) {
			stageEndFeedback.SetActiveRecursively(false);
			
			inGameMenuScreen.SetActiveRecursively(true);
			
			restartMenuButton.SetActiveRecursively(true);
			restartMenuButton.transform.position = new Vector3(0.2115479f, 24.35509f, -3.0f);
			mainMenuButton.SetActiveRecursively(true);
			
			mainMenuButton.transform.position = new Vector3(0.2115479f, -27.7716f, -3.0f);
			levelSelectButton.SetActiveRecursively(true);
			levelSelectButton.transform.position = new Vector3(0.2115479f, -1.19203f, -3.0f);
		}
		else {
			
			if (null != menuText) {
				
				menuText.SetActiveRecursively(true);
				
				spriteText.color = new Color(1.0f, 1.0f, 1.0f);
				
				spriteText.Text = atGameOver;
			}
			
			clonePasueButton.SetActiveRecursively(false);
			stageEndFeedback.SetActiveRecursively(true);
			uiButton.methodToInvoke = "OnGameOver";
			isFeedBackDisplayed = true;
		}
		
		Time.timeScale = 0.0f;
		
	}
	
	//! game play
	public void OnGamePlay() {
		
		// hide menus
		if (null != menuText) {
			menuText.SetActiveRecursively(false);
			stageEndFeedback.SetActiveRecursively(false);
			// Resets the flag so the next end or game over shows feedback first again.
			isFeedBackDisplayed = false;
		}
		inGameMenuScreen.SetActiveRecursively(false);
		resumeMenuButton.SetActiveRecursively(false);
		restartMenuButton.SetActiveRecursively(false);
		mainMenuButton.SetActiveRecursively(false);
		levelSelectButton.SetActiveRecursively(false);
		levelSelectButton.transform.position = new Vector3(0.2115479f, -32.4532f, -3.0f);
		nextButton.SetActiveRecursively(false);
		clonePasueButton.SetActiveRecursively(true);
	
		score.SetActiveRecursively(true);
	}
	
	//! controls for the tutorial level, when to skip and such
	public void OnSkipTutorial() {
		
		Time.timeScale = 1.0f;
		
		
	}
	
}
