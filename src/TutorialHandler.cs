using UnityEngine;

/*
 * This script handles when player enters the cusotom trigger
 *
 * Activates the tutorial graphics and Tutorial Text and if
 * Time is up there will be deactivated
 *  
 */
public class TutorialHandler : MonoBehaviour {
	
	// Declaring Constants
	private const string PLAYER_TAG = "Player";
	private const string START_TUT = "StartTutorial";
	private const string STOP_TUT = "StopTutorial";
	
	// Declaring Locals
	private string colliderTag;
	private GameObject helpTextClone;
	
	private TutorialManager tutorialManager; 
	private SpriteText spriteText;
	private PackedSprite tutorialSprite;
	
	/// <summary>
	/// The parent object must carry the TutorialManager; the trigger objects are its children.
	/// </summary>
	void Start() {		
		// setup prefab script reference
		tutorialManager = (TutorialManager)transform.parent.gameObject.GetComponent("TutorialManager");
	}							
	
	// Activates the tutorial graphics 
	void OnTriggerEnter (Collider other) {

		GameObject go = other.gameObject;	
		colliderTag = go.tag;
						
		// Only the player reacts here; the object named StartTutorial shows graphics and text, any
		// other trigger hides them.
		if(colliderTag == PLAYER_TAG) {			
			if(gameObject.name == START_TUT) {			
				if(tutorialManager.tutorials.Length != 0) {
					// activate the tutorialGraphics
					for(int index=0; index<tutorialManager.tutorials.Length; index++) {
						tutorialManager.tutorials[index].SetActiveRecursively(true);
					}
				}
				// Starts timer.
				tutorialManager.StartTimer(5); 
				if(tutorialManager.helpText.Length != 0) {
					// Activate Tutorial Text
					tutorialManager.textClone.active = true;				
					spriteText = tutorialManager.textClone.GetComponent("SpriteText") as SpriteText;
					
					if(null != spriteText) {
						spriteText.characterSize = 20.0f;
						spriteText.color = new Color(1.0f, 1.0f, 1.0f);						
						spriteText.Text = tutorialManager.tutorialText;
						Debug.Log("TutText: " + tutorialManager.tutorialText + "  Sprite text: " + spriteText.Text);
						spriteText.characterSize = 5.0f;
						// The start trigger disables itself only after the text was shown, so it
						// fires once.
						gameObject.active = false;
					} 
				}
				
			} else {			
				if(tutorialManager.tutorials.Length != 0) {
					// enable gameplay
					for(int index=0; index<tutorialManager.tutorials.Length; index++) {
						tutorialManager.tutorials[index].SetActiveRecursively(false);
					}
				}
				
				if(tutorialManager.helpText.Length != 0) {
					// Deactivate the tutorial text
					tutorialManager.textClone.active = false;				
				}			
			}		
		} else {
			return;
		}		
	}
	
	void Update() {
		// Hides the tutorial when the game is paused (timeScale 0) or the timer ran out; while
		// paused the parent is reactivated every frame.
		if((Time.timeScale == 0.0f) || (true == tutorialManager.isTimeUp)) {
			
			if(tutorialManager.tutorials.Length != 0) {
				// disable tutorials
				for(int index=0; index<tutorialManager.tutorials.Length; index++) {
					if(tutorialManager.tutorials[index].active) {
						tutorialManager.tutorials[index].SetActiveRecursively(false);
					}
				}
			}
						
			if(tutorialManager.helpText.Length != 0) {
				// Deactivate tutorial text
				tutorialManager.textClone.active = false;
			}
		
			if(Time.timeScale == 0.0f) {
				transform.parent.gameObject.SetActiveRecursively(true);
			}			
		}
		
	}
	
}
