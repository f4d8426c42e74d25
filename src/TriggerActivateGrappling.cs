/*
 * Gives the player the grappling hook: when the player enters, enables the player's child named
 * GrapplingHookWithoutMesh and the UI's ViewFinder. The object is not destroyed, so entering again
 * enables them again.
 */
using UnityEngine;

public class TriggerActivateGrappling : MonoBehaviour {

    public GameObject canvasViewFinder; 

    // Use this for initialization
    void Start () {
	
	}
	
    void Update () {
	}

    void OnTriggerEnter(Collider c)
    {
        if (c.gameObject.tag == "Player")
        {
            GameObject.FindGameObjectWithTag("Player").transform.FindChild("GrapplingHookWithoutMesh").gameObject.SetActive(true);
            GameObject UI = GameObject.FindGameObjectWithTag("UI");
            GameObject viewFinder = UI.transform.FindChild("ViewFinder").gameObject;
            viewFinder.SetActive(true);
            Debug.Log("take grappin");
        }
    }
}
