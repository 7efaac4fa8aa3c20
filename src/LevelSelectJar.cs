/*
 * Shows a golden-fruit count with the scene's "Pickup"-tagged objects, all hidden at start.
 */
using UnityEngine;

public class LevelSelectJar : MonoBehaviour {
	
	// Declaring Locals
	private GameObject[] goldenFruits;

	// Use this for initialization
	void Start () {
		goldenFruits = GameObject.FindGameObjectsWithTag("Pickup");
		foreach(GameObject goldenFruit in goldenFruits) {
			goldenFruit.SetActiveRecursively(false);
		}
	}
	
	/// <summary>
	/// Hides every fruit, then shows the first noOfFruits in FindGameObjectsWithTag order, so
	/// noOfFruits must not exceed that count.
	/// </summary>
	public void FillJar(int noOfFruits) {
		foreach(GameObject goldenFruit in goldenFruits) {
			goldenFruit.SetActiveRecursively(false);
		}
		for(int i=0; i<noOfFruits; i++) {
			goldenFruits[i].SetActiveRecursively(true);
		}
	}
}
