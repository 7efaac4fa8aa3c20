using System;
using UnityEngine;

/*
 * This script acts as an entry point to tutorial
 * extracts the text from the 3D Text prefab
 * 
 * It also checks whether arrow or keyboard has to be
 * used baced on game setting.
 * 
 * It activates tutorial graphic and tutorial text
 * when the player triggers the custom trigger
 * and if time is up it deactivates the graphics.
 */

public class TutorialManager : MonoBehaviour {

	// Declaring Publics
	public GameObject arrow;
	public GameObject Key;
	public GameObject[] tutorials; // tutorial graphic(arrows) array.
	public GameObject[] helpText; // tutorial text array.
	public string tutorialText;
	public GameObject textClone;
	public StateManagerGame stateManagerGame;
	public bool isTimeUp;
	public Vector3 textPosition = Vector3.zero; // position of the help text.
	
	// Declaring Locals
	private bool startTimer;
	private int startTime;
	private int restSeconds;
	
		
	void Start () {
		 if(helpText.Length != 0) {
			// Instantiate help text.
			textClone = (GameObject)Instantiate(helpText[0], textPosition, Quaternion.identity);
			textClone.active = false; // Deactivate helpText
		}
		
		stateManagerGame = GameObject.Find("StateManagerGame").GetComponent("StateManagerGame") as StateManagerGame;
		
		// On desktop the first tutorial graphic is replaced by the arrow or key prompt according
		// to the control setting, which needs tutorials to have at least one element. On mobile
		// the inspector array is kept.
		if(Application.platform != RuntimePlatform.Android && Application.platform != RuntimePlatform.IPhonePlayer){
			if(true == stateManagerGame.isArrowControlEnabled)
			{
				if(null != arrow) {
					tutorials[0] = arrow;
				}
			}
			else
			{
				if(null !=Key){
					tutorials[0] = Key;
				}
			}
		}
	}
	
	void Update () {
		// The check is skipped during cutscenes, but startTime stays fixed, so time spent in a
		// cutscene still counts and the timer can expire on the first frame after it.
		if(true == startTimer && stateManagerGame.currGameState != "STATE_CUTSCENE") {			
			restSeconds = startTime - Convert.ToInt32(Time.time);
			if(restSeconds <= 0) {
				startTimer = false;
				isTimeUp = true;
			}			
		}
	}
	
	/// <summary>
	/// Restarting clears isTimeUp, so a second trigger extends the display.
	/// </summary>
	public void StartTimer(int countDownTime) {
		startTime = Convert.ToInt32(Time.time) + countDownTime;
		startTimer = true;
		isTimeUp = false;
	}
	
}
