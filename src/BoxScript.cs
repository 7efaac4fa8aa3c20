/*
 * A box that can be broken, hides its lid and plays its sprite animation, then replaces itself
 * with a clone of one prefab from spawnThis. Start picks the prefab and places a lid clone above
 * the box. OnBreak starts the animation, and Update waits for it to end before it spawns the clone
 * and deactivates the box. OnReset destroys the clone, picks again and reactivates the box and
 * lid. AssignGolden can change the pick at any time before the box breaks.
 */
using UnityEngine;

public class BoxScript : EntityMotion
{
	const string NAME_SNAKE = "Snake";
	const string NAME_MUSHROOM = "Mushroom";
	
	/// <summary>
	/// Index into spawnThis of the prefab that Spawn clones; ChooseObjectToSpawn or AssignGolden
	/// sets it.
	/// </summary>
	int indexToSpawnAt;
	/// <summary>
	/// Spawn may raise y for a mushroom, then restores this value from the box position so the
	/// offset never adds up over resets.
	/// </summary>
	Vector3 spawnPos = Vector3.zero;
	public GameObject[] spawnThis;
	GameObject cloneSpawn;
	
	public GameObject preemptThis;
	public GameObject platformRef;
	
	public GameObject boxTop;
	GameObject cloneTop;
	
	bool isAnimPlaying = false;
	
	public string spawnName;
	PackedSprite boxSprite;
	
	SnakeMotion snakeMotion;
	string colliderTag;
	
	void Awake()
	{
		if(null == spawnThis)
			Debug.LogError("no object to spawn");
		boxSprite = gameObject.GetComponent("PackedSprite") as PackedSprite;
		
	}
	// Use this for initialization
	void Start () {
		ChooseObjectToSpawn();
		
		spawnPos = gameObject.transform.position;
		
		if(null != boxTop)
		{
			// The lid sits 5 units above the box centre at z = -1.
			Vector3 topPos = new Vector3(gameObject.transform.position.x, gameObject.transform.position.y+5, -1);
			cloneTop = Instantiate(boxTop, topPos, Quaternion.identity) as GameObject;
			cloneTop.name = boxTop.name;
		}
		
	}
	
	// Update is called once per frame
	void Update () {
		// Only OnBreak sets this flag, so the spawn happens once per break; deactivating the box
		// afterwards also stops its Update calls.
		if(isAnimPlaying)
		{
			if(!boxSprite.IsAnimating())
			{
				Spawn();
				isAnimPlaying = false;
				gameObject.SetActiveRecursively(false);
			}
		}
	}
	
	public void OnBreak()
	{
		boxSprite.PlayAnim(0);
		isAnimPlaying = true;
		if(null != cloneTop)
			cloneTop.SetActiveRecursively(false);
		
	}
	
	void ChooseObjectToSpawn()
	{
		if(null == preemptThis)
		{
			// The int overload of Random.Range excludes the upper bound, so the index is
			// 0..Length-1; an empty array makes the next line throw.
			indexToSpawnAt = Random.Range(0, spawnThis.Length);
			if(spawnThis[indexToSpawnAt].name == NAME_SNAKE)
			{
				if(null == platformRef)
				{
					// A snake needs a platform to walk on, so without platformRef the pick is
					// redrawn while any entry is not a snake; with only snakes the pick stays.
					for(int i = 0; i < spawnThis.Length; ++i)
					{
						if(spawnThis[i].name != NAME_SNAKE)
						{
							ChooseObjectToSpawn();
							return;
						}
					}
				}
			}
			
		}
		else
		{
			// This writes preemptThis into entry 0 of the array itself, so the first prefab entry
			// is replaced for every later pick as well.
			indexToSpawnAt = 0;
			spawnThis[indexToSpawnAt] = preemptThis;
		}
	}
	
	public override void OnReset()
	{
		boxSprite.StopAnim();
		isAnimPlaying = false;
		Destroy(cloneSpawn);
		ChooseObjectToSpawn();
		gameObject.SetActiveRecursively(true);
		if(null != cloneTop)
			cloneTop.SetActiveRecursively(true);
		
	}
	
	public void AssignGolden()
	{
		for(int i = 0; i < spawnThis.Length; ++i)
		{
			// There is no break, so the last entry named "GoldenFruit" wins; with no such entry
			// the current pick stays.
			if(spawnThis[i].name == "GoldenFruit")
				indexToSpawnAt = i;
		}
		
	}
	
	public float GetExtremeXRight()
	{
		// Adds half the sprite width to the centre: x = 10 with width 8 gives 14 here and 6 on the
		// left.
		return gameObject.transform.position.x + boxSprite.width*0.5f;
		
	}
	
	public float GetExtremeXLeft()
	{
		return gameObject.transform.position.x - boxSprite.width*0.5f;
	}
	
	void Spawn()
	{
		if(spawnThis[indexToSpawnAt].name == NAME_MUSHROOM)
		{
			spawnPos.y+= 5.5f;
		}
		
		cloneSpawn = Instantiate(spawnThis[indexToSpawnAt], spawnPos, Quaternion.identity) as GameObject;
		spawnPos = gameObject.transform.position;
		cloneSpawn.name = spawnThis[indexToSpawnAt].name;
		if(cloneSpawn.name == NAME_SNAKE)
		{
			snakeMotion = cloneSpawn.GetComponent("SnakeMotion") as SnakeMotion;
			if(null != snakeMotion)
			{
				
				// The snake gets the box's platformRef, which can be null when spawnThis holds
				// only snakes.
				snakeMotion.platform = platformRef;
			}
		}
	}
	
}
