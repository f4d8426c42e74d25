/*
 * Logs the name of each collider that enters this object's trigger.
 */
using UnityEngine;

public class BoncePlatform : MonoBehaviour {

	public float speed = 1000;

	void OnTriggerEnter(Collider other)
    {
        Debug.Log(other.transform.name);
    }




}
