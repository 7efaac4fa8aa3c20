/*
 * Each frame, places this object at the player's x, with y fixed at 58 and z at -1.
 */
using UnityEngine;

public class StalkerMotion : MonoBehaviour {
	
	/// <summary>
	/// y and z stay fixed; only x is updated.
	/// </summary>
	Vector3 currPos = new Vector3(0,58,-1f);
	GameObject player;
	
	// Use this for initialization
	void Start ()
	{
		player = GameObject.Find("Player");
		if(null == player)
		{
			Debug.LogError("No player found to stalk");
		}
	}
	
	void Update()
	{
		if(null != player)
		{
			currPos.x = player.transform.position.x;
			transform.position = currPos;
		}
	}
}
