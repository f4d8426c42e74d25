using UnityEngine;

/// <summary>
/// Hands its prefab to the player through AddItem, then removes itself.
/// </summary>
public class pickMeUp : MonoBehaviour {



    public GameObject prefabItem;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnTriggerEnter(Collider c)
    {
        if(c.gameObject.tag == "Player")
        {
            c.gameObject.SendMessage("AddItem", prefabItem);
            GameObject.Destroy(gameObject);
        }
    }
}
