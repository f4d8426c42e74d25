using UnityEngine;
using UnityEngine.UI;

public class HelpManager : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		// Pause closes help by unloading its scene, leaving the title menu underneath.
		if (Input.GetButtonDown ("Pause"))
		{
			ClickOnQuitButton ();
		}
	}
	public void ClickOnQuitButton()
	{
		UnityEngine.SceneManagement.SceneManager.UnloadScene ("help");
	}
}
