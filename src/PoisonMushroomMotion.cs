/*
 * A mushroom enemy that acts only while stunned. It plays the wobble animation and emits one
 * particle burst on the first stun frame. When the timer ends, it stops the animation and goes to
 * IDLE.
 */
using UnityEngine;

public class PoisonMushroomMotion : EnemyMotion
{
	PackedSprite packedSprite;
	
	const int ANIM_WOBBLE = 0;
	
	public GameObject emitter;
	
	Vector3 emitterPos = Vector3.zero;
	
	GameObject emitterClone;
	// Use this for initialization
	void Start () {
		
		enemyId = ENEMY_MUSHROOM;
		packedSprite = (PackedSprite) GetComponent("PackedSprite");
	}
	
	// Update is called once per frame
	void Update ()
	{
		switch(currState)
		{
			case EnemyState.STATE_STUN:
				{
					packedSprite.DoAnim(ANIM_WOBBLE);
				    // The timer is 0 only on the first frame after ChangeState, so the burst fires
				    // once per stun.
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
						packedSprite.StopAnim();
						// Unlike the crow, the mushroom goes to IDLE instead of its previous
						// state.
						ChangeState(EnemyState.STATE_IDLE);
						isStunned = false; 
					}
				
				}
				break;
		}
		
	}
	
	void EmitParticle()
	{
		if(null != emitter)
		{
			emitterPos.x = transform.position.x;
			// The burst appears 20% of the sprite height above the centre.
			emitterPos.y = transform.position.y + packedSprite.height*0.2f;
			emitterPos.z = -1;
			emitterClone = Instantiate(emitter, emitterPos, Quaternion.identity) as GameObject;
			emitterClone.particleEmitter.emit = true;
		}
	}
	
	public override void OnReset()
	{
		// The reset leaves currState unchanged.
		Destroy(emitterClone);
		packedSprite.StopAnim();

	}
}
