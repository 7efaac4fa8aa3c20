/*
 * One-shot setup component. On Start it points the UIButton on the same GameObject at the
 * ButtonManager component found in the scene, then destroys itself so the setup never runs again.
 */
using UnityEngine;

public class ButtonReferenceManager : MonoBehaviour {

    public const string INVALID = "INVALID_REFERENCE";
    public const string UIBUTTON_COMPONENT = "UIButton";

    public const string BUTTON_MANAGER = "ButtonManager";

    public string gmeObjectRef = INVALID;
    public References reference = References.ReferenceInvalid;

    public enum References : int
    {
        ReferenceButtonManager =0,

        ReferenceInvalid = 1,

    }


	// Use this for initialization
	void Start () {

        if (reference == References.ReferenceInvalid)
        {
            // ReferenceInvalid means there is nothing to wire, so the component just removes
            // itself.
            Destroy(this);
            return;
        }

        UIButton uiButton = this.gameObject.GetComponent(UIBUTTON_COMPONENT) as UIButton;
        if (null == uiButton)
        {
            Debug.LogError("UIButton not found!!");
            Destroy(this);
            return;
        }

        switch (reference)
        {
            case References.ReferenceButtonManager:
                {
                    // Find looks up the object by its name and GetComponent looks up the component
                    // by its type name, both "ButtonManager". The object must be active and
                    // present by that name when Start runs.
                    uiButton.scriptWithMethodToInvoke = GameObject.Find(ButtonReferenceManager.BUTTON_MANAGER).GetComponent(ButtonReferenceManager.BUTTON_MANAGER) as MonoBehaviour;
                    if(null == uiButton.scriptWithMethodToInvoke)
                    {
                        Debug.LogError("BUTTON_MANAGER not found!!");

                    }
                    break;
                }
            default:
                {
                    Debug.LogError("Invalid Reference");
                    break;
                }
        }

        // Reached on every path that does not return early, so the component is removed whether or
        // not the wiring succeeded.
        Destroy(this);
        return;
	}
}
