/*
 * Slides the level-select buttons sideways by one slot of 133 units, or jumps them to a chosen
 * level. MoveRight, MoveLeft and AssistFakeSwipe set a mode flag and targetX. In that mode, Update
 * speeds up by the manager's acceleration up to its maxSpeed and translates every button in the
 * manager's levelSelectButtons. It tracks the distance left in targetX and, at the end, snaps each
 * button to its slot and updates levelIndex. Every frame copies the manager's moveButtons into
 * prevButtonState.
 */
using UnityEngine;

public class ButtonMotion : MonoBehaviour
{
    const float EPSILON = 0.01f;
    public Vector3 velocity = Vector3.zero;
    public Vector3 startPos = Vector3.zero;
	
    
    bool isMovingRight = false;
    bool isMovingLeft = false;
    public bool isIdle = true;

    GameObject LevelSelectMenuManagerRef;
    LevelSelectMenuManager levelSelectMenuManager;
	
	public bool isDebug = false;
	public int levelIndex = 0;
	/// <summary>
	/// Distance left in the current slide: a right move counts down from 133, a left move counts up
	/// from 0 towards 133.
	/// </summary>
	float targetX = 133;

	Vector3 changeX = Vector3.zero;
	
	bool isFakeSwipe = false;
	
	/// <summary>
	/// Slot counter for snapping; it also advances on null entries so that slots match array
	/// positions.
	/// </summary>
	int i = 0;
	
    void Awake()
    {
        LevelSelectMenuManagerRef = GameObject.Find("LevelSelectMenuManager");
        // With no object named LevelSelectMenuManager in the scene, Find returns null and this
        // line throws.
        levelSelectMenuManager = LevelSelectMenuManagerRef.GetComponent("LevelSelectMenuManager") as LevelSelectMenuManager;
        
        startPos = transform.position;
        
    }
	
	// Use this for initialization
	void Start () {
       
		
	}
	
	// Update is called once per frame
	void Update () {
		
		if(isFakeSwipe)
		{
			
			// The speed grows by a fixed step each frame, not scaled by frame time, and may pass
			// maxSpeed by up to one step.
			if(velocity.x < levelSelectMenuManager.maxSpeed)
                velocity.x += levelSelectMenuManager.acceleration;
				
			// The buttons move left, so changeX.x is negative and targetX falls until 5 units or
			// less remain.
			if(targetX - 5 > 0)
			{
				foreach(GameObject go in levelSelectMenuManager.levelSelectButtons)
				{
					
					
					if(null != go)
					{
						changeX  = velocity*Time.deltaTime * -1;
						go.transform.Translate(changeX);
						
					}
				}
				
				targetX += changeX.x;
			}
			else
			{
				i = 0;
                foreach (GameObject go in levelSelectMenuManager.levelSelectButtons)
                {
                    if (null != go)
                    {
                        changeX.z = -1;
                        changeX.y = 6.669308f;
                        // Slot offset from the current level, times 133, minus half a unit per
                        // slot: levelIndex 2 puts i = 4 at 266 - 1 = 265 and i = 0 at -266 + 1 =
                        // -265.
                        changeX.x = ((i - (levelIndex)) * 133) - (i - (levelIndex)) * 0.5f;
                        go.transform.position = changeX;
						
                    }
					++i;
                }
				
                velocity = Vector3.zero;
                isIdle = true;
				isFakeSwipe = false;
			}
			
			
			
		}
		
		else if(isMovingRight)
        {
            if (velocity.x < levelSelectMenuManager.maxSpeed)
                velocity.x += levelSelectMenuManager.acceleration;

            // A right move starts with targetX = 133 and stops once 5 units or less remain.
            if (targetX - 5 > 0)
            {
                foreach (GameObject go in levelSelectMenuManager.levelSelectButtons)
                {


                    if (null != go)
                    {
                        changeX = velocity * Time.deltaTime * -1;
                        go.transform.Translate(changeX);
						
                    }
                }
                targetX += changeX.x;
            }
            else
            {
                i = 0;
                foreach (GameObject go in levelSelectMenuManager.levelSelectButtons)
                {
                    if (null != go)
                    {
                        changeX.z = -1;
                        changeX.y = 6.669308f;
                        // levelIndex is only raised after the snap, so the target is levelIndex +
                        // 1: from level 0, button 1 lands at x = 0.
                        changeX.x = ((i-(levelIndex+1)) * 133) - (i-(levelIndex+1)) * 0.5f;
                        go.transform.position = changeX;

						
                    }
					++i;
                }

                velocity = Vector3.zero;
                isMovingRight = false;
                isIdle = true;

                levelIndex++;
            }

        }
        else if(isMovingLeft)
        {
            if (velocity.x < levelSelectMenuManager.maxSpeed)
                velocity.x += levelSelectMenuManager.acceleration;

            // A left move raises targetX from 0 by each positive step until it is within 5 of 133.
            if (targetX + 5 < 133)
            {
                foreach (GameObject go in levelSelectMenuManager.levelSelectButtons)
                {


                    if (null != go)
                    {
                        changeX = velocity * Time.deltaTime;
                        // Half a unit is taken off each frame's step: a 3-unit step becomes 2.5,
                        // both for the buttons and for targetX.
                        changeX.x -= 0.5f;
                        go.transform.Translate(changeX);
						

                    }
                }
                targetX += changeX.x;
            }
            else
            {
                i = 0;
                foreach (GameObject go in levelSelectMenuManager.levelSelectButtons)
                {
                    if (null != go)
                    {
                        changeX.z = -1;
                        changeX.y = 6.669308f;
                        // levelIndex is only lowered after the snap, so the target is levelIndex -
                        // 1.
                        changeX.x = ((i - (levelIndex-1)) * 133) - (i - (levelIndex-1)) * 0.5f;
                        go.transform.position = changeX;
						
						
                    }
					++i;
                }

                velocity = Vector3.zero;
                isMovingLeft = false;
                isIdle = true;
                levelIndex--;
				
            }
        }
        else if (isIdle)
        {
            // While idle, the manager hears IDLE every frame, and both move flags are cleared.
            levelSelectMenuManager.ChangeButtonState(LevelSelectMenuManager.MoveButtons.IDLE);
            isMovingLeft = false;
            isMovingRight = false;
			
        }

        // This runs every frame, whichever branch ran above.
        levelSelectMenuManager.prevButtonState = levelSelectMenuManager.moveButtons;
		
	}

    public void MoveRight()
    {
		targetX = 133;
        isIdle = false;
        isMovingRight = true;
    }

    public void MoveLeft()
    {
        targetX = 0;
        isIdle = false;
        isMovingLeft = true;
    }
	
	public void AssistFakeSwipe(int toLevelId)
	{
		// The first button is placed at (10, 0, -1) before the slide. For toLevelId 3, levelIndex
		// becomes 2 and targetX becomes 266, and the fake swipe snaps button 2 to x = 0.
		levelSelectMenuManager.levelSelectButtons[0].transform.position = new Vector3(10,0, -1);
        levelIndex = toLevelId - 1;
		targetX = (levelIndex) * 133;
		
		isMovingRight = false;
		isMovingLeft = false;
		
		isIdle = false;
		
		isFakeSwipe = true;
		
	}
	
}
