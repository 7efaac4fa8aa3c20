using UnityEngine;

/// <summary>
/// A snake that paces back and forth across its platform, turning at the edges, and can be stunned.
/// </summary>
public class SnakeMotion : EnemyMotion
{
	
	public GameObject platform;
	
	public Vector3 velocitySnake = Vector3.zero;
	public Vector3 relVel = Vector3.zero;
	
	PackedSprite snakeSprite;
	PlatformMotion platformMotion;
	
	public float maxSpeed;
	
	public float acceleration;
	
	public Vector3 destMaxPos = Vector3.zero;
	public Vector3 destMinPos = Vector3.zero;
		
	Vector3 platCurrPos = Vector3.zero;
	Vector3 initPosSnake = Vector3.zero;
	
	float snakePosCorrectionY = 0.59f; 
	float platWidthHalf;
	float platWidthPercent = 0.5f;
	float snakeWidtHalf;
	
	public GameObject emitter;
	
	GameObject emitterClone;
	
	public const float EPSILON = 0.001f;
	
	public const int ANIM_LEFT = 0;
	public const int ANIM_RIGHT = 1;

	Vector3 emitterPos = Vector3.zero;

	// Use this for initialization
	void Start () {
		enemyId = ENEMY_SNAKE;
		snakeSprite = this.gameObject.GetComponent("PackedSprite") as PackedSprite;
		
		// platform is read before its null check, so a missing platform throws here.
		platformMotion = (PlatformMotion) platform.GetComponent("PlatformMotion");
		
		if(null == platform)
		{
			Debug.Log("No platform given to walk on ");
		}
		else
		{
			platWidthHalf = platformMotion.width * platWidthPercent;
		}
		Vector3 currPos = Vector3.zero;
		currPos.x = transform.position.x;
		
		// The 0.59 factor raises the snake by a little over half its height above the platform
		// centre.
		currPos.y = platform.transform.position.y + snakeSprite.height*snakePosCorrectionY;
		currPos.z = -1;
		
		transform.position = currPos;
		
		velocitySnake = Vector3.zero;
		
        // The walk bounds are fixed here, so if the platform moves they stay where it started.
        destMaxPos.x = platform.transform.position.x + platWidthHalf;
		destMinPos.x = platform.transform.position.x - platWidthHalf;
		
		snakeWidtHalf = snakeSprite.width*0.5f;
		
		snakeSprite.DoAnim(ANIM_RIGHT);
		
		initPosSnake = transform.position;
		

	}
	
	// Update is called once per frame
	void Update () 
	{
		switch(currState)
		{
			case EnemyState.STATE_STRATEGY:	
			{platCurrPos.x = platform.transform.position.x;
		
			// The cap compares the absolute speed, but acceleration is always added, so moving
			// left slows the snake toward zero.
			if(Mathf.Abs(velocitySnake.x) < maxSpeed)
            	velocitySnake.x += acceleration;
			
			if(velocitySnake.x > 0)
			{
				// The check uses the snake's leading edge, so it turns before hanging over the
				// platform end.
				if((transform.position.x + snakeWidtHalf)>= destMaxPos.x)
					velocitySnake.x *= -1;
			}
			
			else if(velocitySnake.x < 0)
			{
				if((transform.position.x - snakeWidtHalf)<= destMinPos.x)
				{
					velocitySnake.x *= -1;
				}
			}
			
			if(velocitySnake.x > 0)
			{
				snakeSprite.DoAnim(ANIM_RIGHT);
			}
			else
			{
				snakeSprite.DoAnim(ANIM_LEFT);
			}
			
			transform.Translate(velocitySnake*Time.deltaTime); }
			break;
			
			case EnemyState.STATE_STUN:
				{
					snakeSprite.DoAnim(ANIM_STUN_L);
					if(currTimerStun == 0)
					{
						EmitParticle();
					}
					
					if(currTimerStun < timerStun)
					{
						currTimerStun += Time.deltaTime;
					}
					else
					{
						
						// Resetting here keeps the next stun's one-time particle check working.
						currTimerStun = 0;
						ChangeState(EnemyState.STATE_STRATEGY);
						
			        }			
				}
				break;
				
		}
		
	}
	
	public void OnTriggerEnter(Collider other)
	{
		GameObject otherGameObject = other.gameObject;
        string otherTag = otherGameObject.tag;

        switch (otherTag)
        {
            
			case "Misc" :
				// Any object tagged Misc turns the snake around, such as a wall.
				velocitySnake.x *= -1;
				break;
				
			case "Player":
				if(!snakeSprite.IsAnimating())		//if snakeSprite.isAnimating() is true that means
													//snake has collided with player with player at the 
													//edge
				{
					return;
				}
				else
				{
					if(currState == EnemyState.STATE_STUN)//cannot hurt if it's stunned
					{
						return;
					}	
					//Snake can hurt the player only if player is 
					//on the edge and if snake is about to fall over
					//the edge for which we use anim states and if 
						//snake velocity is positive then we check if collider is
						//towards the right of snake then it is affected if it is towards
						//left then it is not affected
					//if snake velocity is negative then if collider is towards 
					//left it is affected else it is not affected
					if(currState != EnemyState.STATE_STUN)
					{
						if(snakeSprite.CurAnimIndex == ANIM_LEFT)
						{
							// Turns the snake if the player is on the side it is facing, 5 units
							// being the tolerance.
							if(other.gameObject.transform.position.x > transform.position.x + 5)	
							{	
								velocitySnake.x *= -1;
							}
						}
				   else if(snakeSprite.CurAnimIndex == ANIM_RIGHT)  
					 	{
							
							if(other.gameObject.transform.position.x < transform.position.x + 5)										
							{	
								velocitySnake.x *= -1;			
							}
						}	
					
					}
				}
				break;
        }
	}
	
	public override void OnReset()
	{
		velocitySnake = Vector3.zero;
		transform.position = initPosSnake;
		ChangeState(initState);
	}
	
	void EmitParticle()
	{
		if(null != emitter)
		{
			emitterPos.x = transform.position.x;
			emitterPos.y = transform.position.y + snakeSprite.height*0.5f;
			emitterPos.z = -1;
			emitterClone = Instantiate(emitter, emitterPos, Quaternion.identity) as GameObject;
			emitterClone.particleEmitter.emit = true;
		}
	}
}
