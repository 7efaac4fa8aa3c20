/*
 * Holds the five top-level game settings and turns them into a JSONObject whose keys match those
 * FileHandler reads back. The default constructor leaves lastPlayedStage null and isLite true; the
 * other constructor and Initialize set all five fields together.
 */
using System;
using UnityEngine;

public class GameData
{
	//stage number of last played stage
	public string lastPlayedStage;

	//name of the player entered during installation
	public string playerName;

	public string facebookText;
	
	public string twitterText;

	public bool isLite;

	public GameData()
	{
		lastPlayedStage = null;
		playerName = string.Empty;
		facebookText = string.Empty;
		twitterText = string.Empty;
		isLite = true;
	}

	public GameData(string lastPlayedStage, string playerName, string facebookText, string twitterText, bool isLite)
	{
		Initialize(lastPlayedStage, playerName, facebookText, twitterText, isLite);
	}

	public void Initialize(string lastPlayedStage, string playerName, string facebookText, string twitterText, bool isLite)
	{
		this.lastPlayedStage = lastPlayedStage;
		this.playerName = playerName;
		this.facebookText = facebookText;
		this.twitterText = twitterText;
		this.isLite = isLite;
	}

	public JSONObject Save()
	{
		// These key strings must equal the ones FileHandler.AccessGameData compares against, or
		// loaded values silently stay at their defaults.
		JSONObject obj = new JSONObject(JSONObject.Type.OBJECT);
		obj.AddField("playerName",playerName);
		obj.AddField("isLite",isLite);
		obj.AddField("lastPlayedStage",lastPlayedStage);
		obj.AddField("facebookText",facebookText);
		obj.AddField("twitterText",twitterText);

		return obj;
	}
}
