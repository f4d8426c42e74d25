/*
 * Marks a respawn point: when the player enters its trigger, it asks the object named GameManager
 * to make it the active checkpoint, and the vortex particles are recoloured to show the state.
 * Death and TrapVortex read currentlyActive to choose where to respawn.
 */
using UnityEngine;

public class CheckPoint : MonoBehaviour {

	public bool currentlyActive;
	public Color ActiveVortexColor;
	public Color DeactiveVortexColor;

	public ParticleSystem colorVortex;
    public AudioClip activateSound;

    public Vector3 rotationArrived = Vector3.zero;
      
	GameObject GameManager;

	// Use this for initialization
	void Start () {
        GameManager = GameObject.Find("GameManager");

		if(this.currentlyActive)
		{
			this.colorVortex.startColor = this.ActiveVortexColor;
		}
	}

    public void ActiveCheckPoint()
    {
        gameObject.GetComponent<AudioSource>().PlayOneShot(activateSound, 1F);

        currentlyActive = true;
		this.colorVortex.startColor = this.ActiveVortexColor;
    }

    public void DeactiveCheckPoint()
    {
        currentlyActive = false;
		this.colorVortex.startColor = this.DeactiveVortexColor;
    }

    void OnTriggerEnter(Collider c)
    {
        if (c.gameObject.tag == "Player")
        {
			if(!this.currentlyActive)
			{
            	// Sent only while this checkpoint is inactive, so re-entering the active one does
            	// not replay its sound.
            	GameManager.SendMessage("changeCheckPoint", this);
			}
        }
    }
}
