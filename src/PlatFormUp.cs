using UnityEngine;

/// <summary>
/// Opposite of PlatFormDown: nearly weightless while the player is on it, and a mass of 10 once
/// they leave.
/// </summary>
public class PlatFormUp : MonoBehaviour {

	public float PlayerMass = 0.001f;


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
            transform.GetComponent<Rigidbody>().mass = 10;
        }
    }

}
