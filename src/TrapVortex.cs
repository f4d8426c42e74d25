/*
 * When the player enters this trigger, disables its mouse look and controller and fades the
 * BlackScreen image in. It then moves the player to the active checkpoint with that checkpoint's
 * arrival rotation, or to the origin if none is active. Finally it fades back out and re-enables
 * control. The coroutines run in sequence, so the teleport happens only while the screen is black.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

public class TrapVortex : MonoBehaviour {


    Image img;
    public float timeDisapear = 1;
    public float timeAppear = 1;


	// Use this for initialization
	void Start () {
	
	}

    void Awake()
    {
    }
    
    void OnTriggerEnter(Collider c)
    {
        if (c.gameObject.tag == "Player")
        {
            this.img = GameObject.Find("BlackScreen").GetComponent<Image>();
            this.StartCoroutine("GoRespawn", c.gameObject);   
        }
    }

    IEnumerator GoRespawn(GameObject g)
    {
        g.GetComponent<MouseLook_Old>().enabled = false;
        // Disabling the controller also stops the player from moving during the fade.
        g.GetComponent<CharacterController>().enabled = false;

        // A missing AudioSource throws here and is ignored, so the respawn goes on silently.
        try
        {
            this.gameObject.GetComponent<AudioSource>().Play();
            
        }
        catch
        {
            
        }

        // Yielding a nested coroutine waits for it to finish, here timeAppear seconds after the
        // fade starts.
        yield return this.StartCoroutine("LoadBlackScreen");

        GameObject checkpoint = getSpawnCheckPoint();

        if (checkpoint != null)
        {
            g.transform.position = checkpoint.transform.position;
            g.transform.rotation = Quaternion.Euler(checkpoint.GetComponent<CheckPoint>().rotationArrived);
        }
        else
        {
            g.transform.position = Vector3.zero;
        }

        

        yield return this.StartCoroutine("UnloadBlackScreen");

        g.GetComponent<MouseLook_Old>().enabled = true;
        g.GetComponent<CharacterController>().enabled = true;

    }

    IEnumerator LoadBlackScreen()
    {
        // The false argument makes the fade follow scaled time, like the WaitForSeconds after it,
        // so pausing freezes both.
        this.img.CrossFadeAlpha(1, this.timeAppear, false);
        yield return new WaitForSeconds(this.timeAppear);
    }

    IEnumerator UnloadBlackScreen()
    {
        this.img.CrossFadeAlpha(0, this.timeDisapear, false);
        yield return new WaitForSeconds(this.timeDisapear);
    }

    /// <summary>
    /// Returns the first active checkpoint found and plays its sound as a side effect; a missing
    /// AudioSource is ignored.
    /// </summary>
    static GameObject getSpawnCheckPoint()
    {
        foreach (GameObject checkpoint in GameObject.FindGameObjectsWithTag("CheckPoint"))
        {
            if (checkpoint.GetComponent<CheckPoint>().currentlyActive)
            {

                try
                {
                    checkpoint.GetComponent<AudioSource>().Play();

                }
                catch
                {

                }

                return checkpoint;
            }
        }
        return null;
    }
}
