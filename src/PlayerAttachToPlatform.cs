/*
 * Tracks what the player's CharacterController last touched: a PlatformMovable clears the grapple
 * flag read by Grappin and is remembered, and anything else sets the flag again. Landing on a
 * WhiteMushroom releases the player's hook and the remembered platform's hook, and touching a
 * PlatformGrab stops it.
 */
using UnityEngine;

public class PlayerAttachToPlatform : MonoBehaviour {

	private bool grappin;
	private GameObject platformMoving;

	// Use this for initialization
	void Start () {

		grappin = true;
		platformMoving = null;

	}
	
	void FixedUpdate () {
	}

	public bool GrappinIsActive()
	{
		return grappin;
	}

	void OnControllerColliderHit(ControllerColliderHit hit) {

		if (hit.gameObject.tag == "PlatformMovable" ) {
            grappin = false;
            platformMoving = hit.gameObject;
        }
		else {
			grappin = true;
		}

        if (hit.gameObject.tag == "WhiteMushroom")
        {
            GameObject.FindGameObjectWithTag("Player").GetComponentInChildren<Grappin>().StopHooked();
            // platformMoving stays set after leaving the platform, so the last platform touched is
            // released as well.
            if (platformMoving != null)
            {
                platformMoving.GetComponentInChildren<Grappin>().StopHooked();
            }
        }

        if(hit.gameObject.tag == "PlatformGrab")
        {
            hit.gameObject.GetComponent<PlatformGrab>().StopMovement();
        }
	}
}
