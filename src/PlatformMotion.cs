/*
 * A platform that moves back and forth horizontally or vertically, within distance of its start.
 * Awake stores the start position and the sprite size, which other scripts read through width.
 * Start sets the turning bounds for Horizontal and Vertical. Update speeds up and reverses at the
 * bounds. Other motion types keep the zero velocity that Awake sets.
 */
using UnityEngine;

public class PlatformMotion : EntityMotion
{
	
	
	public enum MotionType
	{
		Static,
		Horizontal,
		Vertical,
		Diagonal,
		HorizontalHalfLeft,
		HorizontalHalfRight,
		VerticalHalfUp,
		VerticalHalfDown
		
	}
	PackedSprite sprite;

	public MotionType motionType;
	public float width;
	public float height;
	public bool isDebug = false;
	public Vector3 velocity = Vector3.zero;
	public float acceleration = 5;
	public float maxSpeed = 15;
	public float distance = 15;
	
	Vector3 destPosMax = Vector3.zero;
	Vector3 destPosMin = Vector3.zero;
	
	Vector3 initPosPlat = Vector3.zero;
	
	void Awake()
	{
		velocity = Vector3.zero;
		initPosPlat = transform.position;
		sprite = this.gameObject.GetComponent("PackedSprite") as PackedSprite;
		// width and height are public copies of the sprite size, for other scripts to read.
		width = sprite.width;
		height = sprite.height;
		
		if(isDebug)
		{
			Debug.Log(this.gameObject.name + " width : " + width);
			Debug.Log(this.gameObject.name + " height : " + height);
			
		}
		
       
	}
	
	// Use this for initialization
	void Start () {
		
		switch(motionType)
		{
		
		case MotionType.Horizontal:
		
		// With x = 20 and distance 15, the bounds are 5 and 35; the other motion types get no
		// bounds.
		destPosMax.x = transform.position.x + distance;
		destPosMin.x = transform.position.x - distance;
		break;
		
		case MotionType.Vertical:
		
		destPosMax.y = transform.position.y + distance;
		destPosMin.y = transform.position.y - distance;
		break;
		
		}
		
	}
	
	// Update is called once per frame
	void Update () {
		
		switch(motionType)
		{
			case MotionType.Horizontal:
				// With acceleration 5 and maxSpeed 15, velocity goes 0, 5, 10, 15 and holds. After
				// reversal, -15 < -15 is false, so the return trip keeps speed 15.
				if((velocity.x >= 0 && velocity.x < maxSpeed) ||(velocity.x < 0 && velocity.x < -maxSpeed) )
            	   	velocity.x += acceleration;

				// The turn happens only once the platform is past a bound, so it can overshoot by
				// one frame's step.
				if((velocity.x > 0 && transform.position.x - destPosMax.x > 0) ||(velocity.x < 0 && transform.position.x - destPosMin.x < 0) )
					velocity.x *= -1;
			break;
			
			case MotionType.Vertical:
				if((velocity.y >= 0 && velocity.y < maxSpeed) ||(velocity.y < 0 && velocity.y < -maxSpeed) )
					velocity.y += acceleration;
				
				 if((velocity.y > 0 && transform.position.y - destPosMax.y > 0) ||(velocity.y < 0 && transform.position.y - destPosMin.y < 0) )
					velocity.y *= -1;
			break; 
		}
		
		
		// Translate defaults to the object's local space.
		transform.Translate(velocity*Time.deltaTime);
	}
	
	public override void OnReset()
	{
		velocity = Vector3.zero;
		transform.position = initPosPlat;
	}
	

    


}
