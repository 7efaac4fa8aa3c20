using UnityEngine;

/// <summary>
/// Shows a row of cutscene pages that slide left or right after swipes or buttons, then destroys
/// the pages and itself once done.
/// </summary>
public class CutsceneHandler : MonoBehaviour {
	
	// EPSILON value FOR VELOCITY, finer control of the player movement
	const float EPSILON = 0.001f;
	
	//! array of cut scenes 
	public GameObject[] cutScenes;
	
	
	//! object to be instantiated to let the user know swipes are allowed
	public GameObject swipe;
	public GameObject arrow;
	public GameObject textKeys;
	
	GameObject propmter;
	
	//! is playing a cut scene
	public bool playCutscene;
	
	//! is next page going to be played
	public bool nextPage;
	
	//! is prev page going to be played
	public bool prevPage;
	
	//! page number
	public int pageNumber;
			
	//! velocity of the cut scene scrolling
	Vector3 velocity = Vector3.zero;
	public float maxSpeed = 15f;
	
	//! acceleration
	public float acceleration = 3f;
	
	//! game object reference to the state manager
	GameObject stateManagerGameRef;
	
	//! state manager ref
	StateManagerGame stateManagerGame;
	
	//! target x location of the screen that need to be moved
	float targetX = 377 / 2;
	
	//! change vector when its either next page or prev page
	Vector3 changeX = Vector3.zero;
	
	///
	/// swipe controls for swiping
	public int swipeLength;
	
	public int swipeVariance;
	
	public float timeToSwipe;
	GUIText swipeText;
	
	//! per finger touch information
	TouchInfo[] touchInfoArray;
	
	int activeTouch = -1;
	
	// use for initialization
	void Awake() {
		
		// get the state manager reference
		stateManagerGameRef = GameObject.Find("StateManagerGame");
		
		if (null != stateManagerGameRef) {
			stateManagerGame = stateManagerGameRef.GetComponent("StateManagerGame") as StateManagerGame;
		
			// register this state
			if (null != stateManagerGame)
				stateManagerGame.Register("STATE_CUTSCENE", this.gameObject);
		}
	}
	
	// Use this for initialization
	void Start () {
		
		//are to control swipe
		swipeText = (GUIText) GetComponent(typeof(GUIText));
		
		// Indexed by fingerId, so only fingers 0 to 4 fit; Update limits the touch count to five
		// to match.
		touchInfoArray = new TouchInfo[5];
		
		changeX.z = -3f;
		changeX.y = 0f;
	}
	
	// Update is called once per frame
	void Update () {
	
		// Six or more touches are ignored to stay within the five slots of touchInfoArray.
		if (Input.touchCount > 0 && Input.touchCount < 6) {
			
			foreach(Touch t in Input.touches) {
				if (touchInfoArray[t.fingerId] == null)
					touchInfoArray[t.fingerId] = new TouchInfo();
				
				
				if (t.phase == TouchPhase.Began) {
					
					touchInfoArray[t.fingerId].touchPosition = t.position;
					touchInfoArray[t.fingerId].timeSwipeStarted = Time.time;
				}
				
				// Vertical drift beyond swipeVariance resets the start point, so mostly vertical
				// drags never count as swipes.
				if (t.position.y > (touchInfoArray[t.fingerId].touchPosition.y + swipeVariance)) {
					touchInfoArray[t.fingerId].touchPosition = t.position;
				}
				
				if (t.position.y < (touchInfoArray[t.fingerId].touchPosition.y - swipeVariance)) {
					touchInfoArray[t.fingerId].touchPosition = t.position;
				}
				
				// A rightward move of more than swipeLength goes back a page; a leftward move goes
				// forward.
				if (t.position.x > (touchInfoArray[t.fingerId].touchPosition.x + swipeLength)
					&& touchInfoArray[t.fingerId].swipeComplete == false && activeTouch == -1) {
						OnSwipeRight(t);
				}
				
				if (t.position.x < (touchInfoArray[t.fingerId].touchPosition.x - swipeLength)
					&& touchInfoArray[t.fingerId].swipeComplete == false  && activeTouch == -1) {
						OnSwipeLeft(t);
				}
				
				if (t.fingerId == activeTouch && t.phase == TouchPhase.Ended) {
					foreach(Touch t2 in Input.touches) {
						
						
						touchInfoArray[t.fingerId].touchPosition = t2.position;
					}
					touchInfoArray[t.fingerId].swipeComplete = false;
					activeTouch = -1;
				}
				
			} // foreach
		} // if
						
		
		
	}
	
	void SwipeComplete(string messageToShow, Touch touch) {
		if ( timeToSwipe == 0 ||
		( timeToSwipe > 0 && Time.time - touchInfoArray[touch.fingerId].timeSwipeStarted <= timeToSwipe ) ) {
			swipeText.text = messageToShow;
		}
	}
	
	void OnSwipeRight(Touch touch) {
		// if swipe where allowed in a specific time, the timeToSwipe is zero
		if (timeToSwipe == 0 || (timeToSwipe > 0 && (Time.time - touchInfoArray[touch.fingerId].timeSwipeStarted <= timeToSwipe))) {
			
			// A new page turn is ignored while one is still sliding.
			if (nextPage == false && prevPage == false) {
				// trigger the prev event	
				PrevPage();
			}
		}
	}
	
	void OnSwipeLeft(Touch touch) {
		
		// if swipe where allowed in a specific time, the timeToSwipe is zero
		if (timeToSwipe == 0 || (timeToSwipe > 0 && (Time.time - touchInfoArray[touch.fingerId].timeSwipeStarted <= timeToSwipe))) {
			
			if (nextPage == false && prevPage == false) {
				NextPage();
				
			}
		}
	}
	
	// called at every fixed time step
	void FixedUpdate () {
		if (playCutscene == true) {
						
			// An out-of-range page number stops all movement.
			if (pageNumber >= cutScenes.Length || pageNumber <= -1) {
				
				return;
			
			}
			if (prevPage == true)  {
			
			if (velocity.x < maxSpeed) {
				velocity.x += acceleration;
			}
			
			// targetX counts up from 0 to 188 while moving back, increasing each step by the
			// amount moved.
			if (targetX + 5.0f < 188) {
				for(int i = 0; i < cutScenes.Length; i++) {
					changeX = (velocity * Time.deltaTime);
					changeX.x += 0.5f;
					cutScenes[i].transform.Translate(changeX);
				}
				targetX += changeX.x;
			}
			else {
				
				for(int i = 0; i < cutScenes.Length; i++) {
				changeX.z = -3.0f;
							// Snaps every page into place with a 188-unit spacing less 0.5 per
							// slot, e.g. page i = pageNumber - 1 lands at x = 0 once the number is
							// decremented.
							changeX.x = ((i - pageNumber+1) * 188 ) -(i - pageNumber+1) * 0.5f;
					cutScenes[i].transform.position = changeX;
				}
				velocity = Vector3.zero;
				prevPage = false;
				pageNumber--;
			}
			}
			else if ( nextPage == true) {
				
			if (velocity.x < maxSpeed) {
				velocity.x += acceleration;
			}
			
			// Moving forward, targetX counts down from 188 toward 0.
			if (targetX - 5.0f > 0) {
				for(int i = 0; i < cutScenes.Length; i++) {
					changeX = (velocity * Time.deltaTime) * -1.0f;
					cutScenes[i].transform.Translate(changeX);
				}
				targetX += changeX.x;
			}
			else {
				
				for(int i = 0; i < cutScenes.Length; i++) {
				changeX.z = -3.0f;
							changeX.x = ((i - pageNumber-1) * 188 ) -(i - pageNumber-1) * 0.5f;
					cutScenes[i].transform.position = changeX;
				}
				velocity = Vector3.zero;
				nextPage = false;
				pageNumber++;
			}	
			}
		 }
		 else {
			
			// After playCutscene is cleared, the pages and the swipe prompt are destroyed, the
			// cutscene state is popped if current, and the component removes itself.
			if (null != cutScenes) {
				foreach(GameObject gameObject in cutScenes)
					Destroy(gameObject);
				cutScenes = null;
				Destroy(propmter);
				
				if (stateManagerGame.currGameState == "STATE_CUTSCENE")
					stateManagerGame.PopState();
				
				Destroy(this);
			}
		 }
			
	}
		
	/// <summary>
	/// Shows every page and the swipe prompt; this must run before FixedUpdate starts moving pages.
	/// </summary>
	public void SetUpCutscenes() {
		
		foreach(GameObject go in cutScenes) {
			go.SetActiveRecursively(true);	
		}
		
		propmter = (GameObject) Instantiate(swipe, new Vector3(0.0f, -50.31226f, -3.0f), Quaternion.identity);
		
		playCutscene = true;
		
	}

	void NextPage() {
		
		// Advancing from the last page ends the cutscene.
		if (pageNumber == cutScenes.Length - 1) {
				
				playCutscene = false;
			
					propmter.SetActiveRecursively(false);
				
		}
		else {
			
			targetX = 377/2;
				nextPage = true;
			propmter.SetActiveRecursively(false);
		}
	}
	
	void PrevPage() {
		// Page 0 has no previous page, so a back swipe there does nothing.
		if (pageNumber != 0) {
			targetX = 0;
			prevPage = true;
		} else {
			return;
		}
	}
}
