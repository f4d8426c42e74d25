/*
 * Holds an object small and without collision until Triggered runs, then grows it back. Start
 * saves the scene scale, shrinks the object and disables its own and its children's box and
 * capsule colliders. The GrowUP coroutine restores both, so Start must run first.
 */
using UnityEngine;
using System.Collections;

public class GrowUp : MonoBehaviour
{

	public float GrowTime = 1;
	public Vector3 LittleScale = new Vector3(0, 0, 0);

	Vector3 scale;
	private BoxCollider[] boxColliders;
	private CapsuleCollider[] capsuleColliders;


	// Use this for initialization
	void Start()
	{
		scale = this.gameObject.transform.localScale;

		// An x of zero selects flattening only z to 0.1 instead.
		if(LittleScale.x != 0)
		{
			this.gameObject.transform.localScale = LittleScale;
		}
		else
		{
			this.gameObject.transform.localScale = new Vector3(this.gameObject.transform.localScale.x, this.gameObject.transform.localScale.y, .1f);
		}
		boxColliders = this.gameObject.GetComponentsInChildren<BoxCollider>();
		foreach (Collider c in boxColliders)
		{
			c.enabled = false;
		}

		capsuleColliders = this.gameObject.GetComponentsInChildren<CapsuleCollider>();
		foreach (Collider c in capsuleColliders)
		{
			c.enabled = false;
		}
	}

	// Update is called once per frame
	void Update()
	{

	}

	void Triggered()
	{
		StartCoroutine ("GrowUP");
	}

	IEnumerator GrowUP()
	{

		Vector3 diff = scale - this.gameObject.transform.localScale;

		// Only z is tested. For example, z growing from 0.1 to 1 with GrowTime 2 rises 0.45 per
		// second, taking about two seconds.
		while (scale.z > this.gameObject.transform.localScale.z)
		{
			this.gameObject.transform.localScale += (diff / GrowTime) * Time.deltaTime;

			yield return new WaitForEndOfFrame ();
		}
		foreach (Collider c in boxColliders)
		{
			c.enabled = true;
		}

		foreach (Collider c in capsuleColliders)
		{
			c.enabled = true;
		}
		yield return new WaitForSeconds(0);
	}
}
