using UnityEngine;
using System.Collections;

////////////////////////////////////////////////
////This class contains the complete data o a particular level, 
////like its id, the fruits picked etc. When the game is saved , this data is stored
////in the JSON format. When the game is saved , the data of all the levels are stored.

//The GameData class calls teh save function here , which returns a JSONObject
//which is then stored in the GameData JSON Object.
/////////////////////////////////////////////////
public class LevelData
{
	public string levelID;
	public int fruitsPicked;	//Changed from short to int
	public bool isUnlocked;
	/// <summary>
	/// Holds StageData entries. Save casts every entry to StageData.
	/// </summary>
	public ArrayList stages;

	public string ID
	{
		get
		{
			return levelID;
		}
	}

	public LevelData()
	{
		levelID = "INVALID_LEVEL";
		fruitsPicked = -1;
		isUnlocked = false;
		stages = new ArrayList();
	}
	

	/// <summary>
	/// stagesList must hold StageSelectId items, each copied into a new StageData. Stages are
	/// appended, so a second call adds them again.
	/// </summary>
	public void Initialize(ArrayList stagesList, string levelID, int fruitsPicked, bool isUnlocked)
	{
		this.levelID = levelID;
		this.fruitsPicked = fruitsPicked;
		this.isUnlocked = isUnlocked;

		for(int i=0;i<stagesList.Count; i++)
		{
			StageSelectId stage = (StageSelectId)stagesList[i];
			StageData stageData = new StageData();
			stageData.Initialize(stage.stageButtonId, stage.isUnlocked, stage.isCompleted, stage.goldenFruitsPicked);
			stages.Add(stageData);
		}
	}

	public	JSONObject Save()
	{
		JSONObject obj = new JSONObject(JSONObject.Type.OBJECT); 	//Duh, level object
		JSONObject arr = new JSONObject(JSONObject.Type.ARRAY);		//Duh , stages array

		obj.AddField("id", levelID);
		obj.AddField("fruitsPicked", fruitsPicked);
		obj.AddField("isUnlocked", isUnlocked);

		//Iterating over all the stages and storing the level data
		for(int i=0;i<stages.Count;i++)
		{
			StageData currStage = (StageData)stages[i];
			if(null != currStage)
			{
				JSONObject tempStageObj = currStage.Save();	//Each duh, stage object creation 
				arr.list.Add(tempStageObj);
			}
			else
			{
				Debug.LogError("currStage is empty");
			}
		}
		
		// The stages array is stored under "Stages", after the scalar fields.
		obj.AddField("Stages", arr);
		return obj;
	}

	//called when accessing JSON Data and storing it in a class
	public void AccessDataLevel( JSONObject obj )
	{
		// Parses into a new LevelData and hands it to the scene object named "LevelDataHandler".
		// If that object is not found, the parsed data is dropped and this instance is not filled.
		LevelData levelObj;
		levelObj = new LevelData();
		// Used only to call CreateFromJSON, which returns a new object on each call.
		StageData stageData = new StageData();

		switch(obj.type)
		{
		case JSONObject.Type.OBJECT:
		{
			for (int i = 0; i < obj.list.Count; i++) // Save as a level obj
			{
				string key = (string)obj.keys[i];
				JSONObject item = (JSONObject)obj.list[i]; // Get a level args
				if(key == "id")
				{
					levelObj.levelID = item.str;
				}
				else if(key == "fruitsPicked")
				{
					levelObj.fruitsPicked = System.Convert.ToInt32(item.n);
				}
				else if(key == "isUnlocked")
				{
					levelObj.isUnlocked = item.b;
				}
				else
				{
					// Any key other than id, fruitsPicked and isUnlocked is taken as the stages
					// array. Each element becomes one StageData.
					foreach(JSONObject jsonObject in item.list)
					{
						//item is the array that has all stages
						levelObj.stages.Add(stageData.CreateFromJSON(jsonObject));
					}
				}
			}
			break;
		}
			
		case JSONObject.Type.ARRAY:
			break;
		default:
			Debug.LogError("invalid type found");
			break;
		}
		
		GameObject levelDataHandlerRef = GameObject.Find("LevelDataHandler");
		if(null != levelDataHandlerRef)
		{
			LevelDataHandler levelDataHandler = levelDataHandlerRef.GetComponent("LevelDataHandler") as LevelDataHandler;
			if(null != levelObj)
			{	
				levelDataHandler.storeDatainObjects(levelObj);
			}
			else
			{
				Debug.LogError("level data object is null in LevelData");
			}
		}
	}
}
