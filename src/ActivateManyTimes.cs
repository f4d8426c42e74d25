using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class ActivateManyTimes : MonoBehaviour {

	public GameObject objectPop;

	public float GrowTime = 3;

	public int TimesToActivate = 3;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	/// <summary>
	/// Each call uses up one activation; the call that reaches zero spawns objectPop here and starts
	/// shrinking away.
	/// </summary>
	void Triggered()
	{
		this.TimesToActivate--;

		if( this.TimesToActivate == 0 )
		{
			if( this.objectPop )
			{
				GameObject theObject = Instantiate(this.objectPop);
				theObject.transform.position = this.gameObject.transform.position;
			}

			this.StartCoroutine("GrowDown");
		}
	}

	IEnumerator GrowDown()
	{
		// The starting scale is kept so that each axis shrinks linearly to zero over GrowTime
		// seconds, e.g. scale 3 with GrowTime 3 loses 1 per second.
		Vector3 diff = this.gameObject.transform.localScale;

		// Only z is tested, so the loop ends as soon as z reaches zero or below, whatever x and y
		// are.
		while(0f < this.gameObject.transform.localScale.z)
		{
			this.gameObject.transform.localScale -= (diff/this.GrowTime) * Time.deltaTime;

			yield return new WaitForEndOfFrame();
		}



		// Once shrinking ends, the collectible counter is emptied and hidden so that UICounter
		// starts again from 1.
		GameObject ui = GameObject.FindGameObjectWithTag("UI");
		GameObject uiCollectible = ui.transform.FindChild("GoldenCollectible").gameObject;

		uiCollectible.GetComponentInChildren<Text>().text = string.Empty;

		uiCollectible.SetActive(false);

		Destroy(this.gameObject);

		yield return new WaitForSeconds(0);
	}
}
