/*
 * Sets the world rotation back to 90 degrees about X every frame, after all Update calls.
 */
using UnityEngine;

public class FixRotation : MonoBehaviour {

	Quaternion rot;

	void Start()
	{
		this.rot = Quaternion.Euler(90,0,0);
	}

	void LateUpdate () {

		this.gameObject.transform.rotation = this.rot;
	}

}
