/*
 * A crow enemy that climbs straight up in STRATEGY and dives diagonally to the far side in ATTACK,
 * then climbs again. Those two states alternate. Start narrows the top corners to the background
 * sprite's edges. STUN plays the stun animation and emits one particle burst, then returns to the
 * previous state when the timer runs out.
 */
using UnityEngine;

public class CrowMotion : EnemyMotion
{
	public float crowspeed = 25f;
	Transform mytransform;
	float amtofdistance;
	bool isComingFromRight = false;
	PackedSprite sprite;
	
	GameObject backGround;
	PackedSprite bgSprite;
	
	Vector2 midScreen = Vector2.zero;
	Vector3 initPosCrow = Vector3.zero;
	
	float offSet = 11f;
	Vector3 emitterPos = Vector3.zero;
	public GameObject emitter;
	GameObject emitterClone = null;
	// Use this for initialization
	void Start () {
		enemyId = ENEMY_CROW;
		mytransform = this.gameObject.transform;
		sprite = this.gameObject.GetComponent("PackedSprite") as PackedSprite;
		
		// This is worked out before the corners are replaced below, so it uses the earlier corner
		// values: the defaults give x = (-107.72 + 108.21) / 2 = 0.245.
		midScreen = (SCREEN_TOP_LEFT + SCREEN_TOP_RIGHT)*0.5f;
		
		initPosCrow = transform.position;
		
		backGround = GameObject.FindWithTag("BackGround");
		if(null != backGround)
		{
			bgSprite = backGround.GetComponent("PackedSprite") as PackedSprite;
			if(null != bgSprite)
			{
				// The corners are inset by offSet from the background edges: a background at x = 0
				// with width 240 gives left -109 and right 109.
				SCREEN_TOP_LEFT.x = backGround.transform.position.x - bgSprite.width*0.5f + offSet;
				SCREEN_TOP_LEFT.y = backGround.transform.position.y + bgSprite.height*0.5f - offSet;
					
				SCREEN_TOP_RIGHT.x = backGround.transform.position.x + bgSprite.width*0.5f - offSet;
				SCREEN_TOP_RIGHT.y = SCREEN_TOP_LEFT.y;
				
			}
		}
		
	}
	
	// Update is called once per frame
	void Update () 
	{
		 // The distance to move this frame, scaled by frame time.
		 amtofdistance = crowspeed*Time.deltaTime;
		switch(currState)
		{
			case  EnemyState.STATE_STRATEGY:{
				// The side of the screen sets the direction of the next dive; the left-hand climb
				// is done relative to the camera's axes.
				if(mytransform.position.x > midScreen.x)
				{
					sprite.DoAnim(ANIM_RECOVERY_L);
					mytransform.Translate(Vector3.up*amtofdistance);
					if(mytransform.position.y >= SCREEN_TOP_RIGHT.y)
					{
						isComingFromRight = true;
						// Reaching the top height records the side and starts the dive.
						ChangeState(EnemyState.STATE_ATTACK);
					}
				}
				else
				{
					sprite.DoAnim(ANIM_RECOVERY_R);
					mytransform.Translate(Vector3.up*amtofdistance,Camera.main.transform);
					if(mytransform.position.y > SCREEN_TOP_LEFT.y)
					{
						
						isComingFromRight = false;
						ChangeState(EnemyState.STATE_ATTACK);
					}
				}		
			
			}
			break;
			
			
			case EnemyState.STATE_ATTACK:{
				if(isComingFromRight)
				{
					sprite.DoAnim(ANIM_ATTACK_L);
					// Positive_diagnol points left and down; passing the left corner x ends the
					// dive on the left, so the next climb and dive go the other way.
					mytransform.Translate(Positive_diagnol*amtofdistance);
					if(mytransform.position.x < SCREEN_TOP_LEFT.x)
					{
						sprite.PlayAnim(ANIM_RECOVERY_R);
						ChangeState(EnemyState.STATE_STRATEGY);
					}	
				}
				else
				{
					sprite.DoAnim(ANIM_ATTACK_R);
					mytransform.Translate(Negative_diagnol*amtofdistance,Camera.main.transform);
					if(mytransform.position.x >= SCREEN_TOP_RIGHT.x)
					{
						sprite.PlayAnim(ANIM_RECOVERY_L);
						ChangeState(EnemyState.STATE_STRATEGY);
					}	
				}		
			
			}
			break;
			case EnemyState.STATE_STUN:{
				sprite.DoAnim(ANIM_STUN_L);
				// currTimerStun is 0 only on the first stun frame after ChangeState, so each stun
				// emits one burst.
				if(currTimerStun == 0)
				{
					EmitParticle();
				}
				if(currTimerStun < timerStun)
					currTimerStun += Time.deltaTime;
				else
				{
					
					// This returns to the state held before the stun, which ChangeState recorded
					// in prevState.
					ChangeState(prevState);
					isStunned = false;
					
					
				}
			    			
			}
			break;
		
		}
			
	}
	
	public override void OnReset()
	{
		mytransform.position = initPosCrow;
		ChangeState(initState);
		// Only the most recent particle clone is held and destroyed.
		Destroy(emitterClone);
		
	}
	
	void EmitParticle()
	{
		if(null != emitter)
		{
			emitterPos.x = mytransform.position.x;
			// The burst appears 40% of the sprite height above the crow's centre, at z = -1.1.
			emitterPos.y = mytransform.position.y + sprite.height * 0.4f;
			emitterPos.z = -1.1f;
			emitterClone = Instantiate(emitter, emitterPos, Quaternion.identity) as GameObject;
			emitterClone.particleEmitter.emit = true;
		}
	}

	
}
