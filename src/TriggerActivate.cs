/*
 * A collectible: when the player enters, it plays the pickup sound on the player and sends
 * Triggered to ToActivate. It bumps the on-screen counter when a UICounter is on the same object,
 * then destroys itself.
 */
using UnityEngine;

public class TriggerActivate : MonoBehaviour {

	public GameObject ToActivate;
	public AudioClip pickupSound;
	UICounter counter;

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

            try
            {                                
                // A player without an AudioSource throws here; the catch logs it and carries on.
                c.gameObject.GetComponent<AudioSource>().PlayOneShot(this.pickupSound, 1F);
            }
            catch
            {
                Debug.Log("Pas d'audio");
            }


            ToActivate.gameObject.SendMessage("Triggered");
			if ((counter = transform.GetComponent<UICounter>()) != null)
			counter.counter();
            GameObject.Destroy(gameObject);
        }
    }


}
