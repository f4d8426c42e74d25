/*
 * Adds up scaled time from Start and loads the "game" scene once it exceeds TimeCinematic seconds,
 * or sooner if GoGame is called directly.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class CinematicManager : MonoBehaviour {

	float _time;

	public float TimeCinematic = 65;

	void Start () 
	{
		this._time = 0;
	}

	void Update () 
	{
		this._time += Time.deltaTime;

		if( this._time > this.TimeCinematic )
		{
			this.GoGame();
		}
	}

	public void GoGame()
	{
		SceneManager.LoadScene("game");
	}
}
