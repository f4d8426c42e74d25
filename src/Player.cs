/*
 * AddItem, reached through SendMessage from pickMeUp, spawns a copy of the given prefab as a child
 * at the player's position with identity world rotation; collisions are only logged.
 */
using UnityEngine;

public class Player : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	}

    void AddItem(GameObject item)
    {
        GameObject theItem  = Instantiate(item);
        theItem.transform.parent = this.gameObject.transform;
        theItem.transform.position = this.gameObject.transform.position;
        theItem.transform.rotation = Quaternion.identity;
    }

    void OnCollisionEnter(Collision c)
    {
        Debug.Log("Collision avec :" + c.gameObject.name);
    }
}
