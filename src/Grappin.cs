/*
 * A mouse-button release is latched in Update and consumed in FixedUpdate, where it casts a ray
 * from the player's camera. Hitting a WhiteMushroom hooks it, and each later physics step pulls
 * the hook's parent toward it until Space or StopHooked clears the hook. The parent is either the
 * player, moved through its CharacterController, or a PlatformMovable translated directly.
 * PlayerAttachToPlatform's flag decides which of the two may move.
 */
using UnityEngine;

public class Grappin : MonoBehaviour {

	public float grappinSpeedCharacter;
	public float Range;
	private Vector3 NewPosition;
	private GameObject ObjectCollided;
	private Transform trans;
	private GameObject particle;
    private Vector3 ImpactPoint;
    private GameObject ObjectHooked;
    private bool grappinIsActive;
    private bool released;

    
    void Awake()
    {
        trans = transform;
        particle = transform.GetChild(0).gameObject;
        grappinIsActive = false;
        ObjectHooked = null;
    }

    void Update()
    {
        // A release is kept until the next physics step, since a frame may run none; not while paused.
        released |= Input.GetMouseButtonUp(0) && Time.timeScale > 0;
    }

    void FixedUpdate()
    {
        if (Input.GetKey(KeyCode.Space) && ObjectHooked != null)
        {
            StopHooked();
        }

        // The latch is read and cleared together, so each release fires at most once.
        bool fire = released;
        released = false;
        // A release while already hooked falls to the else branch and keeps pulling toward the
        // current hook.
        if (fire && ObjectHooked == null)
        {
            grappinIsActive = true;
            GameObject CharacterPlayer = GameObject.FindGameObjectWithTag("Player");
            Camera myCamera = CharacterPlayer.GetComponentInChildren<Camera>();
            Ray ray = myCamera.ScreenPointToRay(Input.mousePosition);
            particle.transform.LookAt(transform.parent);
            RaycastHit hit;
            if (Physics.Raycast(ray, out hit, Range))
            {
                Attract(hit.transform.gameObject, hit.point);
            }
        }
        else
        {
            // grappinIsActive is set on every fire, even a miss, but pulling also needs a hooked
            // object; otherwise the particle effect is hidden.
            if (ObjectHooked != null && grappinIsActive)
            {
                Attract(ObjectHooked, ImpactPoint);
            }
            else
            {
                particle.SetActive(false);
            }
        }
    }

    public void StopHooked()
    {
        grappinIsActive = false;
        ImpactPoint = Vector3.zero;
        ObjectHooked = null;
        transform.GetComponent<AudioSource>().Stop();
    }

	void OnCollisionEnter(Collision col)
	{
		 ObjectCollided = col.gameObject;
		Debug.Log(col.gameObject.name);
	}

    void DoPropulse(GameObject obj, Vector3 ImpactPoint)
    {
		// The pull aims at the hooked object's pivot, not at the ImpactPoint passed in.
		Vector3 ImpactPointTrans = obj.transform.position;
		// The player moves only while PlayerAttachToPlatform reports the grapple as usable, that
		// is, when the player did not last touch a PlatformMovable; a platform moves only in the
		// opposite case.
		if (GameObject.FindGameObjectWithTag ("Player").GetComponentInParent<PlayerAttachToPlatform>().GrappinIsActive() && transform.parent.tag == "Player")
		{
			Vector3 target = ImpactPointTrans - transform.parent.position;
   			Quaternion rotation = Quaternion.LookRotation(target);
   			transform.parent.rotation = rotation;
			// Move applies grappinSpeedCharacter as a fixed distance per physics step, not scaled
			// by time.
			transform.GetComponentInParent<CharacterController>().Move(transform.parent.forward * grappinSpeedCharacter);
		}
		else if(transform.parent.tag == "PlatformMovable" && !GameObject.FindGameObjectWithTag("Player").GetComponentInParent<PlayerAttachToPlatform>().GrappinIsActive())
		{
			Vector3 target = ImpactPointTrans - transform.parent.position;
            Quaternion rotation = Quaternion.LookRotation(target);
            transform.parent.rotation = rotation;
			// Inside FixedUpdate, Time.deltaTime is the fixed step, so the platform advances one
			// unit per second of physics time.
			transform.parent.Translate(Vector3.forward * Time.deltaTime);
		}
    }

	void Attract(GameObject attractObject, Vector3 ImpactPoint)
	{
		// Any PlatformGrab hit starts moving, even though only WhiteMushroom objects can
		// be hooked.
		if(attractObject.tag == "PlatformGrab")
        {
            // After this call PlatformGrab keeps moving the platform each frame on its own.
            attractObject.GetComponent<PlatformGrab>().Movement();
        }

		if (attractObject.tag == "WhiteMushroom")
		{
            if (gameObject.GetComponent<AudioSource>() != null && !gameObject.GetComponent<AudioSource>().isPlaying)
            {
                gameObject.GetComponent<AudioSource>().Play();
            }
			ObjectHooked = attractObject;
            if(transform.parent.tag == "Player")
			{

                particle.SetActive(true);
            }
			DoPropulse (attractObject, ImpactPoint);
		}
	}
}
