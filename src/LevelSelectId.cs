/*
 * Drives one level button on the level-select screen. Awake fetches the level's id, unlock state,
 * golden-fruit count and stages from LevelDataHandler by ref, makes the UIButton call back into
 * this script, and picks the click sound from the unlock state. InFocus asks
 * LevelSelectMenuManager again while the level is locked. When the level has become unlocked, the
 * lock sprite animates, particles emit for one second, and Update hides the lock once the
 * animation ends. An object named "UpcomingLevels" skips level data and forwards clicks to
 * OnLiteVersionIconButton.
 */
using System;
using UnityEngine;
using System.Collections;

/*
 * Level Select functionality
 * 
 */

public class LevelSelectId : MonoBehaviour {
	
	// Declaring constants
	
	private const string BUTTON_MANAGER = "ButtonManager";
	
	// Declaring publics	
	public string LevelId;
	public bool isLevelSelected;
	/// <summary>
	/// Defaults to true, so a button whose data is never extracted, such as "UpcomingLevels",
	/// behaves as unlocked.
	/// </summary>
	public bool isLevelUnlocked = true;
	public int noOfGoldenFruitsPicked;	
	public ArrayList stageList = new ArrayList();
	public bool isDebug = true;
	public GameObject emitter;
	public GameObject fileHandlerRef;
	public GameObject jar;
	public GameObject levelLock;
	public AudioSource levelLocked;
	public AudioSource levelOpen;
	
	// Declaring Locals	
	private bool startTimer;
	private float startTime;
	private float restSeconds;
	private int countDownTime = 1;
	/// <summary>
	/// Set by PlayAnim and never cleared, so after the unlock animation Update keeps deactivating
	/// levelLock instead of calling CheckLockStatus.
	/// </summary>
	private bool isAnimating;
	
	private GameObject buttonManagerGameObject; // Button manager refrence
	private GameObject levelSelectMenuManagerRef; // LevelSelectMenuManager reference
	private GameObject levelDataHandlerRef; // level data handler reference
		
	private UIButton uiButton;
	private PackedSprite lockSprite;
	private ButtonManager buttonManager;
	private LevelSelectJar levelSelectJar;
	private LevelDataHandler levelDataHandler;
	private LevelSelectMenuManager levelSelectMenuManager;

	void Awake() {
			
		levelDataHandlerRef = GameObject.Find("LevelDataHandler");
		levelSelectMenuManager = GameObject.Find("LevelSelectMenuManager").GetComponent("LevelSelectMenuManager") as LevelSelectMenuManager;
		
		// Extract Level Data
		if(null != levelDataHandlerRef && name != "UpcomingLevels") {
			levelDataHandler = levelDataHandlerRef.GetComponent("LevelDataHandler") as LevelDataHandler;				
			levelDataHandler.ExtractLevelData(ref LevelId, ref isLevelUnlocked, ref noOfGoldenFruitsPicked, ref stageList);
		}
			
		CheckLockStatus();
		
		// setup script refernce
		buttonManagerGameObject = GameObject.Find(BUTTON_MANAGER);
		buttonManager = buttonManagerGameObject.GetComponent(BUTTON_MANAGER) as ButtonManager;
		uiButton = gameObject.GetComponent("UIButton") as UIButton;
		
		uiButton.scriptWithMethodToInvoke = this;		
		
		// Setup Lock Sprite
		if(null != levelLock) {
			lockSprite = levelLock.GetComponent("PackedSprite") as PackedSprite;		
		}
		
		if(isLevelUnlocked) {
			uiButton.soundOnClick = levelOpen;
		} else {
			uiButton.soundOnClick = levelLocked;		
		}
		
		if(null != jar) {
			levelSelectJar = jar.GetComponent("LevelSelectJar") as LevelSelectJar;
		}
				
	}
	
	// Use this for initialization
	void Start () {			
		// This placeholder button reuses LevelId to hold the level count.
		if(name == "UpcomingLevels") {
			LevelId = levelSelectMenuManager.noOfLevels.ToString();
		}
	}
	
	void Update() {
		
		// While no animation is in progress, the lock visibility is matched to isLevelUnlocked
		// every frame.
		if(null != lockSprite) {
			if(isAnimating) {
				// check for animation complete
				if(!lockSprite.IsAnimating()) {
					levelLock.SetActiveRecursively(false);
				}
			} else {
				CheckLockStatus();
			}
		}
		
		if(startTimer) {
			// One-second countdown: with Time.time at 12.4, emission stops once Time.time reaches 13.4.
			restSeconds = startTime - Time.time;
			if(restSeconds <= 0) {
				emitter.particleEmitter.emit = false;
				startTimer = false;
			}
		}
	}
	
	/// <summary>
	/// A locked level ignores the click; only the click sound chosen in Awake or InFocus signals
	/// it.
	/// </summary>
	private void OnLevelSelect() {
				
		if(name == "UpcomingLevels") {
			buttonManager.OnLiteVersionIconButton();
		} else if(null == buttonManager) {
			Debug.LogError("Button manager is null");
		} else if(isLevelUnlocked){
			isLevelSelected = true;
			buttonManager.LevelSelectButton();
		}
		
	}
	
	/// <summary>
	/// Data for other ids is ignored, so the same call can go to every level button. When a lock
	/// sprite is present, the lock object follows the new state on the next Update.
	/// </summary>
	public void Initialize(string id, bool lockStatus, int fruitStatus) {
		if(LevelId == id) {
			noOfGoldenFruitsPicked = fruitStatus;
			isLevelUnlocked = lockStatus;
		}
	}
	
	/// <summary>
	/// Only a still-locked level queries the menu manager, so the animation, particles and sound
	/// change happen only on the call where the level turns from locked to unlocked. The jar is
	/// refilled on every call.
	/// </summary>
	public void InFocus() {
		// Check Level's Lock Status
		if(false == isLevelUnlocked && name != "UpcomingLevels") {		
			isLevelUnlocked = levelSelectMenuManager.HasLevelUnlocked(LevelId);
			if(isLevelUnlocked) {
				// Then play animation
				PlayAnim();
				EmitParticles();
				uiButton.soundOnClick = levelOpen;
			} else {
				CheckLockStatus();
			}
		}
		
		if(null != levelSelectJar) {
			levelSelectJar.FillJar(noOfGoldenFruitsPicked);
		}
	}
	
	// Plays Animation
	private void PlayAnim() {
		if(null != levelLock) {
			lockSprite.DoAnim(0);
			isAnimating = true;
		}
	}
	
	// This function activates particle emitter effect
	private void EmitParticles() { //activate the emmiter
		
		if(null != emitter && null != levelLock ) {		
			emitter.particleEmitter.emit = true;
			// The emission is placed at a fixed world position, not at the button.
			emitter.transform.position = new Vector3(0.0f, 6.6f, -2.0f);
			startTime = Time.time + countDownTime;
			startTimer = true;
		}
		
	}
	
	// This function checks the particular levels Lock status
	private void CheckLockStatus() {	
		if(null != levelLock) {
			if(false == isLevelUnlocked) {
				levelLock.SetActiveRecursively(true);
			} else {
				levelLock.SetActiveRecursively(false);
			}
		}
	}
}
