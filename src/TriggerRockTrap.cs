using UnityEngine;

public class TriggerRockTrap : MonoBehaviour {

	public Vector3 force;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnTriggerEnter(Collider c)
    {
        // The Rigidbody is looked up among the children of this object's parent, so the rock must
        // be a sibling branch of the trigger.
        Rigidbody rb = gameObject.GetComponentInParent<Transform>().parent.GetComponentInChildren<Rigidbody>();

        // if the object is in the air, relative kinematic is activated (cf. resetItem())
        if (rb.isKinematic)
        {
            // A kinematic body ignores forces, so it is made dynamic before the push.
            rb.isKinematic = false;
        }

        // add a force to the object
        rb.AddForce(force, ForceMode.Impulse);
    }
}
