using UnityEngine;

/// <summary>
/// Attach this script to the pickup. Once the Carmella comes into the
/// proximity of the pick-up the OnPickUp event will be fired.
/// Note: Make sure that the script that handles the pickup timing and 
/// random generation are outside this script
/// </summary>
public class PickupController : MonoBehaviour
{
    /// <summary>
    /// Id of this pick-up
    /// </summary>
    public short pickUpId;

    private LevelManager lvlmanagerComp;

    public enum PickUpType:int
    {
        PICKUP_ESSENTIAL,
        PICKUP_OPTIONAL,
    }

    public PickUpType type;

    /// <summary>
    /// Value the pickup adds upon collection
    /// </summary>
    public int score=10;

    /// <summary>
    /// The particle emitter that will be triggered upon collection of pick-up
    /// </summary>
    public GameObject emitter;
    private GameObject emitterClone;

    private Vector3 emitterPos = new Vector3 ();

    void Start()
    {
        GameObject lvlMangObj = GameObject.Find ("LevelManager");
        if (null != lvlMangObj) {
			lvlmanagerComp = (LevelManager)lvlMangObj.GetComponent ("LevelManager");
		}

        if (null == lvlmanagerComp)
        {
            Debug.LogError ("Cannot find LevelManager. Wont be able to send pickup event");
        }

        // Throws when no LevelManager was found, since the error above does not stop execution.
        pickUpId = lvlmanagerComp.Register (type);

        if (null != emitter) {
            emitter.particleEmitter.emit = true;
            // The burst position is fixed at Start, so a pickup that moves afterwards still emits
            // at its start point; z of -1 draws it in front.
            emitterPos.x = transform.position.x;
            emitterPos.y = transform.position.y;
            emitterPos.z = -1.0f;
        }
    }

    public void OnPickUp()
    {
        if (null != emitter) {
            emitterClone = (GameObject)Instantiate(emitter, emitterPos, Quaternion.identity);
        }
        lvlmanagerComp.OnPickupCollected (type);
        // Deactivating the pickup, rather than destroying it, lets OnReset bring it back.
        gameObject.SetActiveRecursively(false);

    }
    /// <summary>
    /// Called on game end, reactivates the pick-up
    /// </summary>
    public void OnReset()
    {
        Destroy (emitterClone);
        gameObject.SetActiveRecursively (true);
    }
}
