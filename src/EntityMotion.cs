/*
 * Base class for level entities. Start looks up the LevelManager object and component and logs an
 * error if either is missing. OnReset is an empty virtual hook that subclasses override to restore
 * their start state.
 */
using UnityEngine;

public class EntityMotion : MonoBehaviour {
	
	const string LEVEL_MANAGER = "LevelManager";
	
	GameObject levelManagerRef; 
	LevelManager levelManager;
	
	// Use this for initialization
	void Start () {
		
		levelManagerRef = GameObject.Find(LEVEL_MANAGER);
		
		if(null == levelManagerRef)
		{
			Debug.LogError("Game object level manager not found");
		}
		
		// If the object was not found, this line throws after the error above.
		levelManager = levelManagerRef.GetComponent(LEVEL_MANAGER) as LevelManager;
		
		if(null == levelManager)
		{
			Debug.LogError("Level manager script missing");
		}
		Debug.Log("Entity is about to register into Level manager");
		
	}
	
	public virtual void OnReset()
	{
		
	}
	
}
