/*
 * Records the object's start position and kinematic state; resetItem, which Death calls on
 * DeadlyTrap objects, clears the velocities and restores both. TriggerRockTrap turns kinematic off
 * to launch the object, so restoring the flag rearms the trap.
 */
using UnityEngine;

public class resettableItem : MonoBehaviour {

    private Vector3 origPos;
    private bool kinematic;

	// Use this for initialization
	void Start () {
        origPos = transform.position;
        kinematic = gameObject.GetComponent<Rigidbody>().isKinematic;
    }

    public void resetItem()
    {
        gameObject.GetComponent<Rigidbody>().AddForce(Vector3.zero, ForceMode.Impulse);
        gameObject.GetComponent<Rigidbody>().AddForce(Vector3.zero, ForceMode.Impulse);
        gameObject.GetComponent<Rigidbody>().velocity = Vector3.zero;
        gameObject.GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
        transform.position = origPos;
        gameObject.GetComponent<Rigidbody>().isKinematic = kinematic;
    }
}
