using UnityEngine;

/// <summary>
/// Sets the CharacterMotor forward speed limit every physics step: velocitySprint while Left Shift
/// is held, otherwise 7.
/// </summary>
public class Sprint : MonoBehaviour {

    public float velocitySprint;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void FixedUpdate () {
	    if(Input.GetKey(KeyCode.LeftShift))
        {
            transform.GetComponent<CharacterMotor>().movement.maxForwardSpeed = velocitySprint;
        }
        else
        {
            transform.GetComponent<CharacterMotor>().movement.maxForwardSpeed = 7;
        }
	}
}
