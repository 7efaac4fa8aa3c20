using UnityEngine;

// Used to dsmantelate a Touch into independent features in time
public class TouchInfo {
	/// <summary>
	/// Screen coordinates of the touch.
	/// </summary>
	public Vector2 touchPosition; // Position in X, Y on the screen
	public bool swipeComplete; // Define if swipe is complete
	/// <summary>
	/// Used to time how long a swipe takes.
	/// </summary>
	public float timeSwipeStarted; // Time when the swipe started
}
