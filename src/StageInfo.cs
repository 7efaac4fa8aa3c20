/*
 * Records a finished stage's golden fruit result in the level data held by LevelDataHandler and
 * unlocks the following stage. Start must run first to find that handler and the LevelManager on
 * the same object. OnLevelBeaten matches the level by the second underscore-separated part of the
 * loaded scene name and the stage by the full scene name, then returns the next stage's ID or,
 * when none is set, the current scene name.
 */
using UnityEngine;

public class StageInfo : MonoBehaviour
{
	LevelManager levelManager;

	LevelDataHandler levelDataHandler;

	StageData currStage;

	StageData nextStage;

	GameObject levelDataHandlerRef;

	public bool isDebug = false;

	void Start()
	{
		levelDataHandlerRef = GameObject.Find("LevelDataHandler");
		if(null != levelDataHandlerRef )
		{
			levelDataHandler = levelDataHandlerRef.GetComponent("LevelDataHandler") as LevelDataHandler; 
		}
		levelManager = gameObject.GetComponent("LevelManager") as LevelManager;
	}

	public string OnLevelBeaten()
	{
		// A scene named "x_2_5" splits into "x", "2" and "5", so "2" is compared with each levelID
		// below.
		string[] tempStr = Application.loadedLevelName.Split('_');

		for(int j=0; j < levelDataHandler.levelDataList.Count; j++)
		{
			LevelData currLevel = (LevelData)levelDataHandler.levelDataList[j];

			if(isDebug)
			{
				Debug.LogError("the levelDataList count "+levelDataHandler.levelDataList.Count);
				Debug.LogError("the value of j : "+j + "levelID : "+currLevel.levelID);

			}
			if(currLevel.levelID == tempStr[1])
			{
				if(isDebug)
					Debug.LogError("StageDataList count : "+currLevel.stages.Count);

				for(int i = 0; i < currLevel.stages.Count; i++)
				{
					currStage = (StageData)currLevel.stages[i];
					if(isDebug)
						Debug.Log("stage id : "+currStage.stageID);
					if(Application.loadedLevelName == currStage.stageID)
					{
						if(isDebug)
							Debug.LogError("Correct stagedata found with stage id "+Application.loadedLevelName);
						// Only a result at least as good as the stored one is recorded: stored 2
						// and now 5 adds 3 to both the level and global totals and stores 5; an
						// equal result adds 0 but still completes the stage and unlocks the next.
						if(currStage.fruitsPicked <= levelManager.goldenFruitsCollected)
						{
							currLevel.fruitsPicked += levelManager.goldenFruitsCollected - currStage.fruitsPicked;
							StateManagerGame.totalGoldenFruitsCollected += levelManager.goldenFruitsCollected - currStage.fruitsPicked;
							if(!currLevel.isUnlocked)
							    currLevel.isUnlocked = true;
							currStage.fruitsPicked = levelManager.goldenFruitsCollected;
							currStage.isCompleted = true;
							// Index 9 is treated as the last stage; for any other index,
							// stages[i+1] has to exist.
							if (i != 9)
							{
								nextStage = (StageData)currLevel.stages[i+1];
								nextStage.isUnlocked = true;
							}
						}
					}
				}

			}
		}
		// nextStage is a field that this method never clears, so a stage set by an earlier call is
		// returned too.
		if(nextStage != null)
			return nextStage.stageID;
		else
			return Application.loadedLevelName;

	}
}
