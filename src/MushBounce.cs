using UnityEngine;

public class MushBounce : MonoBehaviour {
	
	public float bounciness;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public void OnTriggerEnter(Collider c)
	{
		// Replaces the whole velocity, cancelling fall speed; throws if the entering collider has
		// no Rigidbody.
		c.GetComponent<Rigidbody> ().velocity = Vector3.up * bounciness;
	}
}
