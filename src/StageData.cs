using UnityEngine;

//////////////////////////////////////////////////////////////////////////////
////This class contains the complete data o a particular Stage or Checkpoint, 
////like its id, the fruits picked etc. When the game is saved , this data is stored
////in the JSON format. When the game is saved , the data of all the levels are stored.

//The LevelData class calls teh save function here , which returns a JSONObject
//which is then stored in the LevelData JSON Object.
//////////////////////////////////////////////////////////////////////////////
public class StageData
{
	public string stageID;
	public bool isUnlocked;
	public bool isCompleted;
	public int fruitsPicked;	//Changed from short to int
	private StageSelectId stageSelectId;

	public bool isDebug;

	/// <summary>
	/// These defaults mark an unset stage. A stage read from JSON without these keys keeps
	/// "INVALID_STAGE" and -1.
	/// </summary>
	public StageData()
	{
		stageID = "INVALID_STAGE";
		isUnlocked = false;
		isCompleted = false;
		fruitsPicked = -1;
	}

	public void Initialize(string stageID, bool isUnlocked, bool isCompleted, int fruitsPicked)
	{
		this.stageID = stageID;
		this.isUnlocked = isUnlocked;
		this.isCompleted = isCompleted;
		this.fruitsPicked = fruitsPicked;
	}

	public string ID
	{
		get
		{
			return stageID;
		}
	}

	/// <summary>
	/// The key names here must match the ones CreateFromJSON compares against, or the field keeps
	/// its default on load.
	/// </summary>
	public JSONObject Save()
	{
		JSONObject obj = new JSONObject(JSONObject.Type.OBJECT);
		obj.AddField("id", stageID);
		obj.AddField("fruitsPicked", fruitsPicked);
		obj.AddField("isUnlocked", isUnlocked);
		obj.AddField("isCompleted", isCompleted);
		
		if(obj == null)
		{
			Debug.LogError("json object returned by stage save is null");
		}
		
		return obj;
	}

	//Called when accsessing JSON Data and storing it in a class
	public StageData CreateFromJSON(JSONObject data)
	{
		
		// Builds and returns a new StageData and leaves this one unchanged. Unknown keys are
		// skipped, and non-object input gives a default stage.
		StageData obj;
		obj = new StageData();
		switch(data.type)
		{
		case JSONObject.Type.OBJECT:
			{
				for (int i = 0; i < data.list.Count; i++)
				{
					string key = (string)data.keys[i];
					JSONObject item = (JSONObject)data.list[i];
					if(key == "isCompleted")
					{
						obj.isCompleted = item.b;
					}
					else if(key == "isUnlocked")
					{
						obj.isUnlocked = item.b;
					}
					else if(key == "id")
					{
						obj.stageID = item.str;
					}
					else if(key == "fruitsPicked")
					{
						// Numbers come back from JSON as floating point. Convert.ToInt32 rounds to
						// the nearest whole number instead of truncating.
						obj.fruitsPicked = System.Convert.ToInt32(item.n);
					}
				}
				
				break;
			}
		case JSONObject.Type.ARRAY:
			break;
		default:
			break;
		}
		
		
		if(obj != null)
		{
			return obj;
		}
		else
		{
			Debug.LogError("new stage object is null in stage data");	
			return null;
		}
	}
}
