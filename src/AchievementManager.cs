/*
 * Tracks achievement progress during play. At startup it builds thirteen default achievement
 * entries as JSON, parses them into achievementsList, and then checks them from LateUpdate. A
 * check runs whenever isCollideWithCherry or isCollideWithEnemy is raised, with enemyRef set for
 * enemy hits. Each check clears its own flag, so one raised flag yields one check. Cherry pickups
 * are counted and compared with entries whose unlockParam starts with "C_", while enemy hits build
 * a rolling string of recent non-stunned enemy names. Reached targets are reported only through
 * Debug.Log.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class AchievementManager : MonoBehaviour {
	
	#region PublicVars
	
	/// <summary>
	/// LateUpdate runs the matching check while a flag is true, and each check sets its flag back
	/// to false.
	/// </summary>
	public bool isCollideWithEnemy = false;
	public bool isCollideWithCherry = false;
	public bool isCollideWithPeanut = false;
	/// <summary>
	/// Read by the enemy check together with isCollideWithEnemy. If it is null, the check only
	/// logs. It is cleared only after a non-stunned hit is counted, so a stunned enemy stays
	/// referenced.
	/// </summary>
	public GameObject enemyRef;
	
	/// <summary>
	/// ConvertJsonToList appends to this list and never clears it. The cherry check needs exactly
	/// 13 entries, which is what the single parse of the default data in Start yields.
	/// </summary>
	public List<Achievements> achievementsList = new List<Achievements>();
	#endregion
	
	#region PrivateVars
	private string achievementsJsonString = string.Empty;
	private JSONObject achievementsListJson;
	private JSONObject achievementDataJson;
	/// <summary>
	/// Counts non-stunned enemy hits for the whole session and is not touched by ResetTempData, so
	/// once it passes 3, every later hit trims the oldest name from enemyCollideStore.
	/// </summary>
	private int countEnemyCollides = 0;
	private int collectedPeanuts;
	private int collectedCherries;
	/// <summary>
	/// Names of counted enemies, each preceded by '|'. For example, it holds "|Snake|Frog" after
	/// two hits from an empty start.
	/// </summary>
	private string enemyCollideStore = string.Empty;
	private LevelDataHandler levelDataHandler;	
	private StateManagerGame stateManagerGame;
	
	private Achievements achievementsTemp;
	
	/// <summary>
	/// i numbers the level log lines in Start. The loop variable i in ConvertJsonToList hides this
	/// field inside that method.
	/// </summary>
	int i,q;
	int unlockParam;
	#endregion
	
	// Use this for initialization
	void Start ()
	{
		levelDataHandler = GameObject.Find("LevelDataHandler").GetComponent("LevelDataHandler") as LevelDataHandler;
		
		if(levelDataHandler == null)
		{
			Debug.Log("LevelDatahandler Not Found");
		}
		
		stateManagerGame = GameObject.Find("StateManagerGame").GetComponent("StateManagerGame") as StateManagerGame;
		
		if(stateManagerGame == null)
		{
			Debug.Log("StateManagerGame Not Found");
		}
		
		// Assigns rather than adds, so after the loop collectedPeanuts holds the fruitsPicked of
		// the last entry in levelDataList, not a total.
		foreach(LevelData levelData in levelDataHandler.levelDataList)
		{
			Debug.Log(++i);
			
			collectedPeanuts = levelData.fruitsPicked;
			
			Debug.Log(collectedPeanuts);
			
		}
		
		Debug.Log("Start");
		
		// Both containers must exist before InitilizeAchievementToDefault, which appends to
		// achievementsListJson and adds fields to achievementDataJson.
		achievementDataJson=new JSONObject(JSONObject.Type.OBJECT);
		achievementsListJson=new JSONObject(JSONObject.Type.ARRAY);
		
		InitilizeAchievementToDefault();	
		// Parses the freshly built default object into achievementsList. This is the only load in
		// the component's lifecycle, and it gives the 13 entries the cherry check requires.
		ConvertJsonToList(achievementDataJson);	
	}
	
	// Update is called once per frame
	void LateUpdate ()
	{
	
		if(isCollideWithCherry)
		{
			CheckAchievementOnCollideWithCherry();
		}
		
		if(isCollideWithEnemy)
		{
			CheckAchievementOnCollideWithEnemy();
		}
		
		// Temporary data resets only while both the current and the previous state are the main
		// menu. collectedCherries and countEnemyCollides keep their values.
		if(stateManagerGame.currGameState == "STATE_MAIN_MENU" && stateManagerGame.prevGameState == "STATE_MAIN_MENU")
		{
			ResetTempData();
		}
	}

	private void ResetTempData()
	{
		isCollideWithEnemy = false;
		isCollideWithCherry = false;
		isCollideWithPeanut = false;
		
		enemyRef = null;
		enemyCollideStore = string.Empty;
		achievementsJsonString = string.Empty;
		
	}
	// ACHIEVEMENT CHECK FOR WHILE APP GAME PLAY
	
	void CheckAchievementOnCollideWithCherry()
	{
		collectedCherries++;
		
		// Matching runs only when the list holds exactly 13 entries (Count - 1 == 12). With any
		// other count the cherry is still counted, but only the count is logged.
		if(achievementsList.Count-1 == 12)
		{
			foreach(Achievements ua in  achievementsList)
			{
				
				// For "C_7", Substring(0,2) gives "C_" and Substring(2,1) gives "7", so the target
				// is 7 and the unlock fires on exactly the seventh cherry, not on later ones. Only
				// "C_" entries reach Convert.ToInt32, so tails such as "SCS" are never parsed.
				if(ua.unlockParam.Substring(0,2) == "C_")
				{
					unlockParam = Convert.ToInt32(ua.unlockParam.Substring(2,ua.unlockParam.Length-2));
						
					if(collectedCherries == unlockParam)
					{
						Debug.Log("Achievement Unlocked with id: "+ua.achievementId); 
						isCollideWithCherry = false;
					}
				}
			}
		}
		else
		{
			Debug.Log("No of Achievements are Wrong: "+achievementsList.Count);
		}
		isCollideWithCherry = false;
	}
	
	void CheckAchievementOnCollideWithPeanut()
	{
		
	}
	
	void CheckAchievementOnCollideWithEnemy()
	{
		if(enemyRef != null)
		{
			EnemyMotion EM = enemyRef.GetComponent("EnemyMotion") as EnemyMotion;
			if(EM != null)
			{		
				Debug.Log(EM.isStunned);
				// A stunned enemy is ignored: nothing is counted and enemyRef is kept. The flag is
				// still cleared at the end of the method.
				if( EM.isStunned==false)
				{
					countEnemyCollides++;
					
					Debug.Log("EnemyName: "+enemyRef.name);
						
					enemyCollideStore = enemyCollideStore +"|"+ enemyRef.name;
					
					
					// Two Snake hits in a row turn the store into "|Snake|Snake", which contains
					// "Snake|Snake", so the unlock is logged and the history is emptied.
					// "|Snake|Frog|Snake" does not match.
					if(enemyCollideStore.IndexOf("Snake|Snake")>-1)
					{
						Debug.Log("UnlockEnemyAchievement");
						enemyCollideStore = string.Empty;
					}
					else
					{
						// From the fourth counted hit on, the text up to the first '|' is dropped.
						// "|A|B|C|D" (first '|' at 0) becomes "A|B|C|D", and after the next hit
						// "A|B|C|D|E" becomes "B|C|D|E", keeping four names. After a clear, the
						// same trimming leaves only the newest name.
						if(countEnemyCollides > 3)
						{
							enemyCollideStore = enemyCollideStore.Substring(enemyCollideStore.IndexOf("|",0)+1,enemyCollideStore.Length-enemyCollideStore.IndexOf("|",0)-1);
						}
						Debug.Log("Else:"+enemyCollideStore);
					}
					
					enemyRef = null;
					isCollideWithEnemy = false;
				}
			}
			else
			{
				Debug.Log("EnemyMotion Not Found");
			}
		}
		else
		{
			Debug.Log("EnemyRef Not Found");
		}
		
		isCollideWithEnemy = false;
	}
	
	void CheckAchiementAtStageEnd()
	{
	}
	
	void  CheckAchievementAtLevelEnd()
	{
	}
	
	// Read/Write Methods
	
	void DisplayData()
	{
		
		int count=0;
		
		foreach(Achievements ua in  achievementsList)
		{
			count++;
			Debug.Log("Id: "+ua.achievementId);
			Debug.Log("pat: "+ua.unlockParam);
		}
		
		Debug.Log("Count: "+count);		
	}
	
	/// <summary>
	/// Parses achievementsJsonString and appends its entries to whatever achievementsList already
	/// holds.
	/// </summary>
	void ReadAchievementsFromFile()
	{
		achievementDataJson=new JSONObject(achievementsJsonString);
		
		ConvertJsonToList(achievementDataJson);
	}
	
	/// <summary>
	/// Walks the JSON recursively: arrays recurse into each element, and objects read their string
	/// fields in key order and recurse into the others. An entry is appended when its unlockParam
	/// key is reached, so achievementId must come before it in the object. Numbers such as
	/// CollectedCherries reach empty cases and are not read back.
	/// </summary>
	void ConvertJsonToList(JSONObject achievementDataJson)
	{
		Achievements achievement=new Achievements();
				
		switch (achievementDataJson.type) {	
			case JSONObject.Type.OBJECT:
				// Gives each object its own instance, so entries parsed from different objects
				// never share one Achievements.
				achievement=new Achievements();
				
			    for (int i = 0; i < achievementDataJson.list.Count; i++) {
						string key = (string)achievementDataJson.keys[i];
						JSONObject j = (JSONObject)achievementDataJson.list[i];
					if(j.type==JSONObject.Type.STRING)
					{

						if (key=="achievementId") {
							achievement.achievementId=j.str;
						}
						
						else if (key=="unlockParam") {
							achievement.unlockParam=j.str;	
							
							achievementsList.Add(achievement);					
						}
						else {
							
						}
					}
					else
					{
						ConvertJsonToList(j);	
					}
				}
				
				break;
				
			case JSONObject.Type.ARRAY:
				
				foreach (JSONObject j in achievementDataJson.list) {
					ConvertJsonToList(j);	
				}
				
				break;
				
			case JSONObject.Type.STRING:
				break;
				
			case JSONObject.Type.NUMBER:
				break;
				
			case JSONObject.Type.BOOL:
				break;
				
			case JSONObject.Type.NULL:
				
				Debug.Log("NULL");
				
				break;
		}
	}
	
	
	/// <summary>
	/// Rebuilds the JSON from achievementsList and the current counters, in the same shape
	/// InitilizeAchievementToDefault produces, so ConvertJsonToList can read the entries back.
	/// </summary>
	void ConvertListToJson()
	{
		JSONObject tempObj=null;
		achievementDataJson=new JSONObject(JSONObject.Type.OBJECT);
		achievementsListJson=new JSONObject(JSONObject.Type.ARRAY);
				
		foreach(Achievements ua in  achievementsList)
		{
			tempObj=new JSONObject(JSONObject.Type.OBJECT);

			tempObj.AddField("achievementId",ua.achievementId);
			tempObj.AddField("unlockParam",ua.unlockParam);
			
			achievementsListJson.list.Add(tempObj);
		}
		
		achievementDataJson.AddField("AchivementData",achievementsListJson);
		achievementDataJson.AddField("CollectedCherries",collectedCherries);
		achievementDataJson.AddField("CollectedPeanuts",collectedPeanuts);
	}
	
	void WriteAchievementsFromObject()
	{
		achievementDataJson.AddField("AchivementData",achievementsListJson);
		
		Debug.Log(achievementDataJson.print());
	}
		
	// Initilization
		
	void InitilizeAchievementToDefault()
	{
		Debug.Log("init");
		JSONObject tempObj=null;

		tempObj=new JSONObject(JSONObject.Type.OBJECT);
		tempObj.AddField("achievementId","1220312");
		tempObj.AddField("unlockParam","P_10");
		achievementsListJson.list.Add(tempObj);
				
		tempObj=new JSONObject(JSONObject.Type.OBJECT);
		tempObj.AddField("achievementId","1220322");
		tempObj.AddField("unlockParam","P_60");
		achievementsListJson.list.Add(tempObj);
	
		tempObj=new JSONObject(JSONObject.Type.OBJECT);
		tempObj.AddField("achievementId","1220342");
		tempObj.AddField("unlockParam","P_120");
		achievementsListJson.list.Add(tempObj);

		tempObj=new JSONObject(JSONObject.Type.OBJECT);
		tempObj.AddField("achievementId","1220362");
		tempObj.AddField("unlockParam","L_1");
		achievementsListJson.list.Add(tempObj);
		

		tempObj=new JSONObject(JSONObject.Type.OBJECT);
		tempObj.AddField("achievementId","1220392");
		tempObj.AddField("unlockParam","L_2");
		achievementsListJson.list.Add(tempObj);


		tempObj=new JSONObject(JSONObject.Type.OBJECT);
		tempObj.AddField("achievementId","1220402");
		tempObj.AddField("unlockParam","L_3");
		achievementsListJson.list.Add(tempObj);


		tempObj=new JSONObject(JSONObject.Type.OBJECT);
		tempObj.AddField("achievementId","1220422");
		tempObj.AddField("unlockParam","L_4");
		achievementsListJson.list.Add(tempObj);


		tempObj=new JSONObject(JSONObject.Type.OBJECT);
		tempObj.AddField("achievementId","1220442");
		tempObj.AddField("unlockParam","L_5");
		achievementsListJson.list.Add(tempObj);

		tempObj=new JSONObject(JSONObject.Type.OBJECT);
		tempObj.AddField("achievementId","1220462");
		tempObj.AddField("unlockParam","L_6");
		achievementsListJson.list.Add(tempObj);
		


		tempObj=new JSONObject(JSONObject.Type.OBJECT);
		tempObj.AddField("achievementId","1220482");
		tempObj.AddField("unlockParam","C_7");
		achievementsListJson.list.Add(tempObj);

		tempObj=new JSONObject(JSONObject.Type.OBJECT);
		tempObj.AddField("achievementId","1220512");
		tempObj.AddField("unlockParam","E_120");
		achievementsListJson.list.Add(tempObj);

		tempObj=new JSONObject(JSONObject.Type.OBJECT);
		tempObj.AddField("achievementId","1220522");
		tempObj.AddField("unlockParam","E_SCS");
		achievementsListJson.list.Add(tempObj);

		tempObj=new JSONObject(JSONObject.Type.OBJECT);
		tempObj.AddField("achievementId","1220542");
		tempObj.AddField("unlockParam","E_MMMM");
		achievementsListJson.list.Add(tempObj);


		achievementDataJson.AddField("AchivementData", achievementsListJson);
		achievementDataJson.AddField("CollectedCherries",0);
		achievementDataJson.AddField("CollectedPeanuts",0);
		
		Debug.Log(achievementDataJson.print());
		
		Debug.Log("init done");
		achievementsJsonString=achievementDataJson.print();
		
	}
		
}



/// <summary>
/// Plain holder for one parsed entry. The cherry check reads only entries whose unlockParam starts
/// with "C_".
/// </summary>
public class Achievements
{
	private string _unlockParam;
	public string unlockParam
	{
		get
		{
			return _unlockParam;
		}
		
		set
		{
			_unlockParam=value;
		}
	}

	private string _achievementId;
	public string achievementId
	{
		get
		{
			return _achievementId;
		}
		
		set
		{
			_achievementId=value;
		}
	}
}
