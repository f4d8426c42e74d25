using UnityEngine;

/// <summary>
/// origPos and kinematic are declared but never set here.
/// </summary>
public class RockTrap : MonoBehaviour {

    private Vector3 origPos;
    private bool kinematic;

	// Use this for initialization
	void Start () {
        
	}
	
	// Update is called once per frame
	void Update () {
	}
}
