/*
 * On Start, finds the "LevelManager" object by name and caches its LevelManager component, logging
 * an error if either is missing.
 */
using UnityEngine;

public class PickupManager : MonoBehaviour {

    private const string LEVEL_MANAGER = "LevelManager";
    private LevelManager levelManager;
    // Use this for initialization
    void Start()
    {

        GameObject lvlMangObj = GameObject.Find(LEVEL_MANAGER);

        if (null == lvlMangObj)
        {
            Debug.LogError("Level Manager Object not found");
        }

        // The error above is only logged, so execution reaches this line even when lvlMangObj is
        // null.
        levelManager = lvlMangObj.GetComponent(LEVEL_MANAGER) as LevelManager;
        if (null == levelManager)
        {
            Debug.LogError("Script not found");
        }

        Debug.Log("PickUp is about to register into Level manager");


    }

}
