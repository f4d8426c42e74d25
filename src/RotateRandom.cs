using UnityEngine;

public class RotateRandom : MonoBehaviour {
	
	public Vector3 rotateDegreesPerSecond;
	private Vector3 rotateDegrees;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		// Each axis picks a fresh random rate every frame, from zero to its maximum, giving
		// jittery spin; a negative maximum spins the other way.
		rotateDegrees = new Vector3 (Random.Range(0.0f, rotateDegreesPerSecond.x), Random.Range(0.0f, rotateDegreesPerSecond.y), Random.Range(0.0f, rotateDegreesPerSecond.z));
		transform.Rotate(rotateDegrees * Time.deltaTime);
	}
}
