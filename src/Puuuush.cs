/*
 * Lets a CharacterController shove non-kinematic rigidbodies horizontally at power times its move
 * direction.
 */
using UnityEngine;

public class Puuuush : MonoBehaviour {

	public float power = 2.0f;

	void OnControllerColliderHit(ControllerColliderHit hit)
	{
		Rigidbody body = hit.collider.attachedRigidbody;
		if (body == null || body.isKinematic)
		{
			return;
		}

		// Ignores clearly downward hits, such as landing on the body.
		if (hit.moveDirection.y < -0.3f)
		{
			return;
		}
		Vector3 pushDir = new Vector3(hit.moveDirection.x, 0.0f, hit.moveDirection.z);
		body.velocity = pushDir * power;
	}
}
