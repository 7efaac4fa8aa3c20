/*
 * A spring that plays its wobble animation when OnPlayerCollide is called, and holds the public
 * velocity and momentum values for other scripts to read.
 */
using UnityEngine;

public class Spring : MonoBehaviour
{
	public Vector2 springVelocityMax = new Vector2(0,250);
	
	const int ANIM_WOBBLE = 0;
	
	public const float MOMENTUM_SPRING_LOW = 100;
	public const float MOMENTUM_SPRING_HIGH = 500;
	
	PackedSprite packedSprite;
	// Use this for initialization
	void Start () {
		// The sprite is fetched only in Start, so OnPlayerCollide needs Start to have run first.
		packedSprite = (PackedSprite) GetComponent("PackedSprite");
	}
	
	public void OnPlayerCollide()
	{
		
		packedSprite.DoAnim(ANIM_WOBBLE);
	}
	
}
