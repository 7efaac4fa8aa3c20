/*
 * Runs one playable level: it counts pickups, ends the level when the last essential fruit is
 * taken, and resets the scene on restart. Start finds the state manager, the optional GUI manager
 * and all objects tagged as pickups, enemies, platforms, misc and player. It also switches to the
 * cutscene state when a CutsceneHandler exists. Pickups call Register while starting to build the
 * totals, and call OnPickupCollected when taken. Reaching zero essential fruits plays a clip
 * chosen by the golden fruits collected and pushes the level-end state, after which LateUpdate
 * waits for a key press to hand level end or game over to the GUI manager.
 */
using UnityEngine;

public class LevelManager : MonoBehaviour 
{
    #region TAGS
    public const string STATE_MANAGER_GAME = "StateManagerGame";
    public const string TAG_PLAYER = "Player";
    public const string TAG_ENEMY = "Enemy";
    public const string TAG_PLATFORM = "Platform";
    public const string TAG_PICKUP = "Pickup";
    public const string TAG_SPRING = "Spring";
    public const string TAG_MISC = "Misc";
    private const string ENTITY_MOTION = "EntityMotion";
	private const string PLAYER_MOTION_CONTROLLER = "PlayerMotionController";
	#endregion
	
    #region VARIABLES
    private GameObject stateManagerGameRef;
    private GameObject player;
    private GameObject[] enemies;
    private GameObject[] platforms;
    private GameObject[] pickups;
	private GameObject[] boxes;
	
    /// <summary>
    /// Counts golden fruits taken in the current attempt; reset to zero on restart.
    /// </summary>
    public int goldenFruitsCollected = 0;
    private short noOfGoldenFruits = 0;
    private short pickupsAvailable = 0;
    /// <summary>
    /// Starts equal to pickupsAvailable and drops by one for each essential pickup collected; the
    /// level ends when it reaches zero.
    /// </summary>
    private short pickupsLeft = 0;		//Number of essential fruits left
    
    public AudioClip NO_PEANUT;
    public AudioClip ONE_PEANUT;
    public AudioClip TWO_PEANUT;
    
    private StateManagerGame stateManagerGame;
    private LevelGUIManager levelGUIManager;
    private PickupController pickupController;
    public bool isDebug = true;
	#endregion VARIABLES
	
	// Use this for initialization
	void Awake () 
    {
		
    }

    // Use this for initialization
    void Start () 
	{
        GameObject cutsceneHandlerGO = GameObject.Find("CutsceneHandler");
        stateManagerGameRef = GameObject.Find(STATE_MANAGER_GAME);

        if (stateManagerGameRef != null)
        {
            stateManagerGame = stateManagerGameRef.GetComponent(STATE_MANAGER_GAME) as StateManagerGame;
        }

        if (cutsceneHandlerGO != null)
        {
            // Pushing and then applying the state puts the game into the cutscene state as the
            // scene starts, whenever a CutsceneHandler is present.
            stateManagerGame.PushState(StateManagerGame.STATE_CUTSCENE);
            stateManagerGame.ChangeGameState();
        }
        		
		if ( null != GameObject.Find("LevelGUIManager") )
		{
			levelGUIManager = GameObject.Find("LevelGUIManager").GetComponent("LevelGUIManager") as LevelGUIManager;
		}

		pickups = GameObject.FindGameObjectsWithTag(TAG_PICKUP);
		enemies = GameObject.FindGameObjectsWithTag(TAG_ENEMY);
		platforms = GameObject.FindGameObjectsWithTag(TAG_PLATFORM);
		boxes = GameObject.FindGameObjectsWithTag(TAG_MISC);
		player = GameObject.FindWithTag(TAG_PLAYER);
	}
	
	//LateUpdate is to capture user input at the end of the frame
	void LateUpdate () 
    {
        // Input.anyKeyDown is true only on the frame a key goes down, so each press calls the GUI
        // handler once.
        if (stateManagerGame.currGameState == StateManagerGame.STATE_LEVEL_END)
        {
            if (Input.anyKeyDown && null != levelGUIManager)
            {
                levelGUIManager.OnLevelEnd();
            }
        }
        else if (stateManagerGame.currGameState == StateManagerGame.STATE_GAME_OVER)
        {
            if (Input.anyKeyDown && null != levelGUIManager)
            {
                levelGUIManager.OnGameOver();
            }
        }
	}

    /*
     * Call methods of the game objects to reset them to their original state
     */
	public void OnLevelRestart()
	{
		foreach(GameObject enemy in enemies)
		{
            if (isDebug)
            {
                if (null == enemy || enemies == null)
                {
                    Debug.LogError("No objects with tag entity");
                }
            }
			EntityMotion enemyMotion = enemy.GetComponent(ENTITY_MOTION) as EntityMotion;
			if(null != enemyMotion)
            {
				enemyMotion.OnReset();
            }
        }
		
		foreach(GameObject platform in platforms)
        {
			EntityMotion platformMotion = platform.GetComponent(ENTITY_MOTION) as EntityMotion;

			// A platform named BoxTop is reactivated together with its children rather than reset
			// through EntityMotion.
			if( platform.name != "BoxTop" )
            {
				platformMotion.OnReset();
            }
            else
            {
                platform.SetActiveRecursively(true);
            }

        }
		
		foreach( GameObject box in boxes )
		{
			if( null != box )
			{
				EntityMotion boxMotion = box.GetComponent (ENTITY_MOTION) as EntityMotion;
				boxMotion.OnReset();
			}
		}


        // Counters are restored from the totals gathered by Register before the pickups reset, so
        // the restarted level needs the same number of essential fruits.
        pickupsLeft = pickupsAvailable;
        goldenFruitsCollected = 0;

		foreach( GameObject pickup in pickups )
        {
            pickupController = pickup.GetComponent("PickupController") as PickupController;
            if (null != pickupController)
            {
                pickupController.OnReset();
            }
        }

        if (isDebug && player == null)
        {
            Debug.LogError("player gameObject not found");
        }

		PlayerMotionController playerController = player.GetComponent(PLAYER_MOTION_CONTROLLER) as PlayerMotionController;
		
		if (isDebug && playerController == null)
        {
			Debug.LogError("player controller script not found");
        }

		playerController.OnReset();
	}

    /*
     * Register the pickup fruits with the Level manager during their Start to get count
     */
    public short Register(PickupController.PickUpType type)
    {
        if (PickupController.PickUpType.PICKUP_ESSENTIAL == type)
        {
            // Keeping pickupsLeft equal to the total while pickups register means the countdown
            // starts full without a separate setup step.
            pickupsAvailable++;
            pickupsLeft = pickupsAvailable;
            return pickupsAvailable;
        }
        else
        {
            noOfGoldenFruits++;
            // Essential pickups get their running count back (1, 2, 3...), and golden ones get
            // their count times 100, so the second golden fruit returns 200. Past 327 golden
            // fruits the product no longer fits in a short and wraps.
            return (short)(noOfGoldenFruits * 100);
        }
    }

    /**
     * Call back function to know when a pickup has been collected by the player
     */ 
    public void OnPickupCollected(PickupController.PickUpType type)
    {
        if (type == PickupController.PickUpType.PICKUP_ESSENTIAL)
        {
            pickupsLeft--;
            // Only the essential pickup that brings the count to exactly zero ends the level.
            if (pickupsLeft == 0)
            {
                if(null != stateManagerGame)
                {
					// Zero golden fruits picks NO_PEANUT, one picks ONE_PEANUT, and two or more
					// pick TWO_PEANUT.
					if( 0 == goldenFruitsCollected )
					{
						PlayAudio(NO_PEANUT);
					}
					else if ( 1 == goldenFruitsCollected )
					{
						PlayAudio(ONE_PEANUT);
					}
					else
					{
						PlayAudio(TWO_PEANUT);
					}
					
					stateManagerGame.PushState(StateManagerGame.STATE_LEVEL_END);
					stateManagerGame.ChangeGameState();
				}
				else
				{
					Debug.LogError("stateManagerGame is null");
				}
            }
        }
        else if (type == PickupController.PickUpType.PICKUP_OPTIONAL)
        {
            // Optional pickups never end the level; they only raise the count used to choose the
            // end clip.
            goldenFruitsCollected++;
        }
    }
    
    private void PlayAudio(AudioClip clipToPlay)
    {
		// Stopping first cuts off any clip still playing, so the new clip starts from its
		// beginning.
		audio.Stop();
		if( !audio.isPlaying )
		{
	        audio.clip = clipToPlay;
	        audio.Play();
		}
    }
}
