/*
 * On touching anything tagged DeadlyTrap, by collision or trigger, resets every DeadlyTrap object
 * that has a resettableItem, plays the death sound and moves this object to the active checkpoint.
 */
using UnityEngine;

public class Death : MonoBehaviour {

    public AudioClip deathSound;

	// Use this for initialization
	void Start () {
       
    }
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnCollisionEnter(Collision c)
    {
        if (c.gameObject.tag == "DeadlyTrap")
        {
            dead();
        }
    }

    void OnTriggerEnter(Collider c)
    {
        if (c.gameObject.tag == "DeadlyTrap")
        {
            dead();
        }
    }

    void dead()
    {
        foreach (GameObject g in GameObject.FindGameObjectsWithTag("DeadlyTrap"))
        {
            if(g.GetComponent<resettableItem>() != null)
            {
                g.GetComponent<resettableItem>().resetItem();
            }
        }

        gameObject.GetComponent<AudioSource>().PlayOneShot(deathSound, 1F);

        transform.position = getSpawnPos();
    }

    /// <summary>
    /// Returns the position of the first active checkpoint found; if none is active, it falls back
    /// to the world origin.
    /// </summary>
    static Vector3 getSpawnPos()
    {
        foreach(GameObject g in GameObject.FindGameObjectsWithTag("CheckPoint"))
        {
            if(g.GetComponent<CheckPoint>().currentlyActive)
            {
                return g.transform.position;
            }
        }

        return new Vector3(0, 0, 0);
    }
}
