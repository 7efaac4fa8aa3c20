using UnityEngine;

/// <summary>
/// 
/// Use the factory to wrap the initializing code within prefab if possible.
/// If required instantiate components from factory with required behaviours.
/// 
/// </summary>
public class Factory : MonoBehaviour
{
    private const string STATE_MANAGER_GAME = "StateManagerGame";
    private const string LEVEL_DATA_HANDLER = "LevelDataHandler";

    public GameObject stateManagerGamePrefab;
    public GameObject levelDataHandlerPrefab;

    void Awake()
    {
        GameObject gameManager = GameObject.Find(STATE_MANAGER_GAME);
        GameObject levelDataHandler = GameObject.Find(LEVEL_DATA_HANDLER);

        if (null == gameManager)
        {
            gameManager = (GameObject)Instantiate(stateManagerGamePrefab);
            // Renaming drops the "(Clone)" suffix so later GameObject.Find lookups by name
            // succeed.
            gameManager.name = STATE_MANAGER_GAME;
        }

        if (null == levelDataHandler)
        {
            levelDataHandler = (GameObject)Instantiate(levelDataHandlerPrefab);
            levelDataHandler.name = LEVEL_DATA_HANDLER;
        }

        levelDataHandlerPrefab = null;
        stateManagerGamePrefab = null;
    }

    // Use this for initialization
    void Start()
    {
        // Deleting itself in Start, after every Awake has run, leaves only the created managers in
        // the scene.
        Destroy(this.gameObject);
    }

    // Update is called once per frame
    void Update()
    {
    }
}
