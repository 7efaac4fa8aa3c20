/*
 * Saves game and level state as JSON text through a SaveXml component on the "GameSave" object,
 * and loads it back. Each write builds a data object, calls its Save, prints the JSONObject to a
 * string and passes it to writeStringToFile under the given file name. Each read takes the text
 * from readStringFromFile, parses it when it is not null, and hands it to a data object's
 * accessor, or to StateManagerGame for the older game format. Awake must run before any of these
 * calls, since it looks up saveXml and creates the gameData and levelData instances they use.
 */
using System.Collections;
using UnityEngine;

public class FileHandler : MonoBehaviour
{
	public bool isDebug;

	private GameData gameData;

	private LevelData levelData;

	private JSONObject gameDataJsonObject;

	private JSONObject levelDataJsonObject;

	/// <summary>
	/// Holds the text most recently parsed by GetData, GetGameData or loadGameData; each read
	/// replaces it.
	/// </summary>
	private JSONObject savedDataJsonObject;

	private GameObject gameSave;

	/// <summary>
	/// Set only in Awake when a GameSave object exists; every read and write method calls into it,
	/// so that object must be in the scene.
	/// </summary>
	private SaveXml saveXml; 

	void Awake()
	{
		gameSave = GameObject.Find("GameSave");
		if(null != gameSave)
		{
			saveXml = gameSave.GetComponent("SaveXml") as SaveXml; 
		}
		gameData = new GameData();
		levelData = new LevelData();
		if(levelData == null)
			Debug.LogError("levelData is null in filehandler awake()");
		gameDataJsonObject = new JSONObject(JSONObject.Type.OBJECT);
		levelDataJsonObject = new JSONObject(JSONObject.Type.OBJECT);

	}

	/// <summary>
	/// Only an object-typed root is read; unknown keys and any other root type leave the defaults.
	/// The result is handed on to StateManagerGame.Initialize when it can be found.
	/// </summary>
	private void AccessGameData(JSONObject obj)
	{
		GameData savedData = new GameData();
		
		switch(obj.type)
		{
		case JSONObject.Type.OBJECT :
			// obj.keys and obj.list are parallel lists, so the key at an index names the value at
			// the same index.
			for(int index = 0; index < obj.list.Count; ++index)
			{
				string key = (string)obj.keys[index];
				// If a key appears twice, the loop assigns both and the later value wins.
				if(key == "playerName")
				{
					JSONObject item = (JSONObject)obj.list[index];
					savedData.playerName = item.str;
				}
				else if(key == "facebookText")
				{
					JSONObject item = (JSONObject)obj.list[index];
					savedData.facebookText = item.str;
				}
				else if(key == "twitterText")
				{
					JSONObject item = (JSONObject)obj.list[index];
					savedData.twitterText = item.str;
				}
				else if(key == "isLite")
				{
					JSONObject item = (JSONObject)obj.list[index];
					savedData.isLite = item.b;
				}
				else if(key == "lastPlayedStage")
				{
					JSONObject item = (JSONObject)obj.list[index];
					savedData.lastPlayedStage = item.str;
				}
				else
				{
					
				}
			}
			GameObject stateSave = GameObject.Find("StateManagerGame");
			if(null != stateSave)
			{
				StateManagerGame stateManager = stateSave.GetComponent("StateManagerGame") as StateManagerGame;
				stateManager.Initialize(savedData.lastPlayedStage, savedData.playerName, savedData.facebookText, savedData.twitterText, savedData.isLite);
			}
			break;
		case JSONObject.Type.STRING :
			break;
		case JSONObject.Type.NUMBER :
			break;
		case JSONObject.Type.BOOL :
			break;
		case JSONObject.Type.NULL :
			break;
		}
		
	}
	
	
	
	// Update is called once per frame
	void Update ()
	{

	}
	
	public void InitializeLevel(ArrayList stages, string levelID, int fruitsPicked,bool isUnlocked, string fileName)
	{
		// A fresh LevelData per call keeps values from an earlier level out of this file, and it
		// replaces the instance that GetData later reads into.
		levelData = new LevelData();
		if(isDebug)
			Debug.LogError("stages arraylist count in filehandler : "+stages.Count);
		if(levelData != null)
			levelData.Initialize(stages, levelID, fruitsPicked, isUnlocked);
		else 
			Debug.LogError("levelData is null");
		levelDataJsonObject = levelData.Save();

		//convert jsonobject to string
		string line = levelDataJsonObject.print();
		saveXml.writeStringToFile(line,fileName);

	}

	public void InitializeGame(string lastPlayedStage,string playerName, string facebookText,
	                                      string twitterText, bool isLite, string fileName)
	{
		// Reuses the instance made in Awake, overwriting all five fields before serialising.
		gameData.Initialize(lastPlayedStage,playerName,facebookText,twitterText,isLite);
		gameDataJsonObject = gameData.Save();

		//convert jsonobject to string
		string line = gameDataJsonObject.print();
		saveXml.writeStringToFile(line,fileName);
	}



	public void GetData(string fileName)
	{

		string line = saveXml.readStringFromFile(fileName);
		if(line != null)
		{
			 savedDataJsonObject = new JSONObject(line); 

			// Parsed data goes to whichever LevelData was set last, by Awake or by
			// InitializeLevel.
			levelData.AccessDataLevel(savedDataJsonObject);
		}
		else
		{
			GameObject stateSave = GameObject.Find("StateManagerGame");
			if(null != stateSave)
			{
				StateManagerGame stateManager = stateSave.GetComponent("StateManagerGame") as StateManagerGame; 
				// No saved text for this file means no save, which StateManagerGame is told
				// through this flag.
				stateManager.isSaveFilePresent = false;
			}
		}
	}

	public void GetGameData(string fileName)
	{
		
		string line = saveXml.readStringFromFile(fileName);
		if(line != null)
		{
			savedDataJsonObject = new JSONObject(line); 

			AccessGameData(savedDataJsonObject);
		}
	}

	public void saveGameData(ArrayList levels, string lastPlayedStage,string fileName, float sensitivity, int totalGoldenFruits)
	{
		GameDataNew gameData = new GameDataNew();
		if(gameData != null)
			gameData.Initialize(levels,lastPlayedStage,"Player","mark zuckerberg sucks","twitter hates people",false,sensitivity,totalGoldenFruits);
		
		gameDataJsonObject = gameData.Save();
		
		//convert jsonobject to string
		string line = gameDataJsonObject.print();
		saveXml.writeStringToFile(line,fileName);
	}


	public bool loadGameData(string fileName)
	{
	
		string line = saveXml.readStringFromFile(fileName);
		if(line!=null)
		{
			savedDataJsonObject = new JSONObject(line); 

			GameDataNew gameData = new GameDataNew();
			gameData.AccessGameData(savedDataJsonObject);
			// True means only that text was read and handed on; the outcome of AccessGameData is
			// not checked.
			return true;
		}
		return false;
	
	}

}
