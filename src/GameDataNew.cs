using UnityEngine;
using System.Collections;

using System;

////////////////////////////////////////////////////////
//This class contains the complete data of the game .
//THis contains data like the last played stage, last 
//player name, text saved when sharing on facebook or twitter
//player sensitivity, total number of FRUITS collected. Also
//contains the array of levels with stages.

//This class calls the Save for each LevelData array that stores
//all level wise data.
/////////////////////////////////////////////////////

public class GameDataNew
{
	public string lastPlayedStage;

	public string playerName;
	public string facebookText;
	public string twitterText;
	public bool isLite;
	public float sensitivity;
	public int totalFruitsCollected;
	public ArrayList levels;

	public GameDataNew()
	{
		// lastPlayedStage starts null, while sensitivity and totalFruitsCollected start at 0.
		lastPlayedStage = null;
		playerName = string.Empty;
		facebookText = string.Empty;
		twitterText = string.Empty;
		isLite = true;
		levels = new ArrayList();
	}

	public void Initialize(ArrayList levelDataList, string lastPlayedStage, string playerName, string  facebookText, string twitterText, bool isLite, float sensitivity, int totalFruitsCollected)
	{
		this.lastPlayedStage = lastPlayedStage;
		this.playerName = playerName;
		this.facebookText = facebookText;
		this.twitterText = twitterText;
		this.isLite = isLite;
		this.sensitivity = sensitivity;
		this.totalFruitsCollected = totalFruitsCollected;

		// Null entries are logged and skipped.
		for(int i=0;i<levelDataList.Count;i++)
		{
			LevelData level = (LevelData)levelDataList[i];
			if(null != level)
			{
				levels.Add(level);
			}
			else
			{
				Debug.LogError("curr level data is empty in GameData class in level data script");
			}
		}
	}

	//Called when accsessing game which returns a JSON object which is stored in the main JSON object
	//containing game related information;
	public JSONObject Save()
	{
		JSONObject obj = new JSONObject(JSONObject.Type.OBJECT);	//game object
		JSONObject arr = new JSONObject(JSONObject.Type.ARRAY);		//Levels array

		obj.AddField("playerName", playerName);
		obj.AddField("isLite", isLite);
		obj.AddField("lastPlayedStage", lastPlayedStage);
		obj.AddField("facebookText", facebookText);
		obj.AddField("twitterText", twitterText);
		// The saved key names "Sensitiveness" and "GoldenPeanuts" differ from the field names.
		// AccessGameData reads the same keys, so both places must change together.
		obj.AddField("Sensitiveness", sensitivity);
		obj.AddField("GoldenPeanuts", totalFruitsCollected);

		for(int i=0;i<levels.Count;i++)
		{
			LevelData currLevel = (LevelData)levels[i];
			if(null != currLevel)
			{
				JSONObject tempLevelObj = currLevel.Save();
				arr.list.Add(tempLevelObj);
			}
			else
			{
				Debug.LogError("curr level is empty");
			}
		}
		obj.AddField("Levels", arr);
		return obj;
	}

	//called when accessing JSON Data and storing it in classes
	public void AccessGameData( JSONObject obj )
	{
		// Reads into a new GameDataNew and pushes its values to the StateManagerGame scene object.
		// This instance is not filled.
		GameDataNew gameObj;
		gameObj = new GameDataNew();
		LevelData levelData = new LevelData();
		switch(obj.type)
		{
		case JSONObject.Type.OBJECT:
		{
			for (int i = 0; i < obj.list.Count; i++)
			{
				string key = (string)obj.keys[i];
				JSONObject item = (JSONObject)obj.list[i];
				if(key == "playerName")
				{
					gameObj.playerName = item.str;
				}
				else if(key == "facebookText")
				{
					gameObj.facebookText = item.str;
				}
				else if(key == "twitterText")
				{
					gameObj.twitterText = item.str;
				}
				else if(key == "isLite")
				{
					gameObj.isLite = item.b;
				}
				else if(key == "lastPlayedStage")
				{
					gameObj.lastPlayedStage = item.str;
				}
				else
				{
					if(key == "Sensitiveness")
					{
						gameObj.sensitivity = item.n;
					}
					if(key == "GoldenPeanuts")
					{
						gameObj.totalFruitsCollected = (int)item.n;
					}
					else
					{
						// Any other key, such as "Levels", is fed back into this method. An array
						// value then goes to the ARRAY case below.
						AccessGameData(item);
					}
				}
			}
			// Runs after the loop, so it sees every scalar key whatever its order in the JSON.
			GameObject stateManagerGameRef = GameObject.Find("StateManagerGame");
			if(null != stateManagerGameRef)
			{
				StateManagerGame sManager = stateManagerGameRef.GetComponent("StateManagerGame") as StateManagerGame;
				sManager.lastPlayedStage = gameObj.lastPlayedStage;
				// The fruit total goes to a static field, while the other two values go to the
				// found instance.
				StateManagerGame.totalGoldenFruitsCollected = gameObj.totalFruitsCollected;
				sManager.CalculateSensitivity(gameObj.sensitivity);
			}
			
			break;
		}
		// Reached through the recursive call for "Levels". Each element is passed on to
		// LevelData.AccessDataLevel.
		case JSONObject.Type.ARRAY:
		{
			foreach(JSONObject jsonObject in obj.list)
			{
				levelData.AccessDataLevel(jsonObject);
			}
			
			break;
		}
		}
	}
}
