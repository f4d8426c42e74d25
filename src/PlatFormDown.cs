using UnityEngine;

/// <summary>
/// The platform gets the weight PlayerMass while the player stands on it and goes back to almost no
/// weight when they leave.
/// </summary>
public class PlatFormDown : MonoBehaviour {

	public float PlayerMass = 10;


	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	    
	}

	void OnTriggerEnter(Collider hit) {
      
        if (hit.tag == "Player" ) {
            transform.GetComponent<Rigidbody>().mass = PlayerMass;
        }
    }

    void OnTriggerExit(Collider hit) {

        if (hit.tag == "Player") {
            transform.GetComponent<Rigidbody>().mass = 0.0001f;
        }
    }

}
