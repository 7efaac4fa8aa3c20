/*
 * Shows an on-screen scrolling log. Any code assigns the static message string, and Update
 * compares it with the last value it saw. On a change, the text goes to the front of a history
 * trimmed to numberOfLines, and the whole history is written to a GUIText with the newest line at
 * the bottom. Awake creates the overlay object and SetPosition places it at one of nine screen
 * anchors. OnDisable destroys the overlay and OnEnable rebuilds it. Changes to anchorAt or
 * pixelOffset take effect on the next frame.
 */
using UnityEngine;
using System.Collections;

public class DebugStreamer : MonoBehaviour {

	public TextAnchor anchorAt=TextAnchor.LowerLeft;
	public int numberOfLines=5;
	public int pixelOffset=5;
	public bool showLineMovement=false;

	GameObject guiObj;
	GUIText guiTxt;
	/// <summary>
	/// Static so any script can post a line without a reference to this component. Posting the same
	/// text twice in a row adds only one entry, because only changes are detected.
	/// </summary>
	public static string message;
	TextAnchor _anchorAt;
	float _pixelOffset;
	bool _showLineMovement;
	string _message;
	ArrayList messageHistory = new ArrayList();
	int messageHistoryLength;
	string displayText;
	/// <summary>
	/// Spinner frames appended to each message when showLineMovement is on. patternIndex advances
	/// on every new message and wraps back to 0 after the fourth frame.
	/// </summary>
	string[] pattern = {"-", "\\", "|", "/"};
	int patternIndex;
	
	void Awake ()
	{
		/* Instantiate the object and add required components */
		guiObj = new GameObject("Debug Streamer");
		guiObj.AddComponent("GUIText");

		guiObj.transform.position = Vector3.zero;
		guiObj.transform.localScale = new Vector3 (0 , 0 , 1);
		guiObj.name = "Debug Streamer";
		guiTxt = guiObj.guiText;
		
		_anchorAt = anchorAt;
		// Copying the current message here means a message set before Awake is not shown until it
		// changes again.
		_message = message;
		SetPosition();
	}


	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
		// _pixelOffset starts at 0 and is not copied in Awake, so a nonzero pixelOffset makes the
		// first Update call SetPosition once more.
		if(_anchorAt != anchorAt || _pixelOffset != pixelOffset) {
			_anchorAt = anchorAt;
			_pixelOffset = pixelOffset;
			SetPosition();	
		}
		if(_message != message) {
			_message = message;
			if(showLineMovement) {
				messageHistory.Insert(0, message + "\t" + pattern[patternIndex]);
				messageHistoryLength = messageHistory.Count;
			}
			else {
				messageHistory.Insert(0, message);	
			}
			messageHistoryLength = messageHistory.Count;
			
			patternIndex++;
			patternIndex = (patternIndex >= 4) ? 0 : patternIndex;
			
			// Removes the oldest entries, which sit at the end of the list, until at most
			// numberOfLines remain. With 5 lines and a sixth message, the entry at index 5 is
			// dropped. A value of 0 or less empties the list.
			while(messageHistoryLength > numberOfLines)
			{
				messageHistory.RemoveAt(messageHistory.Count - 1);
				messageHistoryLength = messageHistory.Count;
			}
			
			displayText = string.Empty;
			// Index 0 is the newest entry, and each older entry is placed in front of the text
			// built so far. For the history [C, B, A] the result is "A\nB\nC".
			for(int i=0; i<messageHistory.Count; i++)
			{
				if(i == 0)
					displayText = messageHistory[i] as string;
				else
					displayText = (messageHistory[i] as string) + "\n" + displayText;
			}
			
			guiTxt.text = displayText;
		}
			
	}
	
	// The overlay that OnDisable destroys is made again when the component is enabled once more.
	void OnEnable()
	{
		if(null == guiObj)
			Awake();
	}
	
	/* Cleanup Code */
	public void OnDisable()
	{
		if(guiObj!=null) {
			DestroyImmediate(guiObj.gameObject);
		}
	}
	
	/// <summary>
	/// Puts the object at a viewport corner, edge midpoint or centre, using 0, 0.5 or 1 on each
	/// axis, and points pixelOffset inward from that edge. Centred axes get no offset. For
	/// UpperRight with an offset of 5, the text sits at (1,1) shifted by (-5,-5).
	/// </summary>
	public void SetPosition() 
	{
		switch (anchorAt) {
			case TextAnchor.UpperLeft:
				guiObj.transform.position = new Vector3 (0,1,0);
				guiTxt.anchor = anchorAt;
				guiTxt.alignment = TextAlignment.Left;
				guiTxt.pixelOffset = new Vector2 (pixelOffset,-pixelOffset);
				break;
			case TextAnchor.UpperCenter:
				guiObj.transform.position = new Vector3 (0.5f,1,0);
				guiTxt.anchor = anchorAt;
				guiTxt.alignment = TextAlignment.Center;
				guiTxt.pixelOffset = new Vector2(0, -pixelOffset);
				break;
			case TextAnchor.UpperRight:
				guiObj.transform.position = new Vector3 (1,1,0);
				guiTxt.anchor = anchorAt;
				guiTxt.alignment = TextAlignment.Right;
				guiTxt.pixelOffset = new Vector2(-pixelOffset, -pixelOffset);
				break;
			case TextAnchor.MiddleLeft:
				guiObj.transform.position = new Vector3 (0,0.5f,0);
				guiTxt.anchor = anchorAt;
				guiTxt.alignment = TextAlignment.Left;
				guiTxt.pixelOffset = new Vector2 (pixelOffset, 0);
				break;
			case TextAnchor.MiddleCenter:
				guiObj.transform.position = new Vector3 (0.5f,0.5f,0);
				guiTxt.anchor = anchorAt;
				guiTxt.alignment = TextAlignment.Center;
				guiTxt.pixelOffset = new Vector2(0,0);
				break;
			case TextAnchor.MiddleRight:
				guiObj.transform.position = new Vector3 (1,0.5f,0);
				guiTxt.anchor = anchorAt;
				guiTxt.alignment = TextAlignment.Right;
				guiTxt.pixelOffset = new Vector2(-pixelOffset,0);
				break;
			case TextAnchor.LowerLeft:
				guiObj.transform.position = new Vector3 (0,0,0);
				guiTxt.anchor = anchorAt;
				guiTxt.alignment = TextAlignment.Left;
				guiTxt.pixelOffset = new Vector2(pixelOffset,pixelOffset);
				break;
			case TextAnchor.LowerCenter:
				guiObj.transform.position = new Vector3 (0.5f,0,0);
				guiTxt.anchor = anchorAt;
				guiTxt.alignment = TextAlignment.Center;
				guiTxt.pixelOffset = new Vector2(0,pixelOffset);
				break;
			case TextAnchor.LowerRight:
				guiObj.transform.position = new Vector3 (1,0,0);
				guiTxt.anchor = anchorAt;
				guiTxt.alignment = TextAlignment.Right;
				guiTxt.pixelOffset = new Vector2(-pixelOffset,pixelOffset);
				break;
		}
	}
}
