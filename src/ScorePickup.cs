using UnityEngine;

/* There is no functionality for this class.This script is present if required for furture use
 */
public class ScorePickup : MonoBehaviour {

    public int score = 10;

    private int GetScore()
    {
        return score;
    }
}
