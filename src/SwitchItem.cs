/*
 * A right click moves the selection to the next player child that is not the camera. switchItem
 * deselects and hides the selected child, then selects and shows the next one it meets. Every
 * non-camera child needs a SharedVar.
 */
using UnityEngine;

public class SwitchItem : MonoBehaviour {

	bool next;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	    if(Input.GetMouseButtonDown(1))
        {
            switchItem();
            // If the selected child was the last one, the first pass ends with next still set, so
            // a second pass selects the first non-camera child. For example, with children camera,
            // A and B and B selected, pass one hides B and pass two shows A.
            if(next)
            {
                switchItem();
            }
        }
	}

    void switchItem()
    {
        GameObject player = GameObject.FindGameObjectWithTag("Player");

        int countChild = player.transform.childCount;
        Debug.Log(countChild);

        for (int i = 0; i < countChild; i++)
        {
            GameObject child = player.transform.GetChild(i).gameObject;
            if(child.tag != "MainCamera")
            {
                if(next)
                {
                    child.GetComponent<SharedVar>().isSelected = true;
                    child.SetActive(true);
                    next = false;
                    break;
                }
                if (child.GetComponent<SharedVar>().isSelected)
                {
                    child.GetComponent<SharedVar>().isSelected = false;
                    child.SetActive(false);
                    next = true;
                }
            }
        }
    }


}
