/*
 * Runs one game-state manager that lasts across scene loads. It shows a timed splash screen at
 * startup, keeps the current game state as a stack of state-name strings, and sends each state
 * change to the matching UI or menu objects. Other objects call Register to subscribe under a
 * state name, then PushState or PopState to move the stack, then ChangeGameState to act on
 * whatever state is now on top. Progress is loaded through FileHandler in Start, written on
 * application pause, and wiped by GameReset. On Android, LateUpdate shows or hides ads to suit the
 * current state.
 */
using UnityEngine;
using System.Collections;
using System.IO;


public class StateManagerGame : MonoBehaviour
{
	
	// ===================================================
	// INITIALIZATION:
	// ===================================================
		
	public const string STATE_PLAY = "STATE_PLAY";
	/// <summary>
	/// State names are plain strings. PushState accepts any string, and ChangeGameState falls
	/// through to its default branch for a name not listed here.
	/// </summary>
	public const string STATE_PAUSE = "STATE_PAUSE";
	public const string STATE_MAIN_MENU = "STATE_MAIN_MENU";
	public const string STATE_CREDITS = "STATE_CREDITS";
	public const string STATE_GAME_OVER = "STATE_GAME_OVER";
	public const string STATE_LEVEL_END = "STATE_LEVEL_END";
	public const string STATE_LEVEL_LOAD = "STATE_LEVEL_LOAD";
	public const string STATE_STAGE_SELECT = "STATE_STAGE_SELECT";
		public const string STATE_LEVEL_SELECT = "STATE_LEVEL_SELECT";
	public const string STATE_OPTIONS = "STATE_OPTIONS";
		public const string STATE_CUTSCENE = "STATE_CUTSCENE";
	/// <summary>
	/// These two fields track the top of the state stack and the entry below it. PushState and
	/// PopState update them; ChangeGameState reads the stack itself.
	/// </summary>
	public string prevGameState;
	public string currGameState;
	public bool isLite;

	/// <summary>
	/// Set by Initialize and replaced by StageInfo.OnLevelBeaten when a level ends.
	/// SaveGameProgress writes this value to the save file.
	/// </summary>
	public string lastPlayedStage;
	public string playerName;
		/// <summary>
		/// Comes from FileHandler.loadGameData in Start and is cleared by GameReset.
		/// SaveGameProgress writes nothing while it is false.
		/// </summary>
		public bool isSaveFilePresent;
	public GameObject splashScreen;
	private GameObject screen;
	/// <summary>
	/// timer is the deadline and currTimer the elapsed time for the splash screen. Both are set in
	/// DisplaySplashScreen and advanced in Update.
	/// </summary>
	private float timer;
	private float currTimer;
    private bool startTimer;
    public GameObject fileHandlerRef;
		public GameObject loadingScreenPrefab;
	private GameObject levelDataHandler;
	
	private GameObject uiManager;
	
	public GameObject androidBG;
	
	// Sensitivity related stuff
	public bool isDebug = true;
	public bool isArrowControlEnabled = true;
	/// <summary>
	/// Sets roughly how many seconds the splash screen stays up, as added to the deadline in
	/// DisplaySplashScreen.
	/// </summary>
	public int timerDuration = 1;
	/// <summary>
	/// Derived from the slider value by CalculateSensitivity. The defaults match: a slider value of
	/// 0.5 gives 2.0 * 0.5 = 1.0.
	/// </summary>
	public float SENSITIVITY = 1.0f;
	/// <summary>
	/// The raw slider value, kept so that GetSliderValue can restore the slider and
	/// SaveGameProgress can store it.
	/// </summary>
	float sValue = 0.5f;
    private FileHandler fileHandler;
    private bool isAdvertisementVisible;
	
	
	// ===================================================
	// GAME CODE:
	// ===================================================
	
    public static int totalGoldenFruitsCollected = 0;
	
	/// <summary>
	/// Save Game Progress when application paused		
	/// </summary>			
	void OnApplicationPause()
	{
		// Runs whenever Unity sends the pause message, so progress is written before the app may
		// be suspended or killed.
		SaveGameProgress();
	}
	
	void OnLevelWasLoaded()
	{
		Debug.Log("StateManagerGame OnlevelWasLoaded Start");
		
		// Because Start marks this object DontDestroyOnLoad, this runs for each scene loaded after
		// the first. The backgrounds are added only on Android and only when the state is not the
		// main menu.
		if (Application.platform == RuntimePlatform.Android && currGameState != STATE_MAIN_MENU)
		{
			Debug.Log("Adding Trees");
		GameObject treeBG1 = (GameObject)Instantiate(androidBG, new Vector3(109,0,-4), Quaternion.identity);
        treeBG1.transform.rotation = Quaternion.Euler(0, 0, 0);       
        
		// The second copy sits at the opposite x position and is turned 180 degrees about Y, so it
		// mirrors the first.
		GameObject treeBG2 = (GameObject)Instantiate(androidBG, new Vector3(-109,0,-4), Quaternion.identity);
        treeBG2.transform.rotation = Quaternion.Euler(0, 180, 0);
		}
			
		Debug.Log("StateManagerGame OnlevelWasLoaded End");
	}
	
	
	public void SaveGameProgress()
		{
		// Saves only when an existing save was found at start or has been set since. After
		// GameReset clears the flag, progress is not written until the flag is set true again.
		if (isSaveFilePresent)
		{
			GameObject levelDataHandler = GameObject.Find("LevelDataHandler") ;
			if (null != levelDataHandler)
			{
				LevelDataHandler levelDataHandlerRef = levelDataHandler.GetComponent("LevelDataHandler") as LevelDataHandler;
				// Passes the level list from LevelDataHandler, the last stage, the slider value
				// and the static golden-fruit count. The file name "testFile" must match the one
				// used in Start and GameReset.
				fileHandler.saveGameData(levelDataHandlerRef.levelDataList, lastPlayedStage, "testFile", sValue, totalGoldenFruitsCollected);
			}
		}
	}
	
	/// <summary>
	/// Start this instance.
	/// It does following things.
	/// 1) Initialize splashscreen
	/// 2) Enable ads in Android game mode
	/// </summary>
	void Start()
	{
		Debug.Log("Starting StateManagerGame");
        try
        {
        	// Keeping this object alive across scenes preserves the state stack, the listener
        	// table and the save fields between levels.
        	DontDestroyOnLoad (this);
            fileHandlerRef = GameObject.Find("FileHandler");
            if (null != fileHandlerRef)
            {
                fileHandler = fileHandlerRef.GetComponent("FileHandler") as FileHandler;
                if (null != fileHandler)
                {
                    // The load result decides whether SaveGameProgress will ever write.
                    isSaveFilePresent = fileHandler.loadGameData("testFile");
                    Debug.Log("GameStateManager FileHandler -> OldSavefileFound");
                }
            }
            Debug.Log("GameStateManager FileHandler Done");
            
            if (null != splashScreen)
            {
                Debug.Log("GameStateManager Stating SplashScreen");
                // startTimer must be true before DisplaySplashScreen runs, because that method
                // creates the splash screen only when the flag is set. Otherwise it destroys it.
                startTimer = true;
                DisplaySplashScreen();
                uiManager = GameObject.Find("UIManager");
                if (null != uiManager)
                {
                    // The UI stays hidden while the splash screen shows, and DisplaySplashScreen
                    // turns it back on when the timer ends. If splashScreen is null, neither step
                    // happens.
                    uiManager.active = false;
                }
            }
			if(Application.platform == RuntimePlatform.Android) {
				// Any exception earlier in the try block skips this step. The exception is only
				// logged.
				AdvertisementManager.EnableAds();
         		isAdvertisementVisible = true;
			}
        }
        catch( System.Exception e)
        {
            Debug.Log("StateManagerGame: " + e);
        }
		Debug.Log("Started StateManagerGame");
	}
	
	
	/// <summary>
	/// Update this instance.
	/// Display Splash screen before displaying main menu
	/// The splash screen will be there till the Init Screen timer expires
	/// </summary>
	void Update()
	{
        if (startTimer)
        {
	        // The timer counts frame time up to the deadline. Because the comparison is <=, it
	        // stops on the first frame where currTimer passes timer.
	        if( currTimer <= timer) 
			{
	            currTimer += Time.deltaTime ;
	        } else {
				Debug.Log("StateGameManger Update Stoping Init Screen");
	            startTimer = false ;
	            // startTimer is cleared first, so this call takes the teardown branch.
	            DisplaySplashScreen();
				Debug.Log("StateGameManger Update stopped Init Screen");
	        }
        }
	}
	
	/// <summary>
	/// Show or hide Android Ad based on the Current Game State
	/// </summary>
	void LateUpdate() {
		if(Application.platform == RuntimePlatform.Android) {
			// Ads are hidden during play, cutscenes, the main menu and level select, and shown in
			// every other state. The visibility checks keep each show or hide call to the frame
			// where the state changes.
			if(currGameState == STATE_PLAY || currGameState == STATE_CUTSCENE || currGameState == STATE_MAIN_MENU || currGameState == STATE_LEVEL_SELECT) 
		    {
				Debug.Log ("StateGameManger LateUpdate currentState: " + currGameState + "   isAdvVisible: " + AdvertisementManager.IsAdvVisible);
		      if(AdvertisementManager.IsAdvVisible) 
		        {
					try {
						AdvertisementManager.HideAds();
					} catch(System.Exception e) {
						Debug.Log("StateGameManger LateUpdate HideAdv Exception: " + e);
					}
		        }
		    } else {
				Debug.Log ("StateGameManger LateUpdate Else currentState: " + currGameState + "   isAdvVisible: " + AdvertisementManager.IsAdvVisible);
		      // Exceptions from the ad calls are caught, so a failure only logs and is tried again
		      // on the next frame.
		      if(!AdvertisementManager.IsAdvVisible) 
		        {
					try {
						AdvertisementManager.ShowAds();
					} catch(System.Exception e) {
						Debug.Log("StateGameManger LateUpdate ShowAdv Exception: " + e);
					}
		        }
		    }
		}
	}
	
	/// <summary>
	/// Deletes existing Game data
	/// </summary>
	public void GameReset()
	{
		string fullPath = null;
		if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
		string appPath = Application.dataPath;
        // For example, a dataPath of "X/Game.app/Data" loses five characters to become
        // "X/Game.app". Cutting at the last slash leaves "X", so the file is
        // "X/Documents/testFile".
        string path = appPath.Substring(0, appPath.Length - 5);
        path = path.Substring(0, path.LastIndexOf('/'));
        fullPath = Path.Combine(Path.Combine(path, "Documents"), "testFile");
        }
		else if(Application.platform == RuntimePlatform.Android) {
            // On Android the file sits one folder above persistentDataPath. On other platforms it
            // sits one folder above dataPath.
            fullPath = Application.persistentDataPath;
            fullPath = fullPath.Substring(0, fullPath.LastIndexOf('/'));
            fullPath = Path.Combine(fullPath, "testFile");
    	}
		else 
        {
            fullPath = Application.dataPath;
            fullPath = fullPath.Substring(0, fullPath.LastIndexOf('/'));
            fullPath = Path.Combine(fullPath, "testFile");
        }
		
		// Deleting only when the file exists avoids an exception when there is no save.
		if (File.Exists(fullPath))
			File.Delete(fullPath);
		GameObject levelDataHandler = GameObject.Find("LevelDataHandler") ;
		if (null != levelDataHandler)
		{
			Debug.Log("destroy is getting called");
			LevelDataHandler levelDataHandlerRef = levelDataHandler.GetComponent("LevelDataHandler") as LevelDataHandler;
			// Clears the in-memory level data as well, so SaveGameProgress cannot write the old
			// list back.
			levelDataHandlerRef.Destroy();
			Debug.Log("destroyed leveldatahandler");
		}
		// With the flag cleared, later pauses no longer save. The static fruit count is reset
		// along with the stage.
		isSaveFilePresent = false;
		lastPlayedStage = null;
		totalGoldenFruitsCollected = 0;
	}
		
	private void DisplaySplashScreen()
	{
        // show the splash screen before the game start
		Debug.Log("StateGameManager DisplaySplahScreen Start DeviceCheck: " + IsCompatibleDevice);
		try
		{
	        // The same method creates or destroys the splash screen, depending on startTimer.
	        if(startTimer) 
			{
				Debug.Log("StateGameManager DisplaySplahScreen startTimer True");
	            screen = (GameObject)Instantiate(splashScreen, new Vector3(0, 0, -2), Quaternion.identity);
	            // Both values start from the same frame delta, so the wait is about timerDuration
	            // seconds. For example, with a delta of 0.016 the deadline is 1.016 and the count
	            // starts at 0.016.
	            timer = Time.deltaTime + timerDuration;
	            currTimer = Time.deltaTime;
                if(!IsCompatibleDevice) {
					Debug.Log("StateGameManager DisplaySplahScreen Notifying Device Incompatibility");
                	NotifyIncompatibleDevice();
				}
	        } else {
				Debug.Log("StateGameManager DisplaySplahScreen Else");
	        	// Teardown runs only if a splash screen was created. The UI and confirm text are
	        	// left alone otherwise.
	        	if(null != screen)
	        	{
					Debug.Log("StateGameManager DisplaySplahScreen destroying screen");
	                Destroy(screen);
	                if(null != uiManager)
	                {
                        uiManager.active = true;
	                    
	                }
                    GameObject mainMenuManager = GameObject.Find("MainMenuManager");
                    if (mainMenuManager != null)
                    {
                        MainMenuManager menuManager = mainMenuManager.GetComponent("MainMenuManager") as MainMenuManager;
                        if (menuManager != null)
                        {
                            if (menuManager.confirmText != null)
                            {
                                // Hides the confirm text, which NotifyIncompatibleDevice may have
                                // reused for a warning. That warning therefore lasts only as long
                                // as the splash screen.
                                menuManager.confirmText.active = false;
                            }
                            else
                            {
                                Debug.Log("ConfirmationText Not Found");
                            }
                        }
                    }
                    
	            }
				Debug.Log("StateGameManager DisplaySplahScreen Else exiting");
	        }
		}
		catch( System.Exception e)
        {
			Debug.Log("StateGameManager DisplaySplahScreen Exception: " + e);
		}
		Debug.Log("StateGameManager DisplaySplahScreen End");
	}
	
	bool IsCompatibleDevice
    {
        get
        {
            if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                // Only these three iOS generations count as incompatible. All other devices and
                // all other platforms return true.
                if (iPhoneSettings.generation == iPhoneGeneration.iPhone3G || iPhoneSettings.generation == iPhoneGeneration.iPodTouch1Gen ||
                    iPhoneSettings.generation == iPhoneGeneration.iPodTouch2Gen)
                {
                    return false;
                }
                return true;
            }
            return true;
        }
    }

    void NotifyIncompatibleDevice()
    {
		Debug.Log("StateGameManager NotifyIncompatibleDevice Start");
		try
		{
	        GameObject mainMenuManager = GameObject.Find("MainMenuManager");
	        if (mainMenuManager != null)
	        {
	            MainMenuManager menuManager = mainMenuManager.GetComponent("MainMenuManager") as MainMenuManager;
	            if (menuManager != null)
	            {
	                if (menuManager.confirmText != null)
	                {
	                    // Reuses the main menu's confirm text object for the warning, activating
	                    // it and moving and scaling it to a fixed place.
	                    menuManager.confirmText.active = true;
	                    SpriteText confirmationText = menuManager.confirmText.GetComponent("SpriteText") as SpriteText;
	                    confirmationText.Text = "Your Device doesn't Support this Game and may Crash";
	                    menuManager.confirmText.transform.position = new Vector3(-92f, -45f, -4);
	                    menuManager.confirmText.transform.localScale = new Vector3(0.7837266f, 0.8228116f, 1f);
	
	                }
	                else
	                {
	                    Debug.Log("ConfirmationText Not Found");
	                }
	            }
	        }
		}
		catch( System.Exception e)
        {
			Debug.Log("StateGameManager NotifyIncompatibleDevice Exception: " + e);  
		}
		
		Debug.Log("StateGameManager NotifyIncompatibleDevice End");
    }
		
	public void CalculateSensitivity(float sliderValue) {
		sValue = sliderValue;
		// The sensitivity is twice the slider value, so a slider range of 0 to 1 gives 0 to 2.
		SENSITIVITY = 2.0f * sliderValue;
	}
	
	public float GetSliderValue() {
		return sValue;
	}
	
	public void Initialize(string lastPlayed,string name, string fbText, string twitText,bool lite)
	{
		lastPlayedStage = lastPlayed;
		playerName = name;
		isLite = lite;
	}
	
	
	// Hash Table of all registered component of state
	Hashtable listeners = new Hashtable();
	
	// stack to store the collection of states pushed.
	public Stack state = new Stack();
	
	/*
	 * Registers the component to listen for
	 * the given state.
	 */
	public void Register(string stateToListen, GameObject listener)
	{
		// The listener table maps each state name to a list of GameObjects. A list is created the
		// first time a state is registered.
		ArrayList tempGameObject = null;
		if(isDebug) {
			Debug.Log("state = " + stateToListen + "is called by" +  listener.name);
		}
		if (listeners.ContainsKey(stateToListen))
		{
			tempGameObject = (ArrayList)listeners[stateToListen];
		}
		else
		{
			tempGameObject = new ArrayList();
			listeners.Add(stateToListen, tempGameObject);			
		}
		// Duplicates are not checked, so an object registered twice for a state receives the menu
		// and SendMessage calls twice.
		tempGameObject.Add(listener);
	}
	
	/**
	 * Function to push the state.
	**/
	public void PushState(string stateToBePushed)
	{
		
		// Pushing only records the new state. Callers must call ChangeGameState afterwards for
		// listeners to react.
		prevGameState = currGameState;
		state.Push(stateToBePushed);
		currGameState = stateToBePushed;
		
		if(isDebug) {
			Debug.Log("Previuos state : "+ prevGameState +" Current State : "+ currGameState);
		}
	}
	
	/**
	 * Function to pop the top most state
	 * from the stack.
	**/
	public void PopState()
	{
		// Needs at least two entries, because Peek after Pop throws InvalidOperationException on
		// an empty stack.
		prevGameState = state.Pop().ToString();
		currGameState = state.Peek().ToString();
	}
	
	public void ChangeGameState()
	{
		// Acts on the top of the stack, which matches currGameState after PushState or PopState.
		// An empty stack makes Peek throw.
		string name = state.Peek().ToString();
		
		switch(state.Peek().ToString())
		{
			
			
			case STATE_PLAY:
				Debug.Log("StateManagerGame ChangeGameState STATE_PLAY Start");
				Time.timeScale = 1.0f;
				// For these level states, the listener table only acts as a gate. The call goes to
				// the object found by name as "LevelGUIManager", not to the objects that
				// registered.
				if (listeners.ContainsKey(name))
				{
                    GameObject guiMgr = GameObject.Find("LevelGUIManager");
                    if (null != guiMgr)
                    {
                        LevelGUIManager LevelGuiManager = guiMgr.GetComponent("LevelGUIManager") as LevelGUIManager;
                        LevelGuiManager.OnGamePlay();
                    }
				}
				else
				{
				}
				Debug.Log("StateManagerGame ChangeGameState STATE_PLAY End");
				break;
			case STATE_PAUSE:
				Debug.Log("StateManagerGame ChangeGameState STATE_PAUSE Start");
				// Unlike STATE_PLAY and STATE_LEVEL_SELECT, this branch does not change
				// Time.timeScale.
				if (listeners.ContainsKey(name))
				{
                    GameObject guiMgr = GameObject.Find("LevelGUIManager");
                    if (null != guiMgr)
                    {
                        LevelGUIManager LevelGuiManager = guiMgr.GetComponent("LevelGUIManager") as LevelGUIManager;
                        LevelGuiManager.OnPauseTriggered();
                    }
				}
				else
				{
					Debug.Log ("listeners doesnt contains state pause"); 
				}
				Debug.Log ("StateManagerGame ChangeGameState STATE_PAUSE Start");
			break;
			case STATE_MAIN_MENU:
				Debug.Log ("StateManagerGame ChangeGameState STATE_MAIN_MENU Start");
				GameObject levelManagerRef = GameObject.Find("LevelManager");
				if(null != levelManagerRef)
				{
					// The main menu scene is loaded before the listeners are notified, so
					// listeners receive OnMainMenu in the scene that is current at that moment.
					LoadScene loadScene = levelManagerRef.GetComponent("LoadScene") as LoadScene;
					loadScene.LoadLevel("MainMenuScene");
				}
				if (listeners.ContainsKey(name))
				{
					ArrayList componentList = (ArrayList)listeners[name];
					for(int i = 0; i < componentList.Count; i++)
					{
						GameObject comp = (GameObject)componentList[i];
						if (null != comp)
						{
							// Each registered object is expected to carry a MainMenuManager
							// component. The same rule holds in the options and credits branches.
							MainMenuManager MainMenuManager = comp.GetComponent("MainMenuManager") as MainMenuManager;
							MainMenuManager.OnMainMenu();
						}
					}
				}
				else
				{
				}
				Debug.Log("StateManagerGame ChangeGameState STATE_MAIN_MENU End");
			break;
			case STATE_OPTIONS:
				Debug.Log("StateManagerGame ChangeGameState STATE_OPTION Start");
				if (listeners.ContainsKey(name))
				{
					ArrayList componentList = (ArrayList)listeners[name];
					for(int i = 0; i < componentList.Count; i++)
					{
						GameObject comp = (GameObject)componentList[i];
						if (null != comp)
						{
							MainMenuManager MainMenuManager = comp.GetComponent("MainMenuManager") as MainMenuManager;
							MainMenuManager.OnOptions();
						}
					}
				}
				else
				{
				}
				Debug.Log("StateManagerGame ChangeGameState STATE_OPTION End");
			break ;
			case STATE_CREDITS:
				Debug.Log("StateManagerGame ChangeGameState STATE_CREDITS Start");
				if (listeners.ContainsKey(name))
				{
					ArrayList componentList = (ArrayList)listeners[name];
					for(int i = 0; i < componentList.Count; i++)
					{
						GameObject comp = (GameObject)componentList[i];
						if (null != comp)
						{
							MainMenuManager MainMenuManager = comp.GetComponent("MainMenuManager") as MainMenuManager;
							MainMenuManager.OnCredits();
						}
					}
				}
				else
				{
				}
				Debug.Log("StateManagerGame ChangeGameState STATE_CREDITS End");
			break ;
			
			
			case STATE_GAME_OVER:
				Debug.Log ("StateManagerGame ChangeGameState STATE_GAME_OVER Start");
				if (listeners.ContainsKey(name))
				{
                    GameObject guiMgr = GameObject.Find("LevelGUIManager");
                    if (null != guiMgr)
                    {
                        LevelGUIManager LevelGuiManager = guiMgr.GetComponent("LevelGUIManager") as LevelGUIManager;
                        LevelGuiManager.OnGameOver();
                    }
				}
				else
				{
				}
				Debug.Log ("StateManagerGame ChangeGameState STATE_GAME_OVER End");
			break;
			case STATE_LEVEL_END:
				Debug.Log ("StateManagerGame ChangeGameState STATE_LEVEL_END Start");
				if (listeners.ContainsKey(name))
				{
                    GameObject guiMgr = GameObject.Find("LevelGUIManager");
                    if (null != guiMgr)
                    {
                        LevelGUIManager LevelGuiManager = guiMgr.GetComponent("LevelGUIManager") as LevelGUIManager;
                        LevelGuiManager.OnLevelEnd();
						GameObject stageInfoGO = GameObject.Find("LevelManager") ;
						if (null != stageInfoGO)
						{
							StageInfo stageInfo = stageInfoGO.GetComponent("StageInfo") as StageInfo;
							// The stage returned for a beaten level becomes lastPlayedStage, which
							// the next SaveGameProgress writes.
							lastPlayedStage = stageInfo.OnLevelBeaten();
							Debug.Log("totalGoldenFruitsCollected: " + totalGoldenFruitsCollected);
						}
                    }
				}
				else
				{
				}
				Debug.Log ("StateManagerGame ChangeGameState STATE_LEVEL_END End");
			break;
			case STATE_LEVEL_LOAD:
				Debug.Log ("StateManagerGame ChangeGameState STATE_LEVEL_LOAD Start");
				// The loading screen is created with no listener check and no state-specific
				// callback.
				if (null != loadingScreenPrefab) {
						Instantiate(loadingScreenPrefab,new Vector3(0, 0, -4), Quaternion.identity);
				}
				Debug.Log ("StateManagerGame ChangeGameState STATE_LEVEL_LOAD End");
			break;
			case STATE_STAGE_SELECT:
				Debug.Log ("StateManagerGame ChangeGameState STATE_STAGE_SELECT Start");
				if (listeners.ContainsKey(name))
				{
					ArrayList componentList = (ArrayList)listeners[name];
					for(int i = 0; i < componentList.Count; i++)
					{
						GameObject comp = (GameObject)componentList[i];
						if (null != comp)
						{
							// SendMessage calls every component on the object that has a method
							// named OnStageSelect.
							comp.SendMessage("OnStageSelect");
						}
					}
				}
				else
				{
				}
				Debug.Log ("StateManagerGame ChangeGameState STATE_STAGE_SELECT End");
			break;
				
				case STATE_LEVEL_SELECT:
				// Chnage the state to Level Select
                Debug.Log("StateManagerGame ChangeGameState STATE_LEVEL_SELECT Start");
				// Resets the time scale, so a game paused elsewhere runs again in level select.
				Time.timeScale = 1.0f;
                if (listeners.ContainsKey(name))
                {
                    ArrayList componentList = (ArrayList)listeners[name];
                    for (int i = 0; i < componentList.Count; i++)
                    {
                        GameObject comp = (GameObject)componentList[i];
                        if (null != comp)
                        {
                            comp.SendMessage("OnLevelSelect");
                        }
                        else
                        {
                        }
                    }
                } else
                {
                    Debug.Log ("listeners doesnt contains state LevelSelect	");
                }
                Debug.Log("StateManagerGame ChangeGameState STATE_LEVEL_SELECT End");
                break;
				
			case STATE_CUTSCENE:
				Debug.Log ("StateManagerGame ChangeGameState STATE_CUTSCENE Start");
					if(listeners.ContainsKey(name))
					{
						ArrayList componentList = (ArrayList)listeners[name];
						for(int i = 0; i < componentList.Count; i++)
						{
							GameObject comp = (GameObject)componentList[i];
							if(null != comp)
							{
								// As in the other SendMessage branches, each non-null listener
								// receives the named call once per registration.
								comp.SendMessage("SetUpCutscenes");
							}
							else
							{
							}
						}
					}
					else {
						Debug.Log ("listeners doesnt contains state LevelSelect	");	
					}
			
					Debug.Log ("StateManagerGame ChangeGameState STATE_CUTSCENE End");
					break;
		
			// default case
			default:
				// Reached for any pushed string that is not one of the constants above.
				Debug.Log("Default executed. Pleaes check the state which is pushed in.");
			break;
		}
	}
}
