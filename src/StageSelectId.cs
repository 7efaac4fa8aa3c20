/*
 * Drives one stage button. AssignStageId builds the stage id, reads its unlock, completion and
 * golden-fruit data from LevelDataHandler, and sets the lock and click sound; Initialize refreshes
 * the same data for a matching id. The fruit count maps to a ring state that Update redraws every
 * frame. Clicking an unlocked stage moves the shared "ParticleEmitter" to the touch or mouse hit
 * point and blocks further clicks. When the whole-second timer runs out, the button is re-enabled
 * and its id is reported to ButtonManager.StageSelectButton.
 */
using System;
using UnityEngine;

/*
 * This Script is responsible for the functionalty of 
 * choosing a particular stage
 * 
 */

public class StageSelectId : MonoBehaviour {
	
	// Declaring Constants
	private const string BUTTON_MANAGER = "ButtonManager";
	// animation names
	private const string HALF_RING = "HalfRing";
	private const string FULL_RING = "FullRing";
	
	// Declaring publics
	public int buttonIndex;
	public int goldenFruitsPicked;
	public string stageButtonId;
	public GameObject FileHandlerRef;
	public GameObject stageLock;
	public GameObject goldenFruitFeedback;
	public FruitStatus fruitStatus;
	public AudioSource stageOpen;
	public AudioSource stageLocked;
	public bool isUnlocked = true;
	public bool isCompleted = true;
	public bool isDebug = true;
	
	// Declaring Locals	
	private bool startTimer;
	/// <summary>
	/// Whole seconds taken from Convert.ToInt32(Time.time), which rounds, so the real delay is not
	/// exactly countDownTime.
	/// </summary>
	private int startTime;
	private int restSeconds;
	private int countDownTime = 1;
	private GameObject buttonManagerGameObject; // Button manager refrence
	private GameObject containerRef; // container.
	private GameObject emitter;
	private ButtonManager buttonManager;
	private PackedSprite sprite;
	private LevelDataHandler levelDataHandler;
	private UIButton uiButton;
	public enum FruitStatus {
		Empty,
		HalfRing,
		FullRing
	}
	
	void Awake() {
						
		GameObject levelDataHandlerRef = GameObject.Find("LevelDataHandler");
		
		if(null != levelDataHandlerRef) {
			levelDataHandler = levelDataHandlerRef.GetComponent("LevelDataHandler") as LevelDataHandler;
		}
				
		// setup stage button prefab script references
		buttonManagerGameObject = GameObject.Find(BUTTON_MANAGER);
		buttonManager = buttonManagerGameObject.GetComponent(BUTTON_MANAGER) as ButtonManager;		
		uiButton = gameObject.GetComponent("UIButton") as UIButton;
		uiButton.scriptWithMethodToInvoke = this;
		
		emitter = GameObject.Find("ParticleEmitter");
		// The emitter is found by name and shared, so every stage button switches it off at
		// startup and moves it on click.
		emitter.particleEmitter.emit = false;
		
		if(null != stageLock) {
			if(false == isUnlocked) {
				stageLock.SetActiveRecursively(true);								
			} else {
				stageLock.SetActiveRecursively(false);
			}
		}
				
		if(null != goldenFruitFeedback) {
			// Setup sprite 
			sprite = goldenFruitFeedback.GetComponent("PackedSprite") as PackedSprite;
			//hide the fruit ring
			goldenFruitFeedback.SetActiveRecursively(false);
		}
		
	}
	
	// Updates the fruit ring and the selection timer
	void Update () {	
	
		// Activation and DoAnim run every frame, not only on a state change. goldenFruitFeedback
		// and sprite must be assigned, since every case dereferences goldenFruitFeedback.
		switch(fruitStatus) {				
			case FruitStatus.Empty:
				goldenFruitFeedback.SetActiveRecursively(false);
				break;
			
			case FruitStatus.HalfRing:
				goldenFruitFeedback.SetActiveRecursively(true);
				sprite.DoAnim(HALF_RING);
				break;
				
			case FruitStatus.FullRing:
				goldenFruitFeedback.SetActiveRecursively(true);
				sprite.DoAnim(FULL_RING);
				break;
				
			default:
				Debug.LogError("No such state found : " + fruitStatus);
				break;
		}
		
	
		if(startTimer == true) {
			// A click at Time.time 12.4 gives startTime 12 + 1 = 13. Convert.ToInt32 rounds 12.5
			// to the even 12, so restSeconds reaches 0 just after 12.5, about 0.1 s after the
			// click.
			restSeconds = startTime - Convert.ToInt32(Time.time);
			if(restSeconds <= 0) {
				emitter.particleEmitter.emit = false;
				isUnlocked = true;
				startTimer = false;
				startFeedBack();
			}
		}
		
	}//update
	
	// Assign's stage id, to be called as soon as instantiated
	public void AssignStageId(string levelid) {
		
		// A levelid of "3" with buttonIndex 2 gives "Stage_3_2". Initialize only accepts data
		// carrying this exact id.
		stageButtonId = "Stage_" + levelid + "_" + buttonIndex;
	 
		// Extract Stage-levelData
		levelDataHandler.ExtractStageData(levelid, stageButtonId, ref goldenFruitsPicked, ref isUnlocked, ref isCompleted);
		
		CheckFruits();
		
		if(null != stageLock) {
			// Lock or Unlock the stage based on condition
			if(false == isUnlocked) {
				stageLock.SetActiveRecursively(true);
				uiButton.soundOnClick = stageLocked;
			} else {
				uiButton.soundOnClick = stageOpen;
				stageLock.SetActiveRecursively(false);
			}
		}		
	}//AssignStageId
	
	// On stage select feedback
	private void OnStageSelect() {
		
		// isUnlocked also serves as a click guard. It is cleared here and restored by Update when
		// the timer expires, so clicks during the particle emission are ignored.
		if(isUnlocked == true) {
		// activate the emmiter
						
			isUnlocked = false;
			if(null != emitter) {
				// On iPhone the ray comes from the first touch, and elsewhere from the mouse. If
				// the ray hits nothing, the emitter stays where it was.
				if(Application.platform == RuntimePlatform.IPhonePlayer)
				{
					Touch touch = Input.GetTouch(0);
            		Ray ray = Camera.main.ScreenPointToRay(touch.position);
            		RaycastHit hit;
					if(Physics.Raycast (ray, out hit)) {
						emitter.transform.position = hit.point;
					}  
				}
				else
				{
					Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            		RaycastHit hit;
					if(Physics.Raycast (ray, out hit)) {
						emitter.transform.position = hit.point;
					}
				}
				emitter.transform.rotation =gameObject.transform.localRotation;
            	emitter.particleEmitter.emit = true;
				startTime = Convert.ToInt32(Time.time) + countDownTime;
				startTimer = true;
			}
		}	
	}
	
	//settimer and send feedback to buttonManager
	private void startFeedBack() {
			buttonManager.StageSelectButton(stageButtonId);
	}
	
	// Initializes a particular button with 
	public void Initialize(string id, bool lockStatus, bool completionStatus, int fruitStatus) {
		// Data for other ids is ignored. The lock and click sound follow the new unlock state only
		// when stageLock is assigned.
		if(stageButtonId == id) {
			goldenFruitsPicked = fruitStatus;
			isUnlocked = lockStatus;
			isCompleted = completionStatus;
			CheckFruits();
			if(null != stageLock) {
				stageLock.SetActiveRecursively(!isUnlocked);
				uiButton.soundOnClick = isUnlocked ? stageOpen : stageLocked;
			}
		}
	}
	
	/// <summary>
	/// Counts other than 0, 1 and 2 leave the previous ring state in place.
	/// </summary>
	private void CheckFruits() {
		// update the sprite animation accordingly
		if(0 == goldenFruitsPicked) {
			ChangeState(FruitStatus.Empty);
		}
		if(1 == goldenFruitsPicked) {
			ChangeState(FruitStatus.HalfRing);
		}
		if(2 == goldenFruitsPicked) {
			ChangeState(FruitStatus.FullRing);
		}
	}
	
	private void ChangeState(FruitStatus fruits) {
		fruitStatus = fruits;
	}
} // class
