using UnityEngine;

// Turns swipes and the left/right keys in level select into moves of the level row.
// Sits on the "LevelSelectMenuManager" object together with LevelSelectMenuManager and ButtonMotion.
public class SwipeDrag : MonoBehaviour
{
	// Swipe thresholds in screen pixels, used as CutsceneHandler uses swipeLength and swipeVariance
	const int SWIPE_LENGTH = 50;
	const int SWIPE_VARIANCE = 30;
	
	GameObject stateManagerGameRef;
	StateManagerGame stateManagerGame;
	LevelSelectMenuManager levelSelectMenuManager;
	ButtonMotion buttonMotion;
	
	// per finger touch information, indexed by fingerId as in CutsceneHandler
	TouchInfo[] touchInfoArray = new TouchInfo[5];
	
	// finger that made the last swipe; it has to be lifted before it can swipe again
	int activeTouch = -1;
	
	// References are taken in Awake, since LevelSelectMenuManager may call DoFakeSwipe from its Start
	void Awake()
	{
		stateManagerGameRef = GameObject.Find("StateManagerGame");
		if(null != stateManagerGameRef)
		{
			stateManagerGame = stateManagerGameRef.GetComponent("StateManagerGame") as StateManagerGame;
		}
		levelSelectMenuManager = gameObject.GetComponent("LevelSelectMenuManager") as LevelSelectMenuManager;
		buttonMotion = gameObject.GetComponent("ButtonMotion") as ButtonMotion;
	}
	
	// Update is called once per frame
	void Update()
	{
		if(null == stateManagerGame || null == levelSelectMenuManager || null == buttonMotion)
		{
			return;
		}
		
		// No touch left, so no finger is holding a swipe any more
		if(0 == Input.touchCount)
		{
			activeTouch = -1;
		}
		// Six or more touches are ignored to stay within the five slots of touchInfoArray
		else if(Input.touchCount < 6)
		{
			for(int i = 0; i < Input.touchCount; i++)
			{
				Touch t = Input.GetTouch(i);
				if(t.fingerId < 0 || t.fingerId >= touchInfoArray.Length)
				{
					continue;
				}
				if(null == touchInfoArray[t.fingerId])
				{
					touchInfoArray[t.fingerId] = new TouchInfo();
				}
				TouchInfo info = touchInfoArray[t.fingerId];
				
				if(t.phase == TouchPhase.Began)
				{
					info.touchPosition = t.position;
					info.swipeComplete = false;
				}
				
				// Outside level select the start point follows the finger, so the cutscene's last
				// swipe (still down, or ending) does not count again once the levels show
				if(stateManagerGame.currGameState != StateManagerGame.STATE_LEVEL_SELECT)
				{
					info.touchPosition = t.position;
				}
				
				// Vertical drift beyond the variance resets the start point, so mostly vertical
				// drags never count as swipes
				if(t.position.y > (info.touchPosition.y + SWIPE_VARIANCE) || t.position.y < (info.touchPosition.y - SWIPE_VARIANCE))
				{
					info.touchPosition = t.position;
				}
				
				if(false == info.swipeComplete && -1 == activeTouch)
				{
					// A leftward move shows the next level, a rightward move the previous one
					if(t.position.x < (info.touchPosition.x - SWIPE_LENGTH))
					{
						info.swipeComplete = Swipe(LevelSelectMenuManager.MoveButtons.RIGHT);
					}
					else if(t.position.x > (info.touchPosition.x + SWIPE_LENGTH))
					{
						info.swipeComplete = Swipe(LevelSelectMenuManager.MoveButtons.LEFT);
					}
					if(info.swipeComplete)
					{
						activeTouch = t.fingerId;
					}
				}
				
				if(t.phase == TouchPhase.Ended)
				{
					info.swipeComplete = false;
					if(t.fingerId == activeTouch)
					{
						activeTouch = -1;
					}
				}
			}
		}
		
		// Keys act on the step they go down: arrows, or D and A in the WSAD scheme
		if(stateManagerGame.isArrowControlEnabled)
		{
			if(Input.GetKeyDown(KeyCode.RightArrow))
			{
				Swipe(LevelSelectMenuManager.MoveButtons.RIGHT);
			}
			else if(Input.GetKeyDown(KeyCode.LeftArrow))
			{
				Swipe(LevelSelectMenuManager.MoveButtons.LEFT);
			}
		}
		else
		{
			if(Input.GetKeyDown(KeyCode.D))
			{
				Swipe(LevelSelectMenuManager.MoveButtons.RIGHT);
			}
			else if(Input.GetKeyDown(KeyCode.A))
			{
				Swipe(LevelSelectMenuManager.MoveButtons.LEFT);
			}
		}
	}
	
	// Moves the row one level if in level select, the row is idle and there is a level that way.
	// Returns whether the move was made.
	bool Swipe(LevelSelectMenuManager.MoveButtons dir)
	{
		if(stateManagerGame.currGameState != StateManagerGame.STATE_LEVEL_SELECT)
		{
			return false;
		}
		if(levelSelectMenuManager.moveButtons != LevelSelectMenuManager.MoveButtons.IDLE)
		{
			return false;
		}
		// RIGHT shifts the row left and adds one to levelIndex; LEFT takes one off
		if(dir == LevelSelectMenuManager.MoveButtons.RIGHT && buttonMotion.levelIndex + 1 >= levelSelectMenuManager.noOfLevels)
		{
			return false;
		}
		if(dir == LevelSelectMenuManager.MoveButtons.LEFT && buttonMotion.levelIndex <= 0)
		{
			return false;
		}
		levelSelectMenuManager.ChangeButtonState(dir);
		return true;
	}
	
	// The scripted swipe to a newly affordable level counts as a swipe: the row is marked moving,
	// the swipe sound plays and the hand hint hides. ButtonMotion.AssistFakeSwipe, called right
	// after, then replaces the one-level move with the move to levelId.
	public void DoFakeSwipe(int levelId)
	{
		if(null == levelSelectMenuManager)
		{
			return;
		}
		if(levelSelectMenuManager.isDebug)
		{
			Debug.Log("SwipeDrag fake swipe to level " + levelId);
		}
		levelSelectMenuManager.ChangeButtonState(LevelSelectMenuManager.MoveButtons.RIGHT);
	}
}
