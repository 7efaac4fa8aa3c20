/*
 * Switches scenes through the game state manager. Start registers this object for the level-load
 * state when a StateManagerGame object exists. Both LoadLevel overloads, one by scene name and one
 * by build index, push that state, apply it, pop it, and only then ask Unity to load the scene.
 */
using UnityEngine;

public class LoadScene : MonoBehaviour 
{
	private GameObject stateManagerGameObject;
	private StateManagerGame stateManagerGame;
	private string STATE_MANAGER_GAME = "StateManagerGame";
	// Use this for initialization
	void Awake () 
	{

	}

	// Use this for initialization
	void Start () 
	{
		stateManagerGameObject = GameObject.Find( STATE_MANAGER_GAME );
        if (stateManagerGameObject != null)
        {
			stateManagerGame = stateManagerGameObject.GetComponent(STATE_MANAGER_GAME) as StateManagerGame;
			stateManagerGame.Register(StateManagerGame.STATE_LEVEL_LOAD, gameObject);
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}

    public void LoadLevel(string levelToLoad)
    {
        stateManagerGame.PushState(StateManagerGame.STATE_LEVEL_LOAD);
        stateManagerGame.ChangeGameState();

        stateManagerGame.PopState();

        Application.LoadLevel(levelToLoad);
	}

    public void LoadLevel(int levelToLoad)
    {
        stateManagerGame.PushState(StateManagerGame.STATE_LEVEL_LOAD);
        stateManagerGame.ChangeGameState();

        stateManagerGame.PopState();
        
        Application.LoadLevel(levelToLoad);
	}

}
