/*
 * Turns device tilt and touch count on iPhone or Android, or keyboard keys on other platforms,
 * into static action flags and one clamped steering value that other scripts read. LateUpdate
 * writes InputKeyPressed (held), InputWasPressed (released, kept for one frame) and InputDir[0].
 * FixedUpdate then sorts InputDir[0] into five glide levels and tells the animation and motion
 * components when the level changes. Awake must run first to find those sibling components and the
 * StateManagerGame object.
 */
using UnityEngine;

class InputManager : MonoBehaviour
{
	public const int TILT = 0;
	
	// Keep track of key pressed
	public bool disableControls;
	/// <summary>
	/// Held state per action, indexed by the JUMP..GLIDE constants; static, so every instance
	/// shares one set.
	/// </summary>
	public static bool[] InputKeyPressed = new bool[5];
	/// <summary>
	/// Release flags: each is cleared on the next LateUpdate before it may be set again, so a
	/// release is visible for one frame.
	/// </summary>
	public static bool[] InputWasPressed = new bool[5];
	/// <summary>
	/// Only index 0 is used: the signed steering value, kept within TILT_MIN..TILT_MAX on every
	/// write path.
	/// </summary>
	public static float[] InputDir = new float[1];
	
	// Constants
	public const int JUMP = 0;
	public const int POUND = 1;
	public const int WALK_LEFT = 2;
	public const int WALK_RIGHT = 3;
	public const int GLIDE = 4;
	
	// Variables
	StateManagerGame stateManagerGame;
	AnimManagerPlayer animManager;
	PlayerMotionController playerMotionController;
	InputManager inputManager;
	
	// Control scheme type
	const float DIVE_PER_KEY = 0.01f;
	const float TILT_MIN = -0.3f;
	const float TILT_MAX =  0.3f;
	
	float currAcc;
	
	public static bool isIncreasing = false;
	
	bool resetGlideTilt;
	
	/// <summary>
	/// Default of 10 stays when no StateManagerGame object is found in Awake.
	/// </summary>
	float SENSITIVITY = 10f;
	
	// Intervals
	const float interval_base = -0.1f;
	/// <summary>
	/// Boundaries between the five glide levels, applied to InputDir[0] in FixedUpdate and
	/// ResetTilt.
	/// </summary>
	const float interval_1 = -0.07f;
	const float interval_2 = -0.03f;
	const float interval_3 = 0.03f;
	const float interval_4 = 0.07f;
	const float interval_5 = 0.1f;
	
	// Tilt levels
	public const short GLIDE_LEVEL_1 = 1;
	public const short GLIDE_LEVEL_2 = 2;
	public const short GLIDE_LEVEL_3 = 3;
	public const short GLIDE_LEVEL_4 = 4;
	public const short GLIDE_LEVEL_5 = 5;
	/// <summary>
	/// Starts at 0, which is not a glide level, so the first level FixedUpdate picks always differs
	/// from it and sends notifications.
	/// </summary>
	public static short currTiltLevel = 0;
	public static short prevTiltLevel = 0;
	
		            
	// Intialization
	void Awake()
	{
		animManager = (AnimManagerPlayer)gameObject.GetComponent("AnimManagerPlayer");
		playerMotionController = gameObject.GetComponent("PlayerMotionController") as PlayerMotionController;
		if (null == animManager)
		{
			Debug.LogError("AnimManagerPlayer is null!");
		}
		
		InputDir[0] = 0f;
		
		GameObject stateManagerGameRef = GameObject.Find("StateManagerGame");
		if(null != stateManagerGameRef)
		{
			stateManagerGame = stateManagerGameRef.GetComponent("StateManagerGame") as StateManagerGame;
			SENSITIVITY = stateManagerGame.SENSITIVITY;
		}
		
		
		inputManager = (InputManager) gameObject.GetComponent("InputManager");
		if (null == inputManager )
		{
			Debug.LogError("InputManager Component not found!!");
		}
		
	}

	// Put into LateUpdate() so that detection happens after Update()
	public void LateUpdate ()
	{
		if (!disableControls)
		{
			if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android )
			{
				// Dead zone: with acceleration.y strictly between -0.2 and 0.2, both walk flags
				// clear.
				if (Input.acceleration.y < 0.2f)
				{
					if (Input.acceleration.y > -0.2f){
						InputKeyPressed[WALK_LEFT] = false;
						InputKeyPressed[WALK_RIGHT] = false;
					}
				}
				// Walking starts only while idle and past 0.18; for example y = -0.19 is outside
				// the dead zone and sets WALK_RIGHT, so negative y walks right.
				if(Input.acceleration.y < -0.18f && playerMotionController.isPlayerIdle())
				{
					InputWasPressed[GLIDE] = false;
					InputKeyPressed[WALK_LEFT] = false;
					InputKeyPressed[WALK_RIGHT] = true;
				}
				if(Input.acceleration.y > 0.18f && playerMotionController.isPlayerIdle())
				{
					InputWasPressed[GLIDE] = false;
					InputKeyPressed[WALK_RIGHT] = false;
					InputKeyPressed[WALK_LEFT] = true;
				}
				// Two touches turn into pound if a glide was just released or pound is already
				// held; otherwise they start a glide.
				if (Input.touchCount == 2)
				{
					if(InputWasPressed[GLIDE] || InputKeyPressed[POUND] )
					{
						InputWasPressed[GLIDE] = false;
						InputKeyPressed[POUND] = true;
					}
					else
					{
						InputKeyPressed[GLIDE] = true;
						InputKeyPressed[POUND] = false;
					};
				}
				else if (InputKeyPressed[GLIDE])
				{
						InputKeyPressed[GLIDE] = false;
						InputWasPressed[GLIDE] = true;
				}
				
				if(InputWasPressed[POUND])
				{
					InputWasPressed[POUND] = false;
				}
				
				// If no touch, back to normal
				if (Input.touchCount == 0) 
				{
					// Jump
					if(InputKeyPressed[POUND]){
						InputKeyPressed[POUND] = false;
						InputWasPressed[POUND] = true;
						InputWasPressed[GLIDE] = true;
					}
					
					if(playerMotionController.isPlayerIdle())
					{
						InputWasPressed[GLIDE] = false;
					}
				}
				
				if(!playerMotionController.isPlayerIdle())
				{
					// Tilt steers only while moving: y = 0.02 gives -0.2, while y = -0.05 gives
					// 0.5, clamped to 0.3.
					InputDir[0] = -Input.acceleration.y * SENSITIVITY;
					InputDir[0] = Mathf.Clamp(InputDir[0], TILT_MIN, TILT_MAX);
				}
			}
			else
			{
				// For Glide button
				InputKeyPressed[GLIDE] = Input.GetKey(KeyCode.Space);
				// Clearing before GetKeyUp keeps the Space release flag to a single frame.
				if(InputWasPressed[GLIDE]) InputWasPressed[GLIDE] = false;
				if(Input.GetKeyUp(KeyCode.Space)){ InputWasPressed[GLIDE] = true;}
				
				// Two keymaps with the same logic: S/A/D, or the down, left and right arrows.
				if (!stateManagerGame.isArrowControlEnabled)
				{
					// ------ ASDW keymap ------
					
					// For Jump button
					InputKeyPressed[POUND] = Input.GetKey(KeyCode.S);
					if(InputWasPressed[POUND]) InputWasPressed[POUND] = false;
					if(Input.GetKeyUp(KeyCode.S)){InputWasPressed[POUND] = true;}
				
					// Walking
					if(Input.GetKeyUp(KeyCode.A))
					{ 
						InputKeyPressed[WALK_LEFT] = false; 
					}
					if(Input.GetKeyUp(KeyCode.D))
					{ 
						InputKeyPressed[WALK_RIGHT] = false; 
					}
					
					// ------Set controlled sensitivty------
					// Left adds up to tilt
					if(Input.GetKey(KeyCode.A))
					{
						// While idle the key starts walking; otherwise it steers the glide.
						if(playerMotionController.isPlayerIdle())
							InputKeyPressed[WALK_LEFT] = true;
						else
						{
							// Left lowers the value: ten frames from 0 reach -0.1, which
							// FixedUpdate maps to level 1.
							if(InputDir[0] < 1) InputDir[0] -= DIVE_PER_KEY;
							InputDir[0] = Mathf.Clamp(InputDir[0], TILT_MIN, TILT_MAX);
							isIncreasing = true;
						}
					}
					// Right subs down from tilt
					else if(Input.GetKey(KeyCode.D))
					{
						// Reached only when A is not held, so A wins when both keys are down.
						if(playerMotionController.isPlayerIdle())
							InputKeyPressed[WALK_RIGHT] = true;
						else
						{
							// Right raises the value: five frames from 0 reach 0.05, which maps to
							// level 4.
							if(InputDir[0] > -1) InputDir[0] += DIVE_PER_KEY;
							InputDir[0] = Mathf.Clamp(InputDir[0], TILT_MIN, TILT_MAX);
							isIncreasing = false;
						}
					}
					// ------ END Same as iOS keymap -----
				}
				else
				{
					
					// ------ Arrow keys ------
					
					// Pound
					InputKeyPressed[POUND] = Input.GetKey(KeyCode.DownArrow);
					// Same handling as the S key, for the down arrow.
					if(InputWasPressed[POUND]) InputWasPressed[POUND] = false;
					if(Input.GetKeyUp(KeyCode.DownArrow)){InputWasPressed[POUND] = true;}
					
					
					// Walk left
					if(Input.GetKeyUp(KeyCode.LeftArrow))
					{ 
						InputKeyPressed[WALK_LEFT] = false; 
					}
					if(Input.GetKeyUp(KeyCode.RightArrow))
					{ 
						InputKeyPressed[WALK_RIGHT] = false; 
					}
					
					// ------ Set controlled sensitivty ------
				
					// Left adds up to tilt
					if(Input.GetKey(KeyCode.LeftArrow))
					{
						if(playerMotionController.isPlayerIdle())
							InputKeyPressed[WALK_LEFT] = true;
						else
						{
							// Same steering step as the A key: minus 0.01 per frame, clamped.
							if(InputDir[0] < 1) InputDir[0] -= DIVE_PER_KEY;
							InputDir[0] = Mathf.Clamp(InputDir[0], TILT_MIN, TILT_MAX);
							isIncreasing = true;
						}
					}
					// Right subs down from tilt
					else if(Input.GetKey(KeyCode.RightArrow))
					{
						if(playerMotionController.isPlayerIdle())
							InputKeyPressed[WALK_RIGHT] = true;
						else
						{
							// Same steering step as the D key: plus 0.01 per frame, clamped.
							if(InputDir[0] > -1) InputDir[0] += DIVE_PER_KEY;
							InputDir[0] = Mathf.Clamp(InputDir[0], TILT_MIN, TILT_MAX);
							isIncreasing = false;
						}
					}
					
					// --- END Set controlled sensitivity
				}
			}
		}//END if disableControls
	}
	
	public void FixedUpdate()
	{
		
		if (!disableControls)
		{
			// Check for tilt only if not jumping
			if(!InputKeyPressed[POUND])
			{
				// While pound is held the level is frozen and no notifications are sent.
				currAcc = InputDir[0];	
				
				// Example: InputDir[0] = -0.3 satisfies both tests and selects level 1.
				if(currAcc <= interval_base && currAcc < interval_1)
				{
					if(currTiltLevel != GLIDE_LEVEL_1 || resetGlideTilt)
					{
						resetGlideTilt = false;
						currTiltLevel = GLIDE_LEVEL_1;
						animManager.OnGlideLevelChange(GLIDE_LEVEL_1);
						playerMotionController.OnGlideLevelChange(GLIDE_LEVEL_1);
						// prevTiltLevel ends up equal to currTiltLevel after every change made
						// here.
						prevTiltLevel = currTiltLevel;
					}
				}
				else if(currAcc >= interval_1 && currAcc < interval_2)
				{
					if(currTiltLevel != GLIDE_LEVEL_2 || resetGlideTilt)
					{
						resetGlideTilt = false;
						currTiltLevel = GLIDE_LEVEL_2;
						animManager.OnGlideLevelChange(GLIDE_LEVEL_2);
						playerMotionController.OnGlideLevelChange(GLIDE_LEVEL_2);
						prevTiltLevel = currTiltLevel;
					}
				}
				else if(currAcc >= interval_2 && currAcc < interval_3)
				{
					if(currTiltLevel != GLIDE_LEVEL_3 || resetGlideTilt)
					{
						resetGlideTilt = false;
						currTiltLevel = GLIDE_LEVEL_3;
						animManager.OnGlideLevelChange(GLIDE_LEVEL_3);
						playerMotionController.OnGlideLevelChange(GLIDE_LEVEL_3);
						prevTiltLevel = currTiltLevel;
					}
				}
				else if(currAcc >= interval_3 && currAcc < interval_4)
				{	
					if(currTiltLevel != GLIDE_LEVEL_4 || resetGlideTilt)
					{
						resetGlideTilt = false;
						currTiltLevel = GLIDE_LEVEL_4;
						animManager.OnGlideLevelChange(GLIDE_LEVEL_4);
						playerMotionController.OnGlideLevelChange(GLIDE_LEVEL_4);
						prevTiltLevel = currTiltLevel;
					}
				}
				else if(currAcc >= interval_4 && currAcc >= interval_5)
				{
					if(currTiltLevel != GLIDE_LEVEL_5 || resetGlideTilt)
					{
						resetGlideTilt = false;
						currTiltLevel = GLIDE_LEVEL_5;
						animManager.OnGlideLevelChange(GLIDE_LEVEL_5);
						playerMotionController.OnGlideLevelChange(GLIDE_LEVEL_5);
						prevTiltLevel = currTiltLevel;
					}
				}
			}
		}//END if disableControls
	}
	
	//reset to current level
	public void ResetTilt()
	{
		// Recomputes currTiltLevel from InputDir[0] without notifying anyone: below -0.07 is level
		// 1 and 0.07 or more is level 5. If the value is unchanged afterward, FixedUpdate finds
		// the level equal and sends nothing.
		currAcc = InputDir[0];
		
		if(currAcc < interval_1)
		{
			currTiltLevel = GLIDE_LEVEL_1;
		}
		else if(currAcc >= interval_1 && currAcc < interval_2)
		{
			currTiltLevel = GLIDE_LEVEL_2;
		}
		else if(currAcc >= interval_2 && currAcc < interval_3)
		{
			currTiltLevel = GLIDE_LEVEL_3;
		}
		else if(currAcc >= interval_3 && currAcc < interval_4)
		{	
			currTiltLevel = GLIDE_LEVEL_4;
		}
		else if(currAcc >= interval_4)
		{
			currTiltLevel = GLIDE_LEVEL_5;
		}
	}


	public void ResetInputArray()
	{
		// Clears both flag arrays, five entries each; InputDir and the tilt levels are left as
		// they are.
		for(int i=0; i< InputKeyPressed.Length; i++)
		{
			InputKeyPressed[i] = false;
			InputWasPressed[i] = false;
		}
	}
}
