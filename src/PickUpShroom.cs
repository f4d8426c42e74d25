using UnityEngine;

public class PickUpShroom : MonoBehaviour {
	
	public int points = 1;
	GameObject gameManager;

	// Use this for initialization
	void Start () {
		gameManager = GameObject.Find ("GameManager");
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	private void OnTriggerEnter(Collider c)
	{
		if (c.gameObject.tag == "Player")
		{
			AudioSource.PlayClipAtPoint(GetComponent<AudioSource>().clip, transform.position);
			// Sends before destroying, as the destroyed object can no longer send anything.
			gameManager.SendMessage ("PickShroom", points);
			Destroy (gameObject);

		}
	}
}
