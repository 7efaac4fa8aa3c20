/*
 * Drives the player's sprite animation from a small stack of animation ids: the top entry is
 * played every frame, and when the sprite stops animating Update pops back to the entry below,
 * except for death. State changes from the motion controller and glide-level changes from input
 * push or replace entries, and each change passes the new top to the registered collider's
 * ChangeMeasure. Start must find the sprite and motion components, and RegisterPartialCollider
 * must run before any state or glide callback. lastGlideAnim remembers the current glide tilt so
 * that jumps can fall back to it.
 */
using UnityEngine;

public class AnimManagerPlayer : MonoBehaviour
{
	/// <summary>
	/// Ids double as sprite animation indices. The jump-glide ids reuse the jump values 2 and 3.
	/// The range checks below rely on left glides being 12 to 16 and right glides 17 to 21.
	/// </summary>
	public const int ANIM_WALK_R 	 = 0;
	public const int ANIM_WALK_L 	 = 1;
	public const int ANIM_JUMP_L 	 = 2;
	public const int ANIM_JUMP_R 	 = 3;
	public const int ANIM_JUMP_GLIDE_L= 2;
	public const int ANIM_JUMP_GLIDE_R= 3;	
	public const int ANIM_GLIDE_L 	 = 4;
	public const int ANIM_GLIDE_R 	 = 5;
	public const int ANIM_IDLE 		 = 6;
	public const int ANIM_POUND_L 	 = 7;
	public const int ANIM_POUND_R 	 = 8;
	public const int ANIM_JUMP_SPRING_L = 9;
	public const int ANIM_JUMP_SPRING_R = 10;
	public const int ANIM_DEATH		 = 11;
	public const int ANIM_GLIDE_L_1  = 12;
	public const int ANIM_GLIDE_L_2  = 13;
	public const int ANIM_GLIDE_L_3  = 14;
	public const int ANIM_GLIDE_L_4  = 15;
	public const int ANIM_GLIDE_L_5  = 16;
	public const int ANIM_GLIDE_R_1  = 17;
	public const int ANIM_GLIDE_R_2  = 18;
	public const int ANIM_GLIDE_R_3  = 19;
	public const int ANIM_GLIDE_R_4  = 20;
	public const int ANIM_GLIDE_R_5  = 21;
	
	public const int INVALID_ANIM = -1;
	
	/// <summary>
	/// Stack capacity: indices 0 to 20, so at most 21 entries are held at once.
	/// </summary>
	private const int totalNumOfAnims = 21; // change this when anims are added,increased or decreased
	
	private PackedSprite spriteComp; 
	private PlayerMotionController motionController;
	private PlayerColliderManager currCollider;
	private InputManager inputManager;
	
	public bool isDeathAnimationPlayed;
	public bool debugLog = false;
	
	int[] Anims = new int [totalNumOfAnims];
	/// <summary>
	/// Index of the top entry in Anims. A value of -1 means the stack is empty, and Top then
	/// returns INVALID_ANIM.
	/// </summary>
	int currAnimIndex = INVALID_ANIM;
	/// <summary>
	/// Glide animation pushed beneath jumps, so that when the jump pass ends the stack falls back
	/// to the glide at the last tilt level.
	/// </summary>
	int lastGlideAnim = INVALID_ANIM;
	
	/// <summary>
	/// Once the stack is full, the id is dropped with an error and the top stays unchanged.
	/// </summary>
	void Push(int anim)
	{
		if(currAnimIndex < totalNumOfAnims - 1)
		{
			currAnimIndex ++;
			Anims[currAnimIndex] = anim;
		}
		else
		{
			Debug.LogError("Maximum number of animations exceeded" + currAnimIndex);
		}
		
		if(debugLog)
		{
			Debug.Log("Push : "+anim + " : " + currAnimIndex + " : " + Anims[currAnimIndex]);
		}
	}
	
	/// <summary>
	/// Never removes the bottom entry: at index 0 nothing changes, so a base animation keeps
	/// playing. An empty stack also stays empty.
	/// </summary>
	void Pop()
	{
		if(debugLog)
		{
			Debug.Log("Before Pop : " + currAnimIndex + " : " + Top);
		}
		
		if(currAnimIndex > 0)
		{
			currAnimIndex --;
		}
			
		if(debugLog)
		{
			Debug.Log("After Pop : " + currAnimIndex + " : " + Top);
		}
	}
	
	int Top
	{
		get
		{
			if(currAnimIndex >= 0)
				return Anims[currAnimIndex];
			else
				return INVALID_ANIM;
		}
	}
	
	/// <summary>
	/// Entry just under the top, or INVALID_ANIM when there are fewer than two entries.
	/// </summary>
	int Prev
	{
		get
		{
			if(currAnimIndex > 0)
				return Anims[currAnimIndex-1];
			else
				return INVALID_ANIM;
		}
	}
	
	/// <summary>
	/// Only resets the index; old values stay in Anims until later pushes overwrite them.
	/// </summary>
	void Clear()
	{
		currAnimIndex = INVALID_ANIM;
	}
	
	public void RegisterPartialCollider(PlayerColliderManager comp) 
	{
		currCollider = comp; 
	}
    
	// Use this for initialization
	void Start () {
		
		spriteComp = (PackedSprite)gameObject.GetComponent("PackedSprite");
		motionController = (PlayerMotionController)gameObject.GetComponent("PlayerMotionController");
		inputManager = (InputManager)gameObject.GetComponent("InputManager");
		
		if(null == spriteComp)
		{
			Debug.LogError ("Cannot find PackedSprite component.");
		}
		
		if(null == motionController)
		{
			Debug.LogError ("Cannot find PlayerMotionController component.");
		}
	}
	
	/// <summary>
	/// Seeds the stack with a base animation and records it as the glide to fall back to.
	/// </summary>
	public void Init(int anim)
	{
		Push(anim);
		InitGlide(anim);
	}
	
	public void InitGlide(int anim)
	{
		lastGlideAnim = anim;
	}
	
	// Update is called once per frame
	void Update () {
		
		// Pop anim if last pass is completed
		// BUT we need to play the complete death animation so poping anims has been prevented in this case
		if(false == spriteComp.IsAnimating())
		{
			// Death stays on top so that its whole pass plays. Any other finished animation is
			// popped and the collider gets the new top. With one entry left, that top is the same
			// id, because Pop keeps the bottom.
			if(Top != ANIM_DEATH)
			{
				Pop();
				
				if(null != currCollider)
				{
					currCollider.ChangeMeasure(Top);
				}
			}
		}
		
		// Called every frame, even when nothing changed. On an empty stack it receives
		// INVALID_ANIM.
		spriteComp.DoAnim(Top);
	}
	
	public void	OnChangeState(PlayerMotionController.StatePlayer currState, PlayerMotionController.StatePlayer prevState)
	{
		// While controls are disabled, a glide state change leaves the stack untouched.
		if(PlayerMotionController.StatePlayer.GLIDE == currState && inputManager.disableControls)
		{	
			return;
		}
		
		switch(currState)
		{
			case PlayerMotionController.StatePlayer.GLIDE:
			{
				// Clear, then push glide and jump-glide, giving a two-entry stack such as
				// [GLIDE_R_3, JUMP_GLIDE_R]. When the jump-glide pass ends, Update pops to the
				// glide, which then stays as the bottom.
				Clear();
				if(PlayerMotionController.LastFrwdDir < 0)
				{
					Push(lastGlideAnim);
					Push(ANIM_JUMP_GLIDE_L);
				}
				else
				{
					Push(lastGlideAnim);
					Push(ANIM_JUMP_GLIDE_R);
				}
				currCollider.ChangeMeasure(Top);
				break;
			}	
			
			case PlayerMotionController.StatePlayer.JUMP:
			{
				Clear();
				
				if(PlayerMotionController.LastFrwdDir < 0)
				{
					Push(lastGlideAnim);
					Push (ANIM_JUMP_L);
				}
				else
				{
					Push(lastGlideAnim);
					Push(ANIM_JUMP_R);
				}
				currCollider.ChangeMeasure(Top);
				break;
			}	
			
			case PlayerMotionController.StatePlayer.JUMP_SPRING:
			{
				// A pound is dropped first so the glide-range checks see what lay under it. A top
				// outside both glide ranges only logs an error.
				if(ANIM_POUND_L == Top || ANIM_POUND_R == Top)
				{
					Pop();
				}

				if(Top >= ANIM_GLIDE_L_1 && Top <= ANIM_GLIDE_L_5)
				{
					Push(ANIM_JUMP_GLIDE_L);
					currCollider.ChangeMeasure(Top);
				}
				else if(Top >= ANIM_GLIDE_R_1 && Top <= totalNumOfAnims)
				{
					Push(ANIM_JUMP_GLIDE_R);
					currCollider.ChangeMeasure(Top);
				}
				else
				{
					Debug.LogError("Unknown State!!!");
				}
				break;
			}
			
			case PlayerMotionController.StatePlayer.POUND:
			{
				if(PlayerMotionController.LastFrwdDir < 0)
				{
					Push(ANIM_POUND_L);
					currCollider.ChangeMeasure(Top);
				}
				else
				{
					Push(ANIM_POUND_R);
					currCollider.ChangeMeasure(Top);
				}
				break;
			}	
			
			case PlayerMotionController.StatePlayer.IDLE:
			{
				if(ANIM_POUND_L == Top || ANIM_POUND_R == Top)
				{
					Pop();
				}
				Push(ANIM_IDLE);
				currCollider.ChangeMeasure(Top);
				break;
			}
			
			case PlayerMotionController.StatePlayer.DEATH:
			{
				// One entry is removed before death is pushed. Update never pops ANIM_DEATH, so
				// its pass is not cut short.
				Pop();	//Removing just the Idle animation
				Push(ANIM_DEATH);
				break;
			}
			
			case PlayerMotionController.StatePlayer.WALK:
			{
				if(ANIM_POUND_L == Top || ANIM_POUND_R == Top)
				{
					Pop();
				}
				
				switch(Top)
				{
					case ANIM_IDLE:
					{
						if(true == InputManager.InputKeyPressed[InputManager.WALK_LEFT])
						{
							// If a walk sits under idle, the stack is reset so the new walk is the
							// only entry: [WALK_L, IDLE] with left held gives [WALK_L]. With no
							// walk below, the walk goes on top of idle.
							if(Prev == ANIM_WALK_L || Prev == ANIM_WALK_R)
							{
								Clear();
							}
							Push(ANIM_WALK_L);
							currCollider.ChangeMeasure(Top);
						}
						else if(true == InputManager.InputKeyPressed[InputManager.WALK_RIGHT])
						{
							if(Prev == ANIM_WALK_L || Prev == ANIM_WALK_R)
							{
								Clear();
							}
							Push(ANIM_WALK_R);
							currCollider.ChangeMeasure(Top);
						}
						break;
					}	
					
					case ANIM_WALK_L:
					{
						if(true == InputManager.InputKeyPressed[InputManager.WALK_RIGHT])
						{
							// Turning replaces the walk. If the walk is the only entry, Pop keeps
							// it, so [WALK_L] with right held gives [WALK_L, WALK_R].
							Pop();
							Push(ANIM_WALK_R);
							currCollider.ChangeMeasure(Top);
						}
						break;
					}	
					
					case ANIM_WALK_R:
					{
						if(true == InputManager.InputKeyPressed[InputManager.WALK_LEFT])
						{
							Pop();
							Push(ANIM_WALK_L);
							currCollider.ChangeMeasure(Top);
						}
						break;
					}
				}
				break;
			}
		}
	}
	
	public void OnGlideLevelChange(short newGlideLevel)
	{
		if(inputManager.disableControls)
		{
			return;
		}
		
		//Change when no of glide levels are increased
		if((spriteComp.CurAnimIndex >= ANIM_GLIDE_L_1 && spriteComp.CurAnimIndex <= totalNumOfAnims) || (spriteComp.CurAnimIndex == ANIM_JUMP_GLIDE_L || spriteComp.CurAnimIndex == ANIM_JUMP_GLIDE_R))
		{
			// The check above reads the sprite's playing index, not Top. A playing glide is popped
			// before the new level is pushed; a playing jump-glide is kept and the glide goes
			// above it.
			if(spriteComp.CurAnimIndex >= ANIM_GLIDE_L_1 && spriteComp.CurAnimIndex <= totalNumOfAnims )
			{	
				Pop();
			}
			
			// Only directions 1 and -1 push anything. Any other value pushes nothing, yet the
			// collider still receives the current top below.
			if(PlayerMotionController.LastFrwdDir == 1)	//Right
			{
				switch(newGlideLevel)
				{
					case InputManager.GLIDE_LEVEL_1:
					{
						Push(ANIM_GLIDE_R_1);
			           	lastGlideAnim = ANIM_GLIDE_R_1;
						break;
					}
					
					case InputManager.GLIDE_LEVEL_2:
					{
						Push(ANIM_GLIDE_R_2);
                        lastGlideAnim = ANIM_GLIDE_R_2;
						break;
					}
					
					case InputManager.GLIDE_LEVEL_3:
					{
						Push(ANIM_GLIDE_R_3);
                        lastGlideAnim = ANIM_GLIDE_R_3;
						break;
					}
					
					case InputManager.GLIDE_LEVEL_4:
					{
						Push(ANIM_GLIDE_R_4);
                        lastGlideAnim = ANIM_GLIDE_R_4;
						break;
					}
					
					case InputManager.GLIDE_LEVEL_5:
					{
						Push(ANIM_GLIDE_R_5);
                        lastGlideAnim = ANIM_GLIDE_R_5;
						break;
					}
				}
			}		
			else if(PlayerMotionController.LastFrwdDir == -1)	//Left
			{
				switch(newGlideLevel)
				{
					// The left mapping runs backwards: level 1 pushes GLIDE_L_5 and level 5 pushes
					// GLIDE_L_1, while the right side maps level n to GLIDE_R_n.
					case InputManager.GLIDE_LEVEL_1:
					{
						Push(ANIM_GLIDE_L_5);
                        lastGlideAnim = ANIM_GLIDE_L_5;
						break;
					}
					
					case InputManager.GLIDE_LEVEL_2:
					{
						Push(ANIM_GLIDE_L_4);
                        lastGlideAnim = ANIM_GLIDE_L_4;
						break;
					}
					
					case InputManager.GLIDE_LEVEL_3:
					{
						Push(ANIM_GLIDE_L_3);
                        lastGlideAnim = ANIM_GLIDE_L_3;
						break;
					}
					
					case InputManager.GLIDE_LEVEL_4:
					{
						Push(ANIM_GLIDE_L_2);
                        lastGlideAnim = ANIM_GLIDE_L_2;
						break;
					}
					
					case InputManager.GLIDE_LEVEL_5:
					{
						Push(ANIM_GLIDE_L_1);
                        lastGlideAnim = ANIM_GLIDE_L_1;
						break;
					}
				}
			}
		}
		currCollider.ChangeMeasure(Top);
	}

	public void OnFlip()
	{
		// After Clear, the Pop inside OnGlideLevelChange leaves the stack empty. The glide for the
		// current tilt then becomes the only entry, provided the sprite is playing a glide or
		// jump-glide.
		Clear();
		OnGlideLevelChange(InputManager.currTiltLevel);
	}
	
	public void ResetTilt()
	{
		// Forcing the sprite index into the glide range makes OnGlideLevelChange pop the top and
		// push the glide for the current tilt, whatever was playing.
		spriteComp.CurAnimIndex = ANIM_GLIDE_L_1;
		OnGlideLevelChange(InputManager.currTiltLevel);
	}
}
