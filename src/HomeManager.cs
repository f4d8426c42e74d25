/*
 * Runs the home menu: it scrolls the background texture sideways every frame and exposes button
 * handlers for play, quit and help.
 */
using UnityEngine;
using UnityEngine.UI;

public class HomeManager : MonoBehaviour {
 
	public GameObject background;
	private Material backgroundMaterial;
	public float speed = 1.0f;

	// Use this for initialization
	void Start () {
		backgroundMaterial = background.GetComponent<MeshRenderer> ().material;
		Cursor.visible = true;
	
	}
	
	// Update is called once per frame
	void Update () {
		backgroundMaterial.mainTextureOffset += new Vector2 (speed * Time.deltaTime, 0);
	 
	}
	public void ClickOnPlayButton()
	{
		UnityEngine.SceneManagement.SceneManager.LoadScene ("Cinematic");
	}
	public void ClickOnQuitButton()
	{ 
		Application.Quit ();
	}
	public void ClickOnHelpButton()
	{
		// Additive mode keeps the menu loaded beneath help, which HelpManager later unloads.
		UnityEngine.SceneManagement.SceneManager.LoadScene ("help", UnityEngine.SceneManagement.LoadSceneMode.Additive);
	}
}
