using UnityEngine;

/*
 * This script is dedicated to the Continue button
 * */

public class Continue : MonoBehaviour
{

    private string lastPlayedStage; // this is the stageId of the stage to be loaded and played next
    private string BUTTON_MANAGER = "ButtonManager"; // an object with ButtonManager.cs attatched

    private GameObject buttonManagerRef;
    private ButtonManager buttonManager;
    private GameObject stateManagerGameRef;
    private StateManagerGame stateManagerGame;
    public bool isDebug = true;

    // Use this for initialization
    void Start()
    {
        buttonManagerRef = GameObject.Find(BUTTON_MANAGER);
        buttonManager = buttonManagerRef.GetComponent(BUTTON_MANAGER) as ButtonManager;
        UIButton uibutton = gameObject.GetComponent("UIButton") as UIButton;
        // Registers this component as the target the UIButton invokes, so OnContinue runs when the
        // button is pressed.
        uibutton.scriptWithMethodToInvoke = this;
        stateManagerGameRef = GameObject.Find("StateManagerGame");
        stateManagerGame = stateManagerGameRef.GetComponent("StateManagerGame") as StateManagerGame;
    }

    // Update is called once per frame
    void Update()
    {
    }

    // This mehod is invoked from UIButton.cs
    // calls ButtonManager.cs to load next stage
    public void OnContinue()
    {
        // Read at click time rather than in Start so the stage reflects progress made since this
        // scene loaded.
        lastPlayedStage = stateManagerGame.lastPlayedStage;
        if (isDebug)
        {
            Debug.Log("stage to load : "+lastPlayedStage);
        }
        buttonManager.ContinueButton(lastPlayedStage);
    }

}
