/*
 * Shows the golden-collectible panel and increments its count, shown as "n/3" and read back from
 * the text itself.
 */
using UnityEngine;
using UnityEngine.UI;

public class UICounter : MonoBehaviour {

	private int numcounter;

	public void counter()
	{
		GameObject gUI = GameObject.FindGameObjectWithTag("UI");
		GameObject uiCollectible = gUI.transform.FindChild("GoldenCollectible").gameObject;
		uiCollectible.SetActive(true);

		Text text = uiCollectible.transform.GetComponentInChildren<Text>();

		if(text.text == string.Empty)
		{
			this.numcounter = 1;
		}
		else
		{
			Debug.Log(text.text.Substring(0,1));
			// Only the first character is parsed: "2/3" gives 2 and becomes "3/3", while an empty
			// text starts the count at 1.
			int.TryParse(text.text.Substring(0,1), out this.numcounter);
			this.numcounter++;
		}

		Debug.Log(numcounter);
		text.text = numcounter.ToString() + "/3";
	}
}
