/*
 * Keeps level and stage progress alive across scene loads and moves it to and from a FileHandler.
 * PrepareDataToStore reads the level select buttons into LevelData and StageData records and
 * passes the list to FileHandler.saveGameData. ExtractData asks FileHandler to load, and
 * storeDatainObjects appends each LevelData it is given. LevelSelectId and StageSelectId read
 * values back through ExtractLevelData and ExtractStageData, which look records up by ID. The menu
 * manager reference is set only when scene index 1 loads, and the state manager only in Start, so
 * saving and SetUpData need both to have run first.
 */
using UnityEngine;
using System.Collections;


public class LevelDataHandler : MonoBehaviour 
{
	private string fileName;
	private GameObject fileHandlerRef;
	private GameObject levelSelectMenuManagerRef;
	private GameObject stateManagerGameRef;
	public GameObject[] levels;
	private LevelSelectId levelSelectId;
	private StageSelectId stageSelectId;
	private LevelData levelData;
	private StageData stageData;
	private FileHandler fileHandler;
	private LevelSelectMenuManager levelSelectMenuManager;
	private StateManagerGame stateManagerGame;
	public ArrayList stageDataList;
	public ArrayList levelDataList;
	public bool isDebug = false;
	
	void OnLevelWasLoaded(int level) 
	{
		// Only build index 1 refreshes the menu manager reference; other scenes leave the previous
		// reference in place.
		if(1 == level)
		{
			levelSelectMenuManagerRef = GameObject.Find("LevelSelectMenuManager");
			if (null != levelSelectMenuManagerRef)
			{
				levelSelectMenuManager = levelSelectMenuManagerRef.GetComponent("LevelSelectMenuManager") as LevelSelectMenuManager;
			}
		}
	}
	
	// Use this for initialization
	void Awake () 
	{
		// This keeps the object and its lists alive through later scene loads, so loaded records
		// survive the switch to the level select scene.
		DontDestroyOnLoad(this);
		
		stageDataList = new ArrayList();
		
		levelDataList = new ArrayList();
		
	}
	
	void Start()
	{
		stateManagerGameRef = GameObject.Find("StateManagerGame");
		
		if (null != stateManagerGameRef)
		{
			stateManagerGame = stateManagerGameRef.GetComponent("StateManagerGame") as StateManagerGame;
		}
	}
	
	//Method to store the state of the game
	//Calls the file handler script to save game data
	public void PrepareDataToStore()
	{
		fileHandlerRef  = GameObject.Find("FileHandler");	

		if ( null != fileHandlerRef )
		{
			fileHandler = fileHandlerRef.GetComponent("FileHandler") as FileHandler;
			levelDataList.Clear();
			// Each level button is paired with the whole stageSelectButtons array, so every
			// LevelData gets one StageData for each non-null stage button that has a
			// StageSelectId; the flags are read from the same stage buttons each time and only the
			// ID changes per level.
			foreach ( GameObject levelSelectButton in levelSelectMenuManager.levelSelectButtons)
			{
				LevelData tempLevelData = new LevelData();
				for(int i = 0; i < levelSelectMenuManager.stageSelectButtons.Length ; i++ )
				{
					GameObject stageSelectButtonRef = levelSelectMenuManager.stageSelectButtons[i];
					if(null != stageSelectButtonRef)
					{
						StageData tempStageData = new StageData();
						stageSelectId = stageSelectButtonRef.GetComponent("StageSelectId") as StageSelectId;
						if(null != stageSelectId)
						{
							levelSelectId = levelSelectButton.GetComponent("LevelSelectId") as LevelSelectId;
							// Stage IDs combine the level ID with a 1-based button index: level
							// "2" with i = 0 gives "Stage_2_1".
							tempStageData.stageID = "Stage_" + levelSelectId.LevelId + "_" + (i + 1).ToString();
							tempStageData.isUnlocked = stageSelectId.isUnlocked;
							tempStageData.isCompleted = stageSelectId.isCompleted;
							tempStageData.fruitsPicked = stageSelectId.goldenFruitsPicked;
							tempLevelData.stages.Add(tempStageData);
							// A stage already in the level button's stageList is not added again.
							if(!levelSelectId.stageList.Contains(stageSelectId))
								levelSelectId.stageList.Add(stageSelectId);
						}
					}
				}
				tempLevelData.levelID = levelSelectId.LevelId;
				tempLevelData.isUnlocked = levelSelectId.isLevelUnlocked;
				tempLevelData.fruitsPicked = levelSelectId.noOfGoldenFruitsPicked;
				// The list was emptied above, so each level is held and saved once.
				levelDataList.Add(tempLevelData);
			}
			
			// The save uses a fixed file name, the same one ExtractData loads, and also stores the
			// slider value from the state manager.
			fileName = "testFile";
			fileHandler.saveGameData(levelDataList, null, fileName, stateManagerGame.GetSliderValue(), 0);
		}
	}

	public void ExtractData()
	{
		fileHandlerRef = GameObject.Find("FileHandler");	
	    fileHandler = fileHandlerRef.GetComponent("FileHandler") as FileHandler;
		
		fileHandler.loadGameData("testFile");
	}
	
	//Store data that is sent from the fileHandler
	public void storeDatainObjects( LevelData level )
	{
		// A null record is logged and dropped, so the list holds only non-null LevelData.
		if(null != level)
		{
			levelDataList.Add(level);
		}
		else
		{
			Debug.LogError("level is null in levelDataHandler after reading from the file ");
		}
	}
	
	//To extract level data for LevelSelectId script
	public void ExtractLevelData( ref string Id,ref bool isLevelUnlocked, ref int fruits,ref ArrayList stageList)
	{
		bool result = false;
		// Every entry whose levelID matches is applied, so if an ID appears twice the later
		// entry's fruits and unlock flag win and the stages of both are inserted.
		for( int i=0; i < levelDataList.Count; i++)
		{
			LevelData level = (LevelData)levelDataList[i] ;
			if(level.levelID == Id)
			{
				fruits = level.fruitsPicked;
				isLevelUnlocked = level.isUnlocked;
				result = true;
				for(int j = 0; j < level.stages.Count; j++)
				{
					// Insert at j puts the stages at the front of stageList in their saved order:
					// with one entry already present and two stages, the list ends as stage 1,
					// stage 2, then the old entry.
					stageList.Insert(j, level.stages[j]);
				}
			}
		}
		// With no match and a save file present, SetUpData builds and appends defaults; with no
		// save file the ref values stay as the caller passed them.
		if( false == result && stateManagerGame.isSaveFilePresent)
		{
			Debug.Log("Setting up the data");
			SetUpData(Id);
			result = true;
		}
	}
	
	//To extract the stage data for StageSelectId script
	public void ExtractStageData( string Id, string stageId, ref int fruits, ref bool isUnlocked,ref bool isCompleted)
	{
		// If no level or stage ID matches, the ref arguments keep the caller's values.
		for( int i=0; i < levelDataList.Count; i++)
		{
			LevelData level = (LevelData)levelDataList[i] ;
			if(level.levelID == Id)
			{
				for(int j = 0; j < level.stages.Count; j++)
				{
					StageData stage = (StageData)level.stages[j];
					if(stage.stageID == stageId)
					{
						fruits = stage.fruitsPicked;
						isUnlocked = stage.isUnlocked;
						isCompleted = stage.isCompleted;
					}
				}
			}
		}
	}
	
	//Method to set up the level data which is not present in the file
	private void SetUpData( string id)
	{
		LevelData tempLevelData = new LevelData();
		// The button is found by name, so the ID must match the suffix of a LevelSelectButton_
		// object in the scene.
		GameObject levelSelectButtonRef = GameObject.Find("LevelSelectButton_" + id);
		if(null == levelSelectButtonRef)
		{
			Debug.LogError("levelSelectButton not found");
		}
		for(int i = 0; i < levelSelectMenuManager.stageSelectButtons.Length ; i++ )
		{
			GameObject stageSelectButtonRef = levelSelectMenuManager.stageSelectButtons[i];
			if(null != stageSelectButtonRef)
			{
				StageData tempStageData = new StageData();
				stageSelectId = stageSelectButtonRef.GetComponent("StageSelectId") as StageSelectId;
				if(null != stageSelectId)
				{
					levelSelectId = levelSelectButtonRef.GetComponent("LevelSelectId") as LevelSelectId;
					tempStageData.stageID = "Stage_" + id + "_" + (i + 1).ToString();
					// Only the first stage of a new level starts unlocked; every stage starts
					// uncompleted with zero fruits.
					if(i == 0)
					{	
						tempStageData.isUnlocked = true;
					}
					else
					{
						tempStageData.isUnlocked = false;
					}

					tempStageData.isCompleted = false;
					tempStageData.fruitsPicked = 0;
					
					// The defaults are also written onto the StageSelectId component, so the
					// button holds the same values as the new record.
					stageSelectId.stageButtonId = tempStageData.stageID;
					stageSelectId.isUnlocked = tempStageData.isUnlocked;
					stageSelectId.isCompleted = tempStageData.isCompleted;
					stageSelectId.goldenFruitsPicked = tempStageData.fruitsPicked;
					
					tempLevelData.stages.Add(tempStageData);
					levelSelectId.stageList.Add(stageSelectId);
				}
			}
		}
		tempLevelData.levelID = levelSelectId.LevelId;
		tempLevelData.isUnlocked = levelSelectId.isLevelUnlocked;
		tempLevelData.fruitsPicked = levelSelectId.noOfGoldenFruitsPicked;
		// Appending the record means the next ExtractLevelData for this ID finds it instead of
		// setting it up again.
		levelDataList.Add(tempLevelData);
	}
	
	public void Destroy()
	{
		// Destroy with a GameObject argument resolves to Unity's static Object.Destroy, removing
		// the object that DontDestroyOnLoad kept alive.
		Destroy(gameObject);
	}
}
