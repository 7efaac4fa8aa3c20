using UnityEngine;
using System.Collections;

/**
 * Acts as the Controller class for the Player, serving views for each action and triggering them also.
 * Manages all the input actions that the player can make (using InputManager.cs) and all the different
 * states usually related to Physics and disposing of the right view (or animation)
 * */
public class PlayerMotionController : MonoBehaviour {
	public bool isFreeStunAllowed = false;
	
	/**
	 * Player states variables definition
	 * */
	public enum StatePlayer {IDLE, WALK, GLIDE, JUMP, JUMP_SPRING, POUND, DEATH};
	public Vector2 glideVelocityMin; // Difuse variables of max speed and min speed for a given state and
	public Vector2 glideVelocityMax; // direction
	public Vector2 jumpVelocityMin;
	public Vector2 jumpVelocityMax;
	public Vector2 velocityMin;
	public Vector2 velocityMax;
	public Vector2 springVelocityMin; // The min velocity that the player acquires when hitting the spring
	public Vector2 idleVelocityMin;
	public Vector2 idleVelocityMax;
	public Vector2 walkVelocityMin;
	public Vector2 walkVelocityMax;
	public float GRAVITY = -9.8f; // Clasical gravity definition of our system
	public float initAngle = 45; // The initial angle of the Player in each jump
	public float initVelTotal = 50; // The total init velocity of the player (the module of vector Velocity)
	public float XYSpeedProp=1; // a percentage of the max velocity relatief to the X cordinate (Horizontal Velocity in x axis)
	Vector2 initVel; // The velocity at the start of the system. Saving this because I do not want to
	// calculate it at each update. I use it to value the jump
	
	// Reference to the platform object
	public GameObject platformRef;
	
	// the platform to use when resetting the game
	private GameObject intiPlatform;
	
	// References to the different components of the player. 
	// left as a general variable to change it in the future to
	// a more specific variable that corresponds to the current 
	// view of the player
	PackedSprite spriteComp;
	
	private const float CONST_OFFSET = 0.2f;
	
	// Define the actualization variables for the values x and y. depends on last_frwd_dir
	// the curr velocity
	private Vector2 currVelocity = new Vector2();
	
	// defines the velocity to achieve using glide in our system
	private Vector2 targetVelocity = new Vector2();
	float currPoundTimer=0; // the time the player stays pounding
	
	/**
	 * Control variables of the player and the inputs
	 * */
	public short cherryId = 999;
	public StatePlayer currState; // Holds the current state
	private StatePlayer prevState; // previous state
	private StateManagerGame stateManagerGame; // Reference to the StateManager
	// Reference to the different animators
	private AnimManagerPlayer animManager; 
	private InputManager inputManager;
	PlayerAudioManager playerAudioManager;  // Contains all the audio to play for each event
	
	/// <summary>
	/// Below this y value the player dies.
	/// </summary>
	private float screenBottomLimit  = -116;
	private Vector3 currPosition = new Vector3(); // Current position of the player
	
	static int lastFrwdDir = RIGHT_DIR; // Indicate the last direction thaks to the input of the player, to flip it. 1 Flip, -1 Unflip
	// --------------------------------------------------
	// Velocity actualization in each state.
	public const int RIGHT_DIR = 1;
	public const int LEFT_DIR = -1;
	public const float PULL_5 = -190f; // Those are constants for the acceleration in all of the x and y coordinates
	public const float PULL_4 = -165f;
	public const float PULL_3 = -115f;
	public const float PULL_2 = -100f;
	public const float PULL_1 = -65f;
	public const float PULL_5_HORIZONTAL = 210f;
	public const float PULL_4_HORIZONTAL = 150f;
	public const float PULL_3_HORIZONTAL = 100f;
	public const float PULL_2_HORIZONTAL = 75f;
	public const float PULL_1_HORIZONTAL = 50f;
	float sensitivity=200f; // It is used to define te force of the player's glide

	
	/**
	 * Platform collision init
	 * */
	PackedSprite platSprite;
	float platWidthHalf;
	
	/**
	 * Pound variables
	 * */
	BoxCollider currCollider;
	float colliderWidthHalf;
	
	/**
	 * Skin stuff
	 * */
	public GameObject stalker; // Reference to the stalker prefab
	GameObject cloneStalker; // Clone of a stalker
	public GameObject playerIdle; // Clone of the idle version of this object, used in the game over screen
	
	/**
	 * Death stuff
	 * */
	public bool isBlinking = false;
	public bool leftCarmellaLifes = false;
	public const float walkAcc = 2f; // Walking acceleration coefficient, I used it for providing exponential acceleration
	
	
	
	/*
	 * Init stuff
	 * */
	Vector3 initPosition = new Vector3(); // Initial position of the player. Used when reseting the game
	Vector2 initVelocityMin = new Vector2();
	Vector2 initVelocityMax = new Vector2();

	private bool disablePound = true;
	float POUND_TIMER = 0.5f; // variable stating the time to disable pounding
	
	/// <summary>
	/// Half the player's height, used to rest it on top of platforms.
	/// </summary>
	float playerHalfHeight = 6.5f;
	
	void Awake () {
		// used to get data from stateManager
		GameObject stateManager = GameObject.Find("StateManagerGame");
		if(null != stateManager) {
			stateManagerGame = stateManager.GetComponent("StateManagerGame") as StateManagerGame;
		}
		playerAudioManager = gameObject.GetComponent("PlayerAudioManager") as PlayerAudioManager;
		
		// Define previous state
		prevState = currState;
		
		// Get all of the components in the current gameObject
		animManager = (AnimManagerPlayer)gameObject.GetComponent("AnimManagerPlayer");
		inputManager = (InputManager)gameObject.GetComponent("InputManager");
		if(null == animManager) {
			Debug.LogError("AnimManagerPlayer Component not found!!");
		}
		if(null == inputManager) {
			Debug.LogError("InputManager Component not found!!");
		}
		
		spriteComp = (PackedSprite)GetComponent("PackedSprite");
		currCollider = (BoxCollider)(gameObject.rigidbody.collider);
		
		disablePound = false;
		
	}
	
	// Use this when all of the components are created. This prevents NullReferenceErrors
	void Start () {
		// Get initial position
		currPosition = transform.position;
		initVelocityMax = velocityMax;
		initVelocityMin = velocityMin;
		
		currVelocity = Vector2.zero;
		targetVelocity = Vector2.zero;
		// Calculate initial velocity components and use it when jumping the first time
		CalcVelocityComponent(initAngle, initVelTotal, ref initVel.x, ref initVel.y);
		// Clamp initial velocity
		Clamp(ref initVel, velocityMin, velocityMax);
		
		// Save initial position
		initPosition = currPosition;
		
		// If the player has a platform when the game starts, make some initializations 
		if (platformRef != null) {
			
			intiPlatform = platformRef;
			animManager.Init(AnimManagerPlayer.ANIM_IDLE); // Starts the first state of the animation
			
			// Define the position and the width/2 of the platform
			platWidthHalf = ((PlatformMotion) platformRef.GetComponent("PlatformMotion")).width * .5f;
		
			if( currPosition.x > platformRef.transform.position.x + platWidthHalf || 
				currPosition.x < platformRef.transform.position.x - platWidthHalf) {
				currPosition.x = platformRef.transform.position.x;
			}
			
			// Let be known that the player collided with the platform
			OnCollideWithPlatform(platformRef);
			
			// Used to move a small instance over the platform
			initPosition = currPosition;
			animManager.InitGlide(AnimManagerPlayer.ANIM_GLIDE_R_1);
			
		} else {
			animManager.Init(AnimManagerPlayer.ANIM_GLIDE_R_1);
			
		}
		
		inputManager.ResetInputArray(); // Reset input
	}
	
	/**
	 * Updates are called once per frame independently of physics rules!
	 * */
	void Update() {
		// Above y 70 a stalker clone is spawned once; it is destroyed as soon as the player comes
		// back down.
		if( PlayerOutOfTop() ) {
			if(null == cloneStalker && null != stalker) {
				cloneStalker = (GameObject)Instantiate(stalker, transform.position, Quaternion.identity);
			}
		} else if (null != cloneStalker){ // Reset clone of background
			Destroy(cloneStalker);
		}
		
		// Reaching x -88 while facing left, or 90 while facing right, turns the player around.
		if( PlayerOutOfScreenBounds() ) {
			Flip ();
		}
		
		// Gliding State
		if (currState == StatePlayer.GLIDE) {
			// New Velocity from the input
			targetVelocity.x = XYSpeedProp * sensitivity;
			targetVelocity.x = Mathf.Clamp(targetVelocity.x, glideVelocityMin.x, glideVelocityMax.x);
			
			// The right direction keeps the positive target; only the left direction negates it,
			// so glideVelocityMin.x and glideVelocityMax.x should describe positive speeds.
			if(lastFrwdDir == RIGHT_DIR){
				
				} else if (lastFrwdDir == LEFT_DIR){
					targetVelocity.x = targetVelocity.x * -1;
				}
			
			if(!disablePound && InputManager.InputKeyPressed[InputManager.POUND]) {
				ChangeState(StatePlayer.POUND);
			}
		} 
		// Idle and walk state
		else if (currState == StatePlayer.IDLE || currState == StatePlayer.WALK) {
			if(InputManager.InputKeyPressed[InputManager.GLIDE]) {
				ChangeState(StatePlayer.JUMP);
			}
			else 
			{
				if(currState == StatePlayer.IDLE)
				{
					if(InputManager.InputKeyPressed[InputManager.WALK_LEFT] || InputManager.InputKeyPressed[InputManager.WALK_RIGHT])
					{
						ChangeState(StatePlayer.WALK);
					}
				}
				else if(currState == StatePlayer.WALK)
				{
					// Move left
					if(InputManager.InputKeyPressed[InputManager.WALK_LEFT])
					{
						ChangeState(StatePlayer.WALK);
						
						targetVelocity.y = 0f;
						lastFrwdDir = LEFT_DIR;
						
						if(targetVelocity.x > 0f)
							targetVelocity.x = 0f;
						
						// Reaching the platform edge while walking starts an automatic jump
						// instead of letting the player walk off.
						if(!PlayerOutOfPlatformBounds(true)) {
							// Each frame adds walkAcc in the walking direction up to the walk
							// limits; switching direction first zeroes any opposite speed.
							targetVelocity.x = targetVelocity.x - walkAcc;
							targetVelocity.x = Mathf.Clamp(targetVelocity.x, walkVelocityMin.x, walkVelocityMax.x);
						} 
						else {
							targetVelocity.x = 0;
							Jump();						}

					}
					
					if(InputManager.InputKeyPressed[InputManager.WALK_RIGHT])
					{
						ChangeState(StatePlayer.WALK);
						targetVelocity.y = 0f;
						lastFrwdDir = RIGHT_DIR;
						
						if(targetVelocity.x < 0f)
							targetVelocity.x = 0f;
						
						if(!PlayerOutOfPlatformBounds(false)) {
							targetVelocity.x = targetVelocity.x + walkAcc;
							targetVelocity.x = Mathf.Clamp(targetVelocity.x, walkVelocityMin.x, walkVelocityMax.x);				
						}
						else {
							targetVelocity.x = 0;
							Jump();
						}
					}
					
					// Stand still if no input is being pressed
					if(!InputManager.InputKeyPressed[InputManager.WALK_RIGHT] && !InputManager.InputKeyPressed[InputManager.WALK_LEFT])
					{
						ChangeState(StatePlayer.IDLE);
						
						// Reset the Velocity and StopMoving the player
						targetVelocity.x = 0f;
						targetVelocity.y = 0f;
					}
				}
			}

		} else if (currState == StatePlayer.POUND) {
			if(!InputManager.InputKeyPressed[InputManager.POUND]) {
				ChangeState(StatePlayer.GLIDE);
			}
		} else if (currState == StatePlayer.JUMP) {
			
			//Clamp velocities
			Clamp(ref initVel, glideVelocityMin, glideVelocityMax);
			// velocityMax and velocityMin are held to the glide range; OnGlideLevelChange and
			// ChangeState move the vertical floor later.
			Clamp(ref velocityMax, glideVelocityMin, glideVelocityMax);
			Clamp(ref velocityMin, glideVelocityMin, glideVelocityMax);
			
			targetVelocity = initVel; // Asigning init Velocity
			// This overwrites the line above, so every jump launches at jumpVelocityMax and
			// initVel has no effect here.
			targetVelocity = jumpVelocityMax;
			currVelocity = targetVelocity;

			inputManager.ResetTilt();
			animManager.ResetTilt();
			
			ChangeState(StatePlayer.GLIDE);
			
			if(playerAudioManager != null) {
				playerAudioManager.PlayAudio(playerAudioManager.JUMP); // Play jump sound
			}
		}
		
		// The timer restores POUND_TIMER to 0.5 so a shorter 0.1 timeout from a box hit applies
		// only once.
		if(disablePound) {
			currPoundTimer += Time.deltaTime;
			if(currPoundTimer > POUND_TIMER) {
				currPoundTimer = 0;
				disablePound = false;
				// A box bump sets 0.1 here for a quick recovery; this line returns the timeout to
				// the default.
				POUND_TIMER = 0.5f;
			}
		}
		
		// CONDITION FOR DEATH
		if (transform.position.y< screenBottomLimit && currState != StatePlayer.DEATH) {
			ChangeState(StatePlayer.DEATH);
		}
		
		// DEATH DEFINITION AND ANIMATION
		if(null != stateManagerGame) {
			// The name check makes sure only one idle figure is spawned for the level end screen.
			if(stateManagerGame.currGameState == "STATE_LEVEL_END" && GameObject.Find("PlayerIdle(Clone)") == null) {
				renderer.enabled = false;
				Instantiate(playerIdle, new Vector3(0, -6f, -1.9f), Quaternion.identity);
			}
		}
		
		if(null != stateManagerGame) {
			if(stateManagerGame.currGameState != "STATE_PLAY") {
				inputManager.disableControls = true;
			} else {
				inputManager.disableControls = false;
			}
		}
		
	}
	
	/**
	 * FixedUpdate is called independently of the time and speed from Update(). 
	 * It applies the rules of physics of our system.
	 * */
	void FixedUpdate () {
		// Calculate the movement. Called on the pixel level. not frame-level
		if(!inputManager.disableControls) {
			switch(currState) {
			case StatePlayer.GLIDE:
			case StatePlayer.JUMP_SPRING:
			case StatePlayer.POUND:
				// Gravity is applied as a fixed per-step increment of initVel.y/GRAVITY rather
				// than scaled by time; with a positive initVel.y and GRAVITY at -9.8 the vertical
				// target drops each physics step until it reaches velocityMin.y.
				targetVelocity.y += initVel.y/GRAVITY;
				targetVelocity.y = Mathf.Clamp(targetVelocity.y, velocityMin.y, velocityMax.y);
				// A lerp factor of 1 returns targetVelocity exactly, so this is a direct
				// assignment; lower the factor to add smoothing.
				currVelocity =  Vector2.Lerp(currVelocity, targetVelocity, 1); // Obtain position of next point
				currPosition.x = currPosition.x + currVelocity.x * Time.deltaTime; // Calculate X position of next point
				currPosition.y = currPosition.y + currVelocity.y * Time.deltaTime; // Calculate Y position of next point
				transform.position = currPosition; // Define the new position
				break;
			case StatePlayer.IDLE:
				break;
			case StatePlayer.WALK:
				currVelocity = targetVelocity; // Used to calculate precise X position of the next sample
				currPosition.x = currPosition.x + currVelocity.x * Time.deltaTime; 
				transform.position = currPosition; // Define the new position
				break;
			case StatePlayer.DEATH:
				inputManager.disableControls = true;
				// The death state pins the player at a fixed point every physics step and pushes
				// game over each time until the game state leaves play.
				transform.position = new Vector3(0f, -6f, -1.5f);
				if(null != stateManagerGame) {
					stateManagerGame.PushState("STATE_GAME_OVER");  // Pushes the state, shows Game Over image ON DISPLAY
					stateManagerGame.ChangeGameState(); // Change the state
				}
				break;
			}
		}
	}
	
	// Changes the state of the player
	void ChangeState(StatePlayer newState) {
		switch(newState) {
   		case StatePlayer.GLIDE:
			break;
   		case StatePlayer.JUMP:
			break;
		case StatePlayer.JUMP_SPRING:
			// Defines new velocities
			velocityMin = springVelocityMin;
			break;
		// Pounding zeroes horizontal motion and lowers the vertical floor to -150 so the dive is
		// fast and straight down.
		case StatePlayer.POUND:
			currVelocity.y = 0;
			targetVelocity.x = 0;
			targetVelocity.y = -150.0f;
			velocityMin.y = -150.0f;
			break;
   		case StatePlayer.IDLE:
			// As the player is idle, the velocity is equal to 0
			currVelocity =  Vector3.zero;
			break;		
		case StatePlayer.DEATH:
			if(playerAudioManager != null) {
				playerAudioManager.PlayAudio(playerAudioManager.DEATH); // Play death sound
			}
			break;
   		default:
      		break;
		}
		
		prevState = currState; // Set the previous state
		currState = newState; // Set next state
		animManager.OnChangeState(currState, prevState);
	}
	
	/**
	 * Based on the colliding with a pickup.
	 * Plays the golden fruit sound for an optional pickup,
	 * else it will play the cherry sound
	 * */
	public void OnCollideWithPickUp(PickupController pickupController) {
		
		if(playerAudioManager != null) {
			if(pickupController.type == PickupController.PickUpType.PICKUP_OPTIONAL) {
				playerAudioManager.PlayAudio(playerAudioManager.COLLECT_GOLDENFRUIT);
			} else {
				playerAudioManager.PlayAudio(playerAudioManager.COLLECT_CHERRY);
			}
		}

	}
	
	public void OnCollideWithPlatform(GameObject platformRef) {
		// Player only collides with platform when moving down
		if (currVelocity.y >0) {
			return;
		}
		
		// A grounded player is already attached to a platform, so a repeated contact must not snap
		// the position again.
		if(currState == StatePlayer.IDLE || currState == StatePlayer.WALK) {
			return;
		}
		
		//Define the offset depending of the platform type
		if(platformRef.name == "BoxTop") {
			if(currState == StatePlayer.GLIDE) {
				// Box tops are placed using twice the collider height plus half the player height,
				// while sprite platforms use 0.6 of the sprite height; changing either offset
				// changes where the player lands.
				currPosition.y = platformRef.transform.position.y + ((BoxCollider)platformRef.collider).size.y*2 + playerHalfHeight;
				// The 2 units widen the box walking area on each side beyond its collider.
				platWidthHalf = ((BoxCollider)platformRef.collider).size.x*.5f +2;
			}
			else {
				// prevent an infinite loop between boxes
				return;
			}
		}
		else {
			// Adjust position to be immediately above platform instead. 
			platSprite = (PackedSprite)platformRef.GetComponent("PackedSprite");
			platWidthHalf = platSprite.width * .5f;
		
			currPosition.y = platformRef.transform.position.y + (platSprite.height * .6f) + playerHalfHeight;
		}
		
		// Deal with the ride to the left bound of the platform
		if(platformRef.transform.position.x - platWidthHalf > gameObject.transform.position.x - spriteComp.width * .5f) {
			currPosition.x = platformRef.transform.position.x - platWidthHalf + spriteComp.width * CONST_OFFSET;
		} 
		// right
		else if(platformRef.transform.position.x + platWidthHalf < gameObject.transform.position.x + spriteComp.width * .5f) {
			currPosition.x = platformRef.transform.position.x + platWidthHalf - spriteComp.width * CONST_OFFSET;
		}
		
		// Assign the new platform
		this.platformRef = platformRef;
		
		// Landing resets the tilt to level 3 and the horizontal sensitivity to match, so the next
		// glide starts at the middle speed.
		sensitivity=PULL_3_HORIZONTAL;
		InputManager.currTiltLevel=InputManager.GLIDE_LEVEL_3;
		InputManager.InputDir[0]=0;
		
		
		// Change the position
		transform.position = currPosition;
		// Switching to IDLE last clears currVelocity, so no falling speed carries over after
		// landing.
		ChangeState(StatePlayer.IDLE);
	}
	
	/**
	 * Occurs when colliding with the spring. Triggers a change in the finite machine
	 * */
	public void OnCollideWithSpring(Spring springComp) {
		// Player only collides with platform when moving down
		if (currVelocity.y >0) {
			return;
		}
		
		ChangeState(StatePlayer.GLIDE);
		
		//Clamp velocities
		Clamp(ref initVel, glideVelocityMin, glideVelocityMax);
		Clamp(ref velocityMax, glideVelocityMin, glideVelocityMax);
		Clamp(ref velocityMin, glideVelocityMin, glideVelocityMax);
		
		targetVelocity = springComp.springVelocityMax; // Asigning Spring max Velocity
		currVelocity = targetVelocity;
		
		// After a spring bounce, pounding stays blocked until the pound timer runs out, 0.5
		// seconds by default.
		disablePound = true;
		
		// Notify the spring that I collided with it
		springComp.OnPlayerCollide();
		
		if(playerAudioManager != null) {
			playerAudioManager.PlayAudio(playerAudioManager.SPRING_JUMP); // Play spring sound
		}
	}
	
	// Blinking for hit
	public void Blinking () {
		renderer.enabled = !renderer.enabled;
	}
	
	// Ienumerator for stunned
	IEnumerator BlinkingCoroutine(){
		isBlinking=true;
		InvokeRepeating("Blinking",0.1f,0.1f);
		yield return new WaitForSeconds(2);
		CancelInvoke("Blinking");
		renderer.enabled=true;
		isBlinking=false;
		leftCarmellaLifes=false;
	}
	
	/**
	 * When player collides with an enemy
	 * If the enemy is a barbed wire the player dies
	 * if the player is falling down and is not able to pound (B POWER)
	 * then the player dies
	 * if the player is able to pound it will "Kill" log or stun bat
	 * by calling the stun function on the Enemy
	 * and if the enemy is pounded then the player will bounce back
	 * and continue gliding wthout pressing upon the enemy
	 * */
	public void OnCollideWithEnemy(GameObject enemyRef) {
		EnemyMotion tmpEnemyMotion =  (EnemyMotion) enemyRef.GetComponent("EnemyMotion");
		if(null == tmpEnemyMotion) {
			// If it is a barbed wire, player death
			if(enemyRef.name == "Barbed_Wire") {
				ChangeState(StatePlayer.DEATH);
				return;
			}
			// If a log and its facing up, died
			else if(enemyRef.transform.rotation.z == 1 && currVelocity.y > 0) {
				ChangeState(StatePlayer.DEATH);
			}
			// if the log is facing down and you collide
			else if(enemyRef.transform.rotation.z == 0 && currVelocity.y < 0) {
				ChangeState(StatePlayer.DEATH);
			}
			// if the bar is horizontal and it has a glide velocity
			else if(currVelocity.y == 0) {
				ChangeState(StatePlayer.DEATH);
			}
			
			return;
		}
		
		// Cannot die
		if(tmpEnemyMotion.enemyId == EnemyMotion.ENEMY_MUSHROOM && currVelocity.y > 0) {
			return;
		}
		
		// Check if player has pound
		if (isFreeStunAllowed){
			// If he doesnt have pound, player dies
				if(currVelocity.y < 0 && !tmpEnemyMotion.isStunned){
					if(this.CurrState == StatePlayer.POUND) {
						tmpEnemyMotion.OnStunned(); // notify the enemy that it is stunned
						OnStunEnemy(tmpEnemyMotion); // make some state 
					}
					else if (tmpEnemyMotion.enemyId != EnemyMotion.ENEMY_MUSHROOM){
						tmpEnemyMotion.OnStunned(); // notify the enemy that it is stunned
						OnStunEnemy(tmpEnemyMotion); // make some state 
					}
					else if (leftCarmellaLifes){
							if(isBlinking==false){
							StartCoroutine("BlinkingCoroutine");}
					}
						else{
							ChangeState(StatePlayer.DEATH); // player died, it got hit
						}
				}
				else if (!tmpEnemyMotion.isStunned){
					if (leftCarmellaLifes){
						if (isBlinking==false){
							StartCoroutine("BlinkingCoroutine");}
					}
					else{
						ChangeState(StatePlayer.DEATH); // player died, it got hit
					}
				}
		} else { // If it has pound, then "Kill the enemy"
			// In normal mode only a pound stuns an enemy; any other contact with an unstunned
			// enemy kills the player.
			if(this.CurrState == StatePlayer.POUND && !tmpEnemyMotion.isStunned) {
				if(null == tmpEnemyMotion) {
					return;
				}
				tmpEnemyMotion.OnStunned(); // notify the enemy that it is stunned
				OnStunEnemy(tmpEnemyMotion); // make some state 
			} else {
				if(!tmpEnemyMotion.isStunned){
					ChangeState(StatePlayer.DEATH); // player died, it got hit
				}
				else 
					return;
			}
		}
	}
	
	public void OnCollideWithBox(BoxScript box) {
		if(disablePound) {
			return;
		}
		
		// Rising up through a box from below, between its edges, is ignored.
		if(currVelocity.y > 0 && (transform.position.x < box.GetExtremeXRight() && transform.position.x > box.GetExtremeXLeft())) {
			return;
		}
		
		// A gliding player bounces off the box and turns around; pound stays blocked for 0.1
		// seconds so the same contact does not repeat.
		if(currState == StatePlayer.GLIDE){
			disablePound = true;
			POUND_TIMER = 0.1f;
			Flip();
		}
		
		// Pounding onto a box breaks it and relaunches the player at jumpVelocityMax.
		if(currState == StatePlayer.POUND) {
			ChangeState(StatePlayer.GLIDE);
			
			//Clamp velocities
			Clamp(ref initVel, glideVelocityMin, glideVelocityMax);
			Clamp(ref velocityMax, jumpVelocityMin, jumpVelocityMax);
			Clamp(ref velocityMin, jumpVelocityMin, jumpVelocityMax);
			
			targetVelocity = jumpVelocityMax;
			currVelocity = targetVelocity;
			disablePound = true;
			
			box.OnBreak();
		}
		
		if(currState == StatePlayer.IDLE || currState == StatePlayer.WALK) {
			Flip();
			disablePound = true;
			POUND_TIMER = 0.1f;
			return;
		}
	}
	
	/**
	 * Change states to a Jump state
	 * */
	public void OnStunEnemy(EnemyMotion enemyComp) {
		ChangeState(StatePlayer.GLIDE);
			
		//Clamp velocities
		Clamp(ref initVel, glideVelocityMin, glideVelocityMax);
		Clamp(ref velocityMax, jumpVelocityMin, jumpVelocityMax);
		Clamp(ref velocityMin, jumpVelocityMin, jumpVelocityMax);
		
		targetVelocity = jumpVelocityMax; // Asigning jump max Velocity
		currVelocity = targetVelocity;
		disablePound = true;
		
		// play sound
		if(playerAudioManager != null) {
			playerAudioManager.PlayAudio(playerAudioManager.ENEMY_STUN); // Play stun sound
		}
	}
	
	/***
	 * Property definition
	 */
	public StatePlayer CurrState {
		get { return this.currState; }
	}
	
	public float VeclocityY {
		get { return this.currVelocity.y; }
	}
	
	/**
	 * Auxiliary functions
	 * */
	void CalcVelocityComponent(float initAngle, float totalVelocity, ref float x, ref float y) {
		// For example, 45 degrees at 50 gives about 35.36 on both x and y.
		x = Mathf.Cos (initAngle * Mathf.Deg2Rad) * totalVelocity;
		y = Mathf.Sin (initAngle * Mathf.Deg2Rad) * totalVelocity;
	}
	
	void Clamp(ref Vector2 value, Vector2 min, Vector2 max) {
		value.x = Mathf.Clamp(value.x, min.x, max.x);
		value.y = Mathf.Clamp(value.y, min.y, max.y);
	}
	
	void Clamp(ref float x, ref float y, Vector2 min, Vector2 max) {
		x = Mathf.Clamp(x, min.x, max.x);
		y = Mathf.Clamp(y, min.y, max.y);
	}
	
	// Is the player above the screen? If it is stalker available
	public bool PlayerOutOfTop() {
		if (this.transform.position.y > 70) {
			return true;
		} else {
			return false;
		}
	}
	
	public bool PlayerOutOfPlatformBounds(bool isWalkingLeft) {
		colliderWidthHalf = currCollider.size.x * .5f;
		
		// Do the check for player as above a platform
		if(null != platformRef) {
			// player is above platform, turn around before getting off the platform
			if(LastFrwdDir == LEFT_DIR) {
				if(this.gameObject.transform.position.x - colliderWidthHalf < platformRef.transform.position.x - platWidthHalf) {
					return true;
				}
			}
			if(LastFrwdDir == RIGHT_DIR) {
				if(this.gameObject.transform.position.x + colliderWidthHalf > platformRef.transform.position.x + platWidthHalf) {
					return true;
				}
			}
		}
		
		return false;
	}
	
	public bool PlayerOutOfScreenBounds() {
		float correctionClon = 0f; 
		
		// turn around before leaving the screen
		if(lastFrwdDir == LEFT_DIR) {
			if(gameObject.transform.position.x - correctionClon < -88) {
				return true;
			}
		}
		else if(lastFrwdDir == RIGHT_DIR) {
			if(this.gameObject.transform.position.x + correctionClon > 90) {
				return true;
			}
		}

		
		return false;
	}
	

	
	public void Flip() {
		// lastFrwdDir is static, so flipping changes the direction for every instance of this
		// class and survives a reset.
		lastFrwdDir = lastFrwdDir * -1; // Reflect this update

		animManager.OnFlip(); // Flip animation location
		// The speed table depends on direction, so it has to be reapplied after the flip.
		OnGlideLevelChange(InputManager.currTiltLevel);
		targetVelocity.x = targetVelocity.x * -1; // Flip targetVelocity
		ChangeState(StatePlayer.GLIDE); // Make sure it's in a gliding state
	}
	
	public static int LastFrwdDir {
		get { return lastFrwdDir; }
	}

	/**
	 * INITIALIZE EVERYTHING WHEN RESETTING
	 * */
	public void OnReset() {
		
		if(audio.isPlaying)
			audio.Stop();
		
		if(GameObject.Find("PlayerIdle(Clone)") != null) {
			DestroyObject(GameObject.Find("PlayerIdle(Clone)"));
			renderer.enabled = true;
		}
		
		//Invalidate with a new velocity
			targetVelocity = initVel;
			currVelocity = Vector2.zero;
			sensitivity=PULL_3_HORIZONTAL;
			InputManager.currTiltLevel=InputManager.GLIDE_LEVEL_3;
			InputManager.InputDir[0]=0;
			
			inputManager.ResetInputArray();
			inputManager.disableControls = false;
			
			velocityMax = initVelocityMax;
			velocityMin = initVelocityMin;
			
			animManager.isDeathAnimationPlayed = false;
			// Resetting cherryId
			cherryId = 999;
		
			platformRef = intiPlatform;
			if (platformRef != null) {
				animManager.Init(AnimManagerPlayer.ANIM_IDLE); // Starts the first state of the animation
				
				// Define the position and the width/2 of the platform
				platWidthHalf = ((PlatformMotion) platformRef.GetComponent("PlatformMotion")).width * .5f;
			
				if( currPosition.x > platformRef.transform.position.x + platWidthHalf || 
					currPosition.x < platformRef.transform.position.x - platWidthHalf) {
					currPosition.x = platformRef.transform.position.x;
				}
				
				// Let be known that the player collided with the platform
				OnCollideWithPlatform(platformRef);
				
				// Used to move a small instance over the platform
				animManager.InitGlide(AnimManagerPlayer.ANIM_GLIDE_R_1);
			}
			
			// The saved start position overrides any position the platform snapping set just
			// above.
			currPosition = initPosition; // Move transform to initial position
			transform.position = initPosition;
			
			ChangeState(StatePlayer.IDLE);
	}
	
	public bool isPlayerIdle() {
		if(currState == StatePlayer.IDLE || currState == StatePlayer.WALK) {
			return true;
		} else {
			return false;
		}
	}
	
	void Jump()
	{
		// Faking a jump key press and clearing pound keeps the next Update from reading stale
		// input and leaving JUMP for POUND.
		InputManager.InputKeyPressed[InputManager.GLIDE] = true;
		InputManager.InputKeyPressed[InputManager.POUND] = false;
		ChangeState(StatePlayer.JUMP);
	}
	
	/// <summary>
	/// Ignored while controls are disabled so tilt cannot change speeds during death or non-play
	/// states.
	/// </summary>
	public void OnGlideLevelChange(short newGlideLevel) 
	{
		
		if(inputManager.disableControls) {
			return;
		}
		
		// The tilt table is mirrored between directions: facing right, level 5 gives the slowest
		// fall and fastest horizontal speed; facing left, level 1 does.
		if (lastFrwdDir == RIGHT_DIR) { // Player is flipped on the right
			switch (newGlideLevel) { // Select new sensitivity for the player
				case InputManager.GLIDE_LEVEL_1: 
						velocityMin.y = PULL_5;
						sensitivity = PULL_1_HORIZONTAL;
						break;
				case InputManager.GLIDE_LEVEL_2: 
						velocityMin.y = PULL_4;
						sensitivity = PULL_2_HORIZONTAL;
						break;
				case InputManager.GLIDE_LEVEL_3: 
						velocityMin.y = PULL_3;
						sensitivity = PULL_3_HORIZONTAL;
						break;
				case InputManager.GLIDE_LEVEL_4: 
						velocityMin.y = PULL_2;
						sensitivity = PULL_4_HORIZONTAL;
						break;
				case InputManager.GLIDE_LEVEL_5: 
						velocityMin.y = PULL_1;
						sensitivity = PULL_5_HORIZONTAL;
						break;
			}
		} else if (lastFrwdDir == LEFT_DIR) { // Player is not flipped
			switch (newGlideLevel) { // Select new sensitivity for the player
				case InputManager.GLIDE_LEVEL_1: 
						velocityMin.y = PULL_1;
						sensitivity = PULL_5_HORIZONTAL;
						break;
				case InputManager.GLIDE_LEVEL_2: 
						velocityMin.y = PULL_2;
						sensitivity = PULL_4_HORIZONTAL;
						break;
				case InputManager.GLIDE_LEVEL_3: 
						velocityMin.y = PULL_3;
						sensitivity = PULL_3_HORIZONTAL;
						break;
				case InputManager.GLIDE_LEVEL_4: 
						velocityMin.y = PULL_4;
						sensitivity = PULL_2_HORIZONTAL;
						break;
				case InputManager.GLIDE_LEVEL_5: 
						velocityMin.y = PULL_5;
						sensitivity = PULL_1_HORIZONTAL;
						break;
			}
		}
	}
}
