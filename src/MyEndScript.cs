using UnityEngine;

public class MyEndScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	private void OnTriggerEnter(Collider c){
		// Only the player ends the level; other objects may pass through the goal.
		if (c.tag == "Player") {
			GameObject.Find ("GameManager").GetComponent<GameManager>().endGame();
		}
	}
}
