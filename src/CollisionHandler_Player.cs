/*
 * Routes the player's trigger contacts, by the other object's tag, to the motion controller, and
 * ignores all of them once the player is in the death state. Entering a trigger handles platforms,
 * pickups, springs, enemies and boxes. Staying inside rechecks only platforms, while gliding down,
 * and enemies. When the scene has an AchievementManager object, essential pickups and enemy hits
 * are flagged on it.
 */
using UnityEngine;

/// <summary>
/// Empty base class from which the player handler derives.
/// </summary>
public class CollisionHandler : MonoBehaviour 
{
}

public class CollisionHandlerPlayer : CollisionHandler
{
	PlayerMotionController playerController;
	private BoxCollider currCollider;
	private string	colliderTag;
	private AchievementManager achievementManager;
		
	// Use this for initialization
	void Start () 
	{
		// Assumes the rigidbody's collider is a BoxCollider, since the cast throws otherwise. Its
		// center is zeroed on start.
		currCollider = (BoxCollider)this.gameObject.rigidbody.collider;
		currCollider.center = Vector3.zero;
		
		playerController = (PlayerMotionController)this.gameObject.GetComponent("PlayerMotionController");
		
		// Only scenes with an "AchievementManager" object get the cherry and enemy flags.
		GameObject achievementManagerRef = GameObject.Find("AchievementManager");
		if(null != achievementManagerRef)
		{
			achievementManager = achievementManagerRef.GetComponent("AchievementManager") as AchievementManager;
		}
	}
	
	public void OnTriggerEnter(Collider other)
	{	
		GameObject colliderObject= other.gameObject;
		
		colliderTag = colliderObject.tag;
		
				if(playerController.CurrState == PlayerMotionController.StatePlayer.DEATH)
		{
			return;
		}
		
		if("Platform" == colliderTag)
		{
			playerController.OnCollideWithPlatform(colliderObject);
		}
		
		else if("Pickup" == colliderTag)
		{
			PickupController pickupCont = (PickupController)other.GetComponent("PickupController");
			
			// The last collected pickup id is kept on the controller, so that same id touching
			// again before any other pickup is ignored.
			if(playerController.cherryId != pickupCont.pickUpId)
			{
				playerController.cherryId = pickupCont.pickUpId;
				
				pickupCont.OnPickUp();
				playerController.OnCollideWithPickUp(pickupCont);
				if(null != achievementManager && PickupController.PickUpType.PICKUP_ESSENTIAL == pickupCont.type)
				{
					achievementManager.isCollideWithCherry = true;
				}
			}
		
			else
			{
				return;
			}
		}
		
		else if("Spring" == colliderTag)
		{
			Spring spring = other.gameObject.GetComponent("Spring") as Spring;
			
			switch(playerController.CurrState)
			{
				// Springs act only while gliding or pounding; in every other state the spring is
				// ignored.
				case PlayerMotionController.StatePlayer.GLIDE:
				case PlayerMotionController.StatePlayer.POUND:
				playerController.OnCollideWithSpring(spring);
				break;
				
				default:
				break;
				
			}
			

		}
		
		else if("Enemy" == colliderTag)
		{
			playerController.OnCollideWithEnemy(colliderObject);
			if(null != achievementManager)
			{
				achievementManager.isCollideWithEnemy = true;
				achievementManager.enemyRef = colliderObject;
			}
		}
		
		else if ("Misc" == colliderTag)
		{
			BoxScript otherScript =	colliderObject.GetComponent("BoxScript") as BoxScript;
			if(null != otherScript)
			{
				playerController.OnCollideWithBox(otherScript);
			}
		}

	}

	void OnTriggerStay (Collider other)
	{
		GameObject colliderObject= other.gameObject;
		
		colliderTag = colliderObject.tag;
		
		if(playerController.CurrState == PlayerMotionController.StatePlayer.DEATH)
		{
			return;
		}
		
		if("Platform" == colliderTag)
		{
			// While contact lasts, the player lands on a platform only when gliding downward with
			// its position above the platform's position.
			if(playerController.CurrState == PlayerMotionController.StatePlayer.GLIDE && 
			playerController.VeclocityY < 0.0f)
			{
				if(this.gameObject.transform.position.y > colliderObject.transform.position.y)
				{
					playerController.OnCollideWithPlatform(colliderObject);
				}
			}
			else
			{
				return;
			}
		}
		
		else if("Enemy" == colliderTag)
		{
			// Spikes hurt only when vertical velocity is exactly zero. Other enemies hurt on every
			// frame of contact.
			if(colliderObject.name == "Spikes" && playerController.VeclocityY == 0.0f)
			{
				playerController.OnCollideWithEnemy(colliderObject);	
				return;
			}
			else if(colliderObject.name == "Spikes" && playerController.VeclocityY != 0.0f)
			{
				return;
			}
			
			playerController.OnCollideWithEnemy(colliderObject);
		}
	}
}
