/*
 * While the left mouse button is held, casts a ray from the player's camera through the mouse
 * position and pushes the first non-kinematic rigidbody it hits within Range. The first child is
 * shown as a particle effect only during the hold. The push runs in Update, so one impulse is
 * applied on every frame the button stays down.
 */
using UnityEngine;

public class AirBlower : MonoBehaviour {

    public float Force;
    public float Range;
    private GameObject particle;

	void Start () {
        particle = transform.GetChild(0).gameObject;
	}
	
	void Update () {
        if (Input.GetMouseButton(0))
        {
            GameObject CharacterPlayer = GameObject.FindGameObjectWithTag("Player");
            Camera myCamera = CharacterPlayer.GetComponentInChildren<Camera>();
            Ray ray = myCamera.ScreenPointToRay(Input.mousePosition);
            particle.transform.LookAt(transform.parent);
            particle.SetActive(true);
            RaycastHit hit;
            if (Physics.Raycast(ray, out hit, Range))
            {
                RepulseAction(hit.transform.gameObject, ray.direction);
            }
        }
        else
        {
            particle.SetActive(false);
        }
	}


    /// <summary>
    /// Turns the hit object to face this object's parent, then applies an impulse along the
    /// object's own backward axis, so the push points straight away from the parent.
    /// </summary>
    void RepulseAction(GameObject repulseObject, Vector3 direction)
    {
        // check if it is a rigidbody that is not kinematic
        Rigidbody rbody = repulseObject.GetComponent<Rigidbody>();
        if (rbody != null && !rbody.isKinematic)
        {
            Vector3 target = transform.parent.position - repulseObject.transform.position;
            Quaternion rotation = Quaternion.LookRotation(target);
            repulseObject.transform.rotation = rotation;

            // The impulse is Force itself, so lighter bodies move faster.
            rbody.AddForce(-repulseObject.transform.forward * Force, ForceMode.Impulse);
        }
    }
}
