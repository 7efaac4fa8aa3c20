/*
 * Runs the main menu screens by switching inspector-assigned GameObjects on and off. These cover
 * the main buttons, credits, options with a sensitivity slider and a control-scheme button,
 * tutorial buttons, and a yes/no confirmation used for both reset and exit. Start finds
 * "StateManagerGame", registers this GameObject under three state names and pushes the main-menu
 * state. That component also supplies lastPlayedStage, the slider value and the control scheme.
 * Several handlers retarget the shared back, yes and no buttons by changing the method name their
 * UIButton invokes, so the handler that ran last decides what those buttons do.
 */
using UnityEngine;

public class MainMenuManager : MonoBehaviour
{
    
    private const string STATE_MANAGER_GAME = "StateManagerGame";
    private GameObject stateManagerGameRef;

    public GameObject playButton;
    public GameObject continueButton;
    public GameObject creditsButton;
    public GameObject optionsButton;
    public GameObject backButton;
    public GameObject creditScreen;
    public GameObject optionsScreen;
    public GameObject facebookButton;
    public GameObject twitterButton;

    public GameObject yesButton;
    public GameObject noButton;
    public GameObject confirmText;

    public GameObject tutorialButton_1;
    public GameObject tutorialButton_2;
    public GameObject tutorialButton_3;
    public GameObject tutorialButton_4;
    public GameObject tutorialButton_5;
    public GameObject slider;
    public GameObject sliderText;

    /// <summary>
    /// Found by name in Start rather than set in the inspector. It is hidden on the main menu and
    /// shown on the options screen.
    /// </summary>
    private GameObject score;

    public GameObject changeControlScheme;
    public GameObject tutorialScreen;

    private StateManagerGame stateManagerGame;
    public bool isDebug = true;

    /// <summary>
    /// The continue button's UIButton, cached in Start and switched on or off each frame depending
    /// on whether a last played stage exists.
    /// </summary>
    private UIButton uiButton;
    private UISlider uiSlider;

    public GameObject exitButton;


    void Awake()
    {

    }

    // Use this for initialization
    void Start()
    {
        Debug.Log("MainMenuManager Starting");
        try
        {
            // If StateManagerGame is absent, stateManagerGame stays null and no states are
            // registered.
            stateManagerGameRef = GameObject.Find(STATE_MANAGER_GAME);
            score = GameObject.Find("Score");

            if (null != score)
            {
                score.SetActiveRecursively(false);
            }
            if (null != stateManagerGameRef)
            {
                // Registers this same GameObject for all three state names, then pushes the
                // main-menu state.
                stateManagerGame = stateManagerGameRef.GetComponent(STATE_MANAGER_GAME) as StateManagerGame;
                stateManagerGame.Register("STATE_MAIN_MENU", gameObject);
                stateManagerGame.Register("STATE_OPTIONS", gameObject);
                stateManagerGame.Register("STATE_CREDITS", gameObject);
                stateManagerGame.PushState("STATE_MAIN_MENU");
            }
            if (null != slider)
            {
                uiSlider = slider.GetComponent("UISlider") as UISlider;

            }
            // If any step from here on throws, the catch below logs it and the remaining setup
            // lines do not run.
            uiButton = continueButton.GetComponent("UIButton") as UIButton;
            backButton.SetActiveRecursively(false);
            creditScreen.SetActiveRecursively(false);
            // Sets the time scale back to 1 for the menu, whatever value earlier play left it at.
            Time.timeScale = 1;
            // The exit button is shown only on Android and the Windows standalone player and is
            // hidden on every other platform.
            if (Application.platform == RuntimePlatform.Android
                || Application.platform == RuntimePlatform.WindowsPlayer)
            {
                exitButton.SetActiveRecursively(true);
            }
            else
            {
                exitButton.SetActiveRecursively(false);
            }
        }
        catch (System.Exception e)
        {
            Debug.Log("MainMenuManager Start Exception: "+ e);
        }
        Debug.Log("MainMenuManager Start Done");
    }

    void Update()
    {
        // Runs every frame. A null or empty lastPlayedStage disables the continue control and
        // moves the button to a fixed position; otherwise the control is enabled. This relies on
        // Start having found StateManagerGame.
        if ((null == stateManagerGame.lastPlayedStage) || (stateManagerGame.lastPlayedStage == string.Empty))
        {
            uiButton.controlIsEnabled = false;
            continueButton.transform.position = new Vector3(-20.21097f, 23.2128f, -1f);
        }
        else
        {
            uiButton.controlIsEnabled = true;
        }
    }

    public void OnMainMenu()
    {
        Debug.Log("MainMenuManager OnMainMenu Start");
        try
        {

            playButton.SetActiveRecursively(true);
            continueButton.SetActiveRecursively(true);
            optionsButton.SetActiveRecursively(true);
            creditsButton.SetActiveRecursively(true);
            facebookButton.SetActiveRecursively(true);
            twitterButton.SetActiveRecursively(true);
            score.SetActiveRecursively(false);
            confirmText.SetActiveRecursively(false);

            // Only null counts as "no stage" here. An empty string is handled by the next Update,
            // which disables the control again.
            if (null == stateManagerGame.lastPlayedStage)
            {
                uiButton.controlIsEnabled = false;
                continueButton.transform.position = new Vector3(-20.21097f, 23.2128f, -1f);
            }
            else
            {
                uiButton.controlIsEnabled = true;
            }

            backButton.SetActiveRecursively(false);
            creditScreen.SetActiveRecursively(false);
            // Removes any tutorial screen that TutorialScreensManager instantiated and stored in
            // tutorialScreen.
            Destroy(tutorialScreen);

            // The slider value is saved only while the options slider is showing. Values of 0.1 or
            // more are rounded to one decimal, so 0.46 becomes 0.5. Anything below 0.1 is replaced
            // by 0.2. The slider and its label are then hidden.
            if (slider.active)
            {
                if (uiSlider.Value >= 0.1)
                {
                    stateManagerGame.CalculateSensitivity((float)System.Math.Round(uiSlider.Value, 1));
                }
                else
                {
                    stateManagerGame.CalculateSensitivity(0.2f);
                }
                slider.SetActiveRecursively(false);
                sliderText.SetActiveRecursively(false);
            }
        }
        catch (System.Exception e)
        {
            Debug.Log("MainMenuManager OnMainMenu Exception: " + e);
        }

                    Debug.Log("MainMenuManager OnMainMenu End");
    }
    /// <summary>
    /// Hides every main-menu button, including exit, and shows the credits with the back button.
    /// OnMainMenu turns the other buttons back on but does not touch exitButton.
    /// </summary>
    public void OnCredits()
    {
        Debug.Log("MainMenuManager OnCredits Start");
        playButton.SetActiveRecursively(false);
        continueButton.SetActiveRecursively(false);
        optionsButton.SetActiveRecursively(false);
        creditsButton.SetActiveRecursively(false);
        facebookButton.SetActiveRecursively(false);
        twitterButton.SetActiveRecursively(false);
        exitButton.SetActiveRecursively(false);

        backButton.SetActiveRecursively(true);
        creditScreen.SetActiveRecursively(true);

        Debug.Log("MainMenuManager OnCredits End");
    }

    public void OnOptions()
    {
        Debug.Log("MainMenuManager OnOptions Start");
        playButton.SetActiveRecursively(false);
        continueButton.SetActiveRecursively(false);
        optionsButton.SetActiveRecursively(false);
        creditsButton.SetActiveRecursively(false);
        facebookButton.SetActiveRecursively(false);
        twitterButton.SetActiveRecursively(false);
        yesButton.SetActiveRecursively(false);
        noButton.SetActiveRecursively(false);
        confirmText.SetActiveRecursively(false);

        if (null != slider)
        {
            slider.SetActiveRecursively(true);
            sliderText.SetActiveRecursively(true);
            // Loads the stored value into the slider before it is shown. OnMainMenu later writes
            // back either this value or the one the user set.
            uiSlider.defaultValue = stateManagerGame.GetSliderValue();
            uiSlider.Value = uiSlider.defaultValue;

        }
        score.SetActiveRecursively(true);
        tutorialButton_1.SetActiveRecursively(false);
        tutorialButton_2.SetActiveRecursively(false);
        tutorialButton_3.SetActiveRecursively(false);
        tutorialButton_4.SetActiveRecursively(false);
        tutorialButton_5.SetActiveRecursively(false);
        backButton.SetActiveRecursively(true);

        UIButton backScript = backButton.GetComponent("UIButton") as UIButton;
        // Points the shared back button at the method named "BackButton". OnTutorials sets it to
        // "BackToOptionsMenu" and TutorialScreensManager to "TutorialSelect", so the name set last
        // decides where back goes.
        backScript.methodToInvoke = "BackButton";

        optionsScreen.SetActiveRecursively(true);
        //for mouse control scheme selection
        if ((Application.platform != RuntimePlatform.IPhonePlayer) && (Application.platform != RuntimePlatform.Android))
        {
            changeControlScheme.SetActiveRecursively(true);

            SpriteText buttonText = changeControlScheme.GetComponentInChildren<SpriteText>();
            if (stateManagerGame.isArrowControlEnabled)
            {
                buttonText.Text = "Change to WSAD";
            }
            else
            {
                buttonText.Text = "Change to ArrowKeys";
            }
        }

        Debug.Log("MainMenuManager OnOptions End");

    }

    /// <summary>
    /// Turns the options screen into a yes/no prompt for resetting. Unlike onExitGameConfirm, it
    /// does not set the yes and no method names, so those buttons keep whichever methods they were
    /// last given.
    /// </summary>
    public void OnReset()
    {
        Debug.Log("MainMenuManager OnReset Start");
      
        yesButton.SetActiveRecursively(true);
        noButton.SetActiveRecursively(true);
		
        yesButton.transform.position = new Vector3(-44f, -24f, -2f);
        noButton.transform.position = new Vector3(45f, -24f, -2f);
		
        // confirmText is activated first because GameObject.Find returns only active objects. The
        // field is then replaced by the lookup result and becomes null if nothing is found.
        confirmText.SetActiveRecursively(true);
        confirmText = GameObject.Find("ConfirmationText");
        if (confirmText != null)
        {
            SpriteText scriptText = confirmText.GetComponent("SpriteText") as SpriteText;
            scriptText.Text = "Are you Sure?";
            confirmText.transform.position = new Vector3(-27.5f, 29.5f, -4f);
            confirmText.transform.localScale = new Vector3(1, 1, 1);
            
        }
        else
        {
            Debug.Log("Confirmation GameObject Not found");
        }
        slider.SetActiveRecursively(false);
        sliderText.SetActiveRecursively(false);
        changeControlScheme.SetActiveRecursively(false);
        backButton.SetActiveRecursively(false);
        // Throws if "ResetGame" is inactive or missing.
        GameObject.Find("ResetGame").SetActiveRecursively(false);

        // The null check keeps the second Find from being dereferenced when "Tutorials" is
        // inactive or missing.
        if (null != GameObject.Find("Tutorials"))
        {
            GameObject.Find("Tutorials").SetActiveRecursively(false);
        }
        Debug.Log("MainMenuManager OnReset End");
    }

    /// <summary>
    /// Reuses the reset confirmation layout with exit text. No is pointed at "ReturnMainMenuButton"
    /// and Yes at "ExitGame".
    /// </summary>
    public void onExitGameConfirm()
    {
        yesButton.SetActiveRecursively(true);
        noButton.SetActiveRecursively(true);
        yesButton.transform.position = new Vector3(-44.0f, -24.0f, -2.0f);
        noButton.transform.position = new Vector3(45.0f, -24.0f, -2.0f);

        confirmText.SetActiveRecursively(true);

        optionsScreen.SetActiveRecursively(true);
        slider.SetActiveRecursively(false);
        sliderText.SetActiveRecursively(false);
        backButton.SetActiveRecursively(false);
        changeControlScheme.SetActiveRecursively(false);
        GameObject.Find("ResetGame").SetActiveRecursively(false);
        confirmText = GameObject.Find("ConfirmationText");
        if (confirmText != null)
        {
            SpriteText scriptText = confirmText.GetComponent("SpriteText") as SpriteText;
            scriptText.Text = "Do you want to Exit?";
            confirmText.transform.position = new Vector3(-43.0f, 47.0f, -4.0f);
        }
        else
        {
            Debug.Log("Confirmation GameObject Not found");
        }

        UIButton noScript = noButton.GetComponent("UIButton") as UIButton;
        noScript.methodToInvoke = "ReturnMainMenuButton";

        UIButton yesScript = yesButton.GetComponent("UIButton") as UIButton;
        yesScript.methodToInvoke = "ExitGame";

    }

    /// <summary>
    /// Destroys any open tutorial screen, shows the five tutorial buttons and points back at
    /// "BackToOptionsMenu". If a step throws, the exception is logged and the remaining steps are
    /// skipped.
    /// </summary>
    public void OnTutorials()
    {
        Debug.Log("MainMenuManager OnTutorial Start");
        try
        {
            if (null != tutorialScreen)
            {
                Destroy(tutorialScreen);
            }

            slider.SetActiveRecursively(false);
            sliderText.SetActiveRecursively(false);
            tutorialButton_1.SetActiveRecursively(true);
            tutorialButton_2.SetActiveRecursively(true);
            tutorialButton_3.SetActiveRecursively(true);
            tutorialButton_4.SetActiveRecursively(true);
            tutorialButton_5.SetActiveRecursively(true);
            backButton.SetActiveRecursively(true);

            UIButton backScript = backButton.GetComponent("UIButton") as UIButton;
            backScript.methodToInvoke = "BackToOptionsMenu";
			
			if (null != GameObject.Find("ResetGame"))
            {
                GameObject.Find("ResetGame").SetActiveRecursively(false);
            }
			
			if (null != GameObject.Find("Tutorials"))
            {
                GameObject.Find("Tutorials").SetActiveRecursively(false);
            }
        }
        catch(System.Exception e)
        {
            Debug.Log("MainMenuManager OnTutorial Exception: " + e);
        }
        Debug.Log("MainMenuManager OnTutorial End");
    }

    /// <summary>
    /// Hides only the five tutorial buttons. TutorialScreensManager calls this after it
    /// instantiates a tutorial screen.
    /// </summary>
    public void OnTutorialSelect()
    {
        tutorialButton_1.SetActiveRecursively(false);
        tutorialButton_2.SetActiveRecursively(false);
        tutorialButton_3.SetActiveRecursively(false);
        tutorialButton_4.SetActiveRecursively(false);
        tutorialButton_5.SetActiveRecursively(false);
    }
}
