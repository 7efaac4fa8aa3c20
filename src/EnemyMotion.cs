/*
 * Base class shared by the enemies: corner bounds, dive directions, animation indices, the state
 * enum and the stun timer. ChangeState records the previous state and, for STUN, starts the timer
 * that subclass Update loops count up. OnStunned is the entry point that puts an enemy into STUN.
 */
using UnityEngine;

public class EnemyMotion : EntityMotion
{
	
	public Vector2 SCREEN_TOP_RIGHT = new	Vector2(108.21f, 78.34f);
	public Vector2 SCREEN_TOP_LEFT = new Vector2(-107.72f, 78.34f);
	
	public Vector3 Positive_diagnol = new Vector3(-1,-0.71f,0);	//Flying from right to left
	public Vector3 Negative_diagnol = new Vector3(1,-0.71f,0);	//Flying from left to right
	
	public EnemyState currState = EnemyState.STATE_STRATEGY;
	public EnemyState prevState = EnemyState.STATE_STRATEGY;
	public EnemyState initState = EnemyState.STATE_STRATEGY;
	public float totalStunDuration = 4.0f;
	
	protected const int ANIM_RECOVERY_L = 0;
	protected const int ANIM_RECOVERY_R = 1;
	
	protected const int ANIM_STUN_L = 2;
	protected const int ANIM_STUN_R = 3;
	
	protected const int ANIM_ATTACK_L = 4;
	protected const int ANIM_ATTACK_R = 5;
	
	
	
	protected float timerStun = 0;
	protected float currTimerStun = 0;
	
	public bool isStunned = false;
	
	public int enemyId;
	
	/// <summary>
	/// Each subclass's Start sets one of these ids in enemyId.
	/// </summary>
	public const int ENEMY_CROW = 0x1;
	public const int ENEMY_SNAKE = 0x2;
	public const int ENEMY_MUSHROOM = 0x3;
	
	public enum EnemyState
	{
		STATE_IDLE,
		STATE_STRATEGY,
		STATE_ATTACK,
		STATE_STUN
	}
	
	// Use this for initialization
	void Start () {
		currState = EnemyState.STATE_STRATEGY;
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void ChangeState(EnemyState newState)
	{
		switch(newState)
		{
			case EnemyState.STATE_STUN:
				// The stun lasts this frame's time plus totalStunDuration: 0.016 + 4 gives 4.016
				// s. Resetting currTimerStun marks the first stun frame for the subclasses.
				timerStun = Time.deltaTime + totalStunDuration;
				currTimerStun = 0;
				isStunned = true;
				break;
			default:
				isStunned  = false;
				break;
		}
		// prevState is overwritten on every call, even when newState equals the current state.
		prevState = currState;
		currState = newState;
		
		
	}
	
	public void OnStunned()
	{
		ChangeState(EnemyState.STATE_STUN);
	}
	
	
}
