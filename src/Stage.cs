/*
 * Serializable asset holding one stage's unlock flag, button id and optional-fruit count;
 * StoreStageData overwrites all three at once.
 */
using UnityEngine;


[System.Serializable]
public class Stage : ScriptableObject
{
	public string fileName = "StageFile";
	public string stageButtonId;			//same as stage name
	public bool isStageUnlocked = true;
	public int noOfOptionalFruitsCollectedInStage;
	
	public void StoreStageData(bool isUnlocked, int noOfOptionalFruitsCollected, string ButtonId)
	{
		isStageUnlocked = isUnlocked;
		stageButtonId = ButtonId;
		noOfOptionalFruitsCollectedInStage = noOfOptionalFruitsCollected;
	}
}
