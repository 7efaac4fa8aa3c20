using UnityEngine;

/*
 * This script is incharge of running the main menu i.e., 
 * 1. Shows huds relavent for levelselect or stageselect
 * 2. to check lock status
 * 3. To accquire the levelId when level button is clicked and change the view in game
 * 4. Plays edge detect aduio and button lock audio
 * */

public class LevelSelectMenuManager : MonoBehaviour
{
    private const string TAG_LEVEL_SELECT_BUTTON = "LevelSelectButton";
    private const string STATE_MANAGER_GAME = "StateManagerGame";
    private const string LEVEL_SELECT_ID = "LevelSelectId"; //script attatched to level hud
    private const string STAGE_SELECT_ID = "StageSelectId"; //script attatched to stage hud
    private const float EPSILON = 0.001f;

    public enum MoveButtons { RIGHT, LEFT, IDLE };
    public bool isDebug = true;
    public MoveButtons moveButtons = MoveButtons.IDLE;
    public Vector3 initiolPosStageSelect = Vector3.zero;
    public float stageSelectSeperattionDistance = 40.0f;
    Vector3 posButton = new Vector3(0.0f, 6.669308f, -1.0f);
    public int noOfLevels;
    public int noOfStages;
    public AudioClip SWIPE_SOUND;
    public AudioClip LOCK_OPEN_SOUND;

    string levelId;
    float separateDistance = 130.0f;
    public float distanceToMove;

    public float maxSpeed = 15f;
    public float acceleration = 3.0f;

    public MoveButtons prevButtonState;

    //This hand pointer is shows the right direction of where to navigate
    public GameObject handPointer;
    Vector3 promptDir = new Vector3(1.0f, 1.7f, 0.0f);
    float promptSpeed = 15.0f;
    bool goForth = false;

    public GameObject backButton;
    public GameObject swipePrompter;
    public GameObject swipeArrow;
    public GameObject swipeTextKeys;

    //This array holds all the levelSelect Huds(jar with buttons)
    public GameObject[] levelSelectButtons;
    //This array holds all the stageSelectHuds
    public GameObject[] stageSelectButtons;
    private GameObject[] stageSelectbackground;

    #region REFERENCE_TO_OTHER_SCRIPTS
    GameObject stateManagerGameObject;
    StateManagerGame stateManagerGame;

    GameObject buttonManagerRef;
    GameObject levelDataHandlerRef;
    GameObject jarRef;

    //This script is attatched to individual levelSelectHud containing the unique ID's
    private LevelSelectId levelSelectId;
    //This script is attatched to individual stageSelectHud containing the unique ID's
    private StageSelectId stageSelectId;

    //this script ensures that only one level is in focus at any given point of time
    private ButtonManager buttonManager;

    //this script is used to help control the buttons for swiping motions
    private ButtonMotion buttonMotion;

    private LevelDataHandler levelDataHandler;

    private SwipeDrag swipeDrag;
    #endregion

    #region CUT_SCENE
    public GameObject cutsceneHandlerRef;
    CutsceneHandler cutsceneHandler;
    #endregion

    /// <summary>
    /// Runs on every scene load and rebuilds all lookups by object name; each LevelSelectButton_N
    /// or, failing that, an object named UpcomingLevels must exist in the scene.
    /// </summary>
    private void OnLevelWasLoaded(int level)
    {
        levelSelectButtons = new GameObject[noOfLevels];
        //set all the buttons to their position
        for (int i = 0; i < noOfLevels; ++i)
        {
            levelSelectButtons[i] = GameObject.Find("LevelSelectButton_" + (i + 1));
            //if the level are 3 levels or lesser, there wont be no34 gameobjects
            if (null == levelSelectButtons[i])
            {
                // Several missing slots can share this one object; each pass moves it again, so it
                // ends at the last slot's position.
                levelSelectButtons[i] = GameObject.Find("UpcomingLevels");
            }
            // Slots are spaced 130 units apart starting at 10: slot 0 at x=10, slot 1 at 140, slot
            // 2 at 270.
            posButton.x = separateDistance * i + 10;
            levelSelectButtons[i].transform.position = posButton;
        }
        stageSelectButtons = new GameObject[noOfStages];//this is max no of stages in a level
        stageSelectbackground = new GameObject[noOfLevels];
        //search for buttonmanager gameobject
        buttonManagerRef = GameObject.Find("ButtonManager");
        buttonManager = buttonManagerRef.GetComponent("ButtonManager") as ButtonManager;
        buttonMotion = gameObject.GetComponent("ButtonMotion") as ButtonMotion;
        jarRef = GameObject.Find("Jar");
        // GameObject.Find only returns active objects, so stage buttons are cached here before
        // being hidden; later code relies on these cached entries because inactive stages cannot
        // be found by name again.
        for (int i = 0; i < noOfStages; ++i)
        {
            stageSelectButtons[i] = GameObject.Find("Stage" + (i + 1));
            if (null != stageSelectButtons[i])
            {
                stageSelectButtons[i].SetActiveRecursively(false);
            }
        }

        for (int i = 0; i < noOfLevels; ++i)
        {
            // Backgrounds are cached while active, then hidden until a level is chosen.
            stageSelectbackground[i] = GameObject.Find("StageSelect_L" + (i + 1));
            if (null != stageSelectbackground[i])
            {
                stageSelectbackground[i].SetActiveRecursively(false);
            }
        }
    }

    void Awake()
    {
        //find game state handle
        stateManagerGameObject = GameObject.Find(STATE_MANAGER_GAME);
        // Done in Awake so the state manager reference and the registered states exist before
        // Start runs.
        stateManagerGame = stateManagerGameObject.GetComponent(STATE_MANAGER_GAME) as StateManagerGame;
        //register the gamestate to manager
        stateManagerGame.Register("STATE_LEVEL_SELECT", gameObject);
        stateManagerGame.Register("STATE_STAGE_SELECT", gameObject);
    }

    // Use this for initialization
    void Start()
    {
        // Without a save file the intro cutscene is queued first; while it plays, Update and the
        // menu handlers return early.
        if (!stateManagerGame.isSaveFilePresent)
        {
            stateManagerGame.PushState("STATE_CUTSCENE");
            stateManagerGame.ChangeGameState();
        }

        swipeDrag = gameObject.GetComponent("SwipeDrag") as SwipeDrag;

        //look for game data handler
        levelDataHandlerRef = GameObject.Find("LevelDataHandler");
        if (null != levelDataHandlerRef)
        {
            levelDataHandler = levelDataHandlerRef.GetComponent("LevelDataHandler") as LevelDataHandler;
        }

        //initial state should be level select
        moveButtons = MoveButtons.IDLE;
        prevButtonState = moveButtons;

        //Swipe indicator prefab contains all the prompts.  --swipe left,right,up,down and tap on level
        //these prompts need to be hidden/displayed based on the level/stage select
        //check if the game is played on a mobile
        if (Application.platform != RuntimePlatform.Android && Application.platform != RuntimePlatform.IPhonePlayer)
        {
            //if game is played in a PC
            if (stateManagerGame.isArrowControlEnabled)
            {
                // On PC the prompter assigned in the scene is replaced by the arrow or key prompt
                // according to the control setting; on mobile it stays as assigned.
                swipePrompter = swipeArrow;
            }
            else
            {
                swipePrompter = swipeTextKeys;
            }
        }

        //enable hand pointer
        if (null != handPointer)
        {
            // Start point of the level-select hint; it sits just right of -37.4, so Update begins
            // by moving it forward.
            handPointer.transform.position = new Vector3(-37.39185f, -6.221283f, -2.5f);
            handPointer.SetActiveRecursively(true);
        }
        //enable swipe prompter.
        swipePrompter.SetActiveRecursively(true);
        CheckLock();
    }

    // Update is called once per frame
    void Update()
    {

        if (handPointer.active)
        {
            if (stateManagerGame.currGameState == "STATE_LEVEL_SELECT")
            {
                // The hint bounces along promptDir between x of about -37.4 and -25: forward until
                // -25, then goForth keeps it moving back until it passes -37.4.
                if (handPointer.transform.position.x < -25.0f && !goForth)
                {
                    handPointer.transform.Translate(promptDir * promptSpeed * Time.deltaTime);
                }
                else if (handPointer.transform.position.x > -37.4)
                {
                    goForth = true;
                    handPointer.transform.Translate(promptDir * promptSpeed * Time.deltaTime * -1);
                }
                else if (handPointer.transform.position.x < -37.4)
                {
                    goForth = false;
                }
            }
            else if (stateManagerGame.currGameState == "STATE_STAGE_SELECT")
            {
                // The stage-select hint uses the same pattern over the range -13.4 to -8.34.
                if (handPointer.transform.position.x < -8.34f && !goForth)
                {
                    handPointer.transform.Translate(promptDir * promptSpeed * Time.deltaTime);
                }
                else if (handPointer.transform.position.x > -13.4f)
                {
                    goForth = true;
                    handPointer.transform.Translate(promptDir * promptSpeed * Time.deltaTime * -1);
                }
                else if (handPointer.transform.position.x < -13.4f)
                {
                    goForth = false;
                }
            }
        }

        // Nothing below runs during the cutscene, so the back button and level focus stay
        // untouched until it ends.
        if (stateManagerGame.currGameState == "STATE_CUTSCENE")
        {
            return;
        }
        //When not at the end of level screen,keep the back button active
        backButton.SetActiveRecursively(true);
        //when idle, keep the in-focus level up all the time.
        if (moveButtons == MoveButtons.IDLE)
        {
            //tell button manager that there are no more buttons in motion
            buttonManager.isButtonMoving = false;

            //chose level id only in level select menu buttons
            for (int i = 0; i < noOfLevels; ++i)
            {
                if (levelSelectButtons[i].active)
                {
                    levelSelectId = levelSelectButtons[i].GetComponent(LEVEL_SELECT_ID) as LevelSelectId;
                    // levelIndex is zero-based while LevelId is a one-based string: levelIndex 0
                    // matches LevelId "1". Only the first matching active button gets focus.
                    if ((buttonMotion.levelIndex + 1).ToString() == levelSelectId.LevelId)
                    {
                        //change the in-focus level
                        levelSelectId.InFocus();
                        break;
                    }
                }
            }
        }
        else
        {
            //tell button manader we have some buttons moving.
            buttonManager.isButtonMoving = true;
        }
    }

    /*
 * Accounts for the return motion from stageSelect.
 * some cleanup is done here.
 **/
    public void OnLevelSelect()
    {
        if (stateManagerGame.currGameState == "STATE_CUTSCENE")
        {
            return;
        }

        //If we reach here, we have came to level select menu from stage select menu.
        //part of cleaning up is done here and rest inside button motion
        //enable hand pointer
        if (null != handPointer)
        {
            handPointer.transform.position = new Vector3(-37.39185f, -6.221283f, -2.5f);
            handPointer.SetActiveRecursively(true);
        }

        //stage select menu cleanup
        GameObject bg = GameObject.Find("StageSelect_L" + levelId);
        // levelId comes from the previous OnStageSelect; that background is still active then, so
        // Find can locate it.
        if (null != bg)
        {
            bg.SetActiveRecursively(false);
        }
        for (int i = 0; i < noOfStages; ++i)
        {
            if (null != stageSelectButtons[i])
            {
                stageSelectId = stageSelectButtons[i].GetComponent(STAGE_SELECT_ID) as StageSelectId;
                //don't forget to clean up the golden fruit in level select.
                stageSelectId.goldenFruitFeedback.SetActiveRecursively(false);
                stageSelectButtons[i].SetActiveRecursively(false);
            }
        }
        //display level select menu
        if (null != levelSelectButtons)
        {
            for (int i = 0; i < noOfLevels; ++i)
            {
                levelSelectButtons[i].SetActiveRecursively(true);
            }
        }
        if (null != jarRef)
        {
            jarRef.SetActiveRecursively(true);
        }
        swipePrompter.SetActiveRecursively(true);
    }

    //This method plays a big role where in it initializes all the necessary variables and blows off all unnecessary
    //parts in current game state
    private void OnStageSelect()
    {
        if (stateManagerGame.currGameState == "STATE_CUTSCENE")
            return;
        //enable hand pointer
        handPointer.transform.position = new Vector3(-8.358441f, 28.14478f, -2.5f);
        handPointer.SetActiveRecursively(true);

        //disable swipe prompter
        swipePrompter.SetActiveRecursively(false);

        //mark the level as selected
        foreach (GameObject button in levelSelectButtons)
        {
            if (null == button)
            {
                Debug.LogError("levelSelectButton empty");
            }
            levelSelectId = button.GetComponent(LEVEL_SELECT_ID) as LevelSelectId;
            if (levelSelectId.isLevelSelected)
            {
                // Takes the id of the button flagged as selected and clears the flag, so the next
                // visit needs a fresh selection; if several are flagged, the last one wins.
                levelId = levelSelectId.LevelId;
                levelSelectId.isLevelSelected = false;
                if (isDebug)
                {
                    Debug.Log("Level id " + levelId);
                }
            }
            //hide the level hud
            button.SetActiveRecursively(false);
        }

        //hide the jar and its content
        if (null != jarRef)
        {
            jarRef.SetActiveRecursively(false);
        }

        //Select stage select background
        for (int i = 0; i < noOfLevels; ++i)
        {
            if (null != stageSelectbackground[i])
            {
                Debug.Log("stageSelectbackground[i].name: " + stageSelectbackground[i].name + "    StageSelect_L" + (levelId));
                // Backgrounds are matched by name, so each must be StageSelect_L followed by the
                // level id, e.g. StageSelect_L2 for level 2.
                if (stageSelectbackground[i].name == ("StageSelect_L" + levelId))
                {
                    Debug.Log("OnStageSelectlevelId: " + levelId + " true");
                    stageSelectbackground[i].SetActiveRecursively(true);
                }
            }
        }

        //enable the range of stages
        for (int i = 0; i < noOfStages; ++i)
        {
            if (null != stageSelectButtons[i])
            {
                // Every cached stage button gets the same level id; stages absent from the scene
                // were left null at load and are skipped.
                stageSelectButtons[i].SetActiveRecursively(true);
                stageSelectId = stageSelectButtons[i].GetComponent(STAGE_SELECT_ID) as StageSelectId;
                //provide level id to stage selector
                stageSelectId.AssignStageId(levelId);
            }
        }
        //now that we have level id, prepare data to store
        //this check is put here not to overwrite the progress when ever new scene is loaded.
        //this needs to happen only when there is no save file present and once the data is written.
        //the flag needs to be set to true.
        if (!stateManagerGame.isSaveFilePresent)
        {
            levelDataHandler.PrepareDataToStore();
            stateManagerGame.isSaveFilePresent = true;
        }
    }

    /*
 * This method changes the button state from whatever to right to make the moving buttons perform
 */
    public void ChangeButtonState(MoveButtons newState)
    {
        switch (newState)
        {
            case MoveButtons.RIGHT:
                if (isDebug)
                {
                    Debug.Log("Right in manager");
                }
                buttonMotion.MoveRight();
                PlayAudio(SWIPE_SOUND);
                // The hand hint is hidden after the first swipe in level select but stays visible
                // while browsing stages.
                if(stateManagerGame.currGameState != "STATE_STAGE_SELECT")
                {
                    handPointer.SetActiveRecursively(false);
                }
                break;
            case MoveButtons.LEFT:
                if (isDebug)
                {
                    Debug.Log("Left in manager");
                }
                buttonMotion.MoveLeft();
                PlayAudio(SWIPE_SOUND);
                if (stateManagerGame.currGameState != "STATE_STAGE_SELECT")
                {
                    handPointer.SetActiveRecursively(false);
                }
                break;
            default:
                break;
        }
        // The state is stored for every value, including IDLE, which lets Update pick the in-focus
        // level again.
        moveButtons = newState;
    }
    #region PUBLIC_METHODS

    /// <summary>
    /// The threshold is 12 golden fruit per level after the first: level 1 needs 0, level 3 needs
    /// 24. Convert.ToInt32 throws a FormatException for non-numeric ids. The unlock sound plays on
    /// every true result.
    /// </summary>
    public bool HasLevelUnlocked(string id)
    {
        //12 earned = 12 * (2 -1) - > 12 ; if lvlid is 2
        if (StateManagerGame.totalGoldenFruitsCollected >= (12 * (System.Convert.ToInt32(id) - 1)))
        {
            PlayAudio(LOCK_OPEN_SOUND);
            return true;
        }
        else
        {
            return false;
        }
    }

    public void PlayAudio(AudioClip clip)
    {
        if (null != clip)
        {
            // Stopping first lets a new clip cut off whatever is playing instead of being skipped.
            audio.Stop();
            if (!audio.isPlaying)
            {
                audio.clip = clip;
                audio.Play();
            }
        }
    }
    #endregion

    private void CheckLock()
    {
        foreach (GameObject button in levelSelectButtons)
        {
            // Uses the same 12-per-level threshold as HasLevelUnlocked; the first level still
            // marked locked but now affordable gets a scripted swipe to reveal it.
            levelSelectId = button.GetComponent(LEVEL_SELECT_ID) as LevelSelectId;
            //check if the level is unlocked and if you have enough golden fruits to unlock a level
            if (!levelSelectId.isLevelUnlocked && StateManagerGame.totalGoldenFruitsCollected >= (12 * (System.Convert.ToInt32(levelSelectId.LevelId) - 1)))
            {
                // Reaching the placeholder ends the scan, since no real level lies beyond it.
                if (button.name == "UpcomingLevels")
                {
                    return;
                }
                swipeDrag.DoFakeSwipe(System.Convert.ToInt32(levelSelectId.LevelId));
                buttonMotion.AssistFakeSwipe(System.Convert.ToInt32(levelSelectId.LevelId));
                // Only one fake swipe is triggered per Start, even if several levels became
                // affordable at once.
                break;
            }
        }
    }
}
