using UnityEngine;

// this script is attached to the prefab 
// Shows the InGame Stage Id and Sensitivity level
public class Score : MonoBehaviour {

	// Declaring public variables
	public Font font;
	public bool showSensitivty;
	public bool showStageId = true;
	
	private StateManagerGame stateManagerGame;
	
	// Use this for initialization
	void Start () {
		// The state manager is looked up only when sensitivity display is on, and OnGUI reads it
		// only in that case.
		if(showSensitivty == true) {
			GameObject stateManagerGameRef = GameObject.Find("StateManagerGame");
		
			if(null != stateManagerGameRef) {
				 stateManagerGame = stateManagerGameRef.GetComponent("StateManagerGame") as StateManagerGame;
			}
		}
	}
	
	// Shows the Stage Id and acceloration(Sensitivity) on the go on the screen
	void OnGUI() {
		
		char [] delimiter = {'_'};
		// Expects a scene name with at least three underscore-separated parts; "Stage_2_3" is
		// shown as "2-3".
		string [] levelName = Application.loadedLevelName.Split(delimiter);
		
		if(true == showStageId) {
			GUILayout.BeginArea(new Rect(40, 8, 300, 300));
			GUI.skin.font = font;
			guiText.fontSize = 8;
			GUILayout.Label(levelName[1]+"-"+levelName[2]);
			GUILayout.EndArea();
		}
		
		if(true == showSensitivty){
			GUILayout.BeginArea(new Rect(33, 8, 300, 300));
			GUI.skin.font = font;
			guiText.fontSize = 5;
			GUILayout.Label(stateManagerGame.SENSITIVITY.ToString());
			GUILayout.EndArea();
		}
	} //OnGUI 
	
} //Score
