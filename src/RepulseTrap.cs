using UnityEngine;

/// <summary>
/// Every physics step an object stays inside, it is sent SimulateJump with Speed; direction is not
/// used.
/// </summary>
public class RepulseTrap : MonoBehaviour {

	public Vector3 direction;
	public float Speed = 5;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnTriggerEnter(Collider other)
    {
		// SendMessage needs a receiver by default, so anything entering must have a SimulateJump
		// method.
		other.gameObject.SendMessage("SimulateJump", Speed);
	}

	void OnTriggerStay(Collider other)
	{
		other.gameObject.SendMessage("SimulateJump", Speed);
	}
	 

    void RepulseAction(GameObject repulseObject, Vector3 direction)
    {
        
    }
}
