/*
 * Sets its own UIButton to invoke methods on this component. Each of the five private tutorial
 * methods instantiates one tutorial prefab and stores the clone in MainMenuManager.tutorialScreen
 * so the menu can destroy it later. It then hides the tutorial buttons and points the back button
 * at "TutorialSelect".
 */
using UnityEngine;

public class TutorialScreensManager : MonoBehaviour {

	private GameObject mainMenuManagerRef;
	private MainMenuManager mainMenuManager;
	
	public GameObject walkTutScreen;
	public GameObject jumpTutScreen;
	public GameObject glideTutScreen;
	public GameObject poundTutScreen;
	public GameObject stunTutScreen;
    private GameObject backButton;

	// Use this for initialization
	void Start () {
		
		mainMenuManagerRef = GameObject.Find ("MainMenuManager");
		if(null != mainMenuManagerRef)
		{
			mainMenuManager = mainMenuManagerRef.GetComponent("MainMenuManager") as MainMenuManager;
		}
		
		UIButton script = gameObject.GetComponent("UIButton") as UIButton;
		// Making this component the invoke target lets the button's method name resolve to one of
		// the private methods below.
		script.scriptWithMethodToInvoke = this;
        backButton = GameObject.Find("BackButton");
	}

	private void WalkTutorial()
	{
		DisplayTutorial(walkTutScreen);
	}
	
	private void JumpTutorial()
	{	
		DisplayTutorial(jumpTutScreen);	
	}
	
	private void GlideTutorial()
	{
		DisplayTutorial(glideTutScreen);		
	}
	
	private void PoundTutorial()
	{
		DisplayTutorial(poundTutScreen);		
	}
	
	private void StunTutorial()
	{
		DisplayTutorial(stunTutScreen);	
	}

	private void DisplayTutorial(GameObject tutScreen)
    {
        mainMenuManager.tutorialScreen = (GameObject)Instantiate(tutScreen, new Vector3(0.0f, 0.0f, -3f), Quaternion.identity);

		mainMenuManager.OnTutorialSelect();
        // backButton is looked up once in Start. If it was inactive then, Find returned null and
        // the retargeting is skipped.
        if (null != backButton)
        {
            UIButton backScript = backButton.GetComponent("UIButton") as UIButton;
            backScript.methodToInvoke = "TutorialSelect";
        }

	}
}
