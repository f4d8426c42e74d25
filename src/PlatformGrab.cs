/*
 * Once Movement is called, the object turns non-kinematic and moves forward along its own axis at
 * one unit per second every frame, until StopMovement makes it kinematic and halts it.
 */
using UnityEngine;

public class PlatformGrab : MonoBehaviour {

    private bool isMovable;
    private Vector3 direction;

    void Start()
    {
        isMovable = false;
    }

    void Update()
    {
        if(isMovable)
        {
            Movement();
        }
    }

    public void Movement()
    {
        isMovable = true;
        transform.GetComponent<Rigidbody>().isKinematic = false;
        transform.Translate(Vector3.forward * Time.deltaTime);
    }

    public void StopMovement()
    {
        transform.GetComponent<Rigidbody>().isKinematic = true;
        isMovable = false;
    }
}
