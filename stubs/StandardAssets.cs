// Stand-in for the two Standard Assets scripts that the game names: CharacterMotor (walks the CharacterController
// from the Horizontal and Vertical axes) and MouseLook_Old (turns about Y by the Mouse X axis).
using UnityEngine;

public class CharacterMotor : MonoBehaviour
{
    public class CharacterMotorMovement
    {
        public float maxForwardSpeed = 7;
    }

    public CharacterMotorMovement movement = new CharacterMotorMovement();
    float upwardSpeed;

    void Update()
    {
        var controller = GetComponent<CharacterController>();
        upwardSpeed -= 9.81f * Time.deltaTime;
        Vector3 walk = transform.rotation * new Vector3(Input.GetAxis("Horizontal"), 0, Input.GetAxis("Vertical")) * movement.maxForwardSpeed;
        controller.Move((walk + Vector3.up * upwardSpeed) * Time.deltaTime);
        if (controller.isGrounded)
            upwardSpeed = 0;
    }

    void SimulateJump(float speed)
    {
        upwardSpeed = speed;
    }
}

public class MouseLook_Old : MonoBehaviour
{
    public float sensitivityX = 15;

    void Update()
    {
        transform.Rotate(new Vector3(0, Input.GetAxis("Mouse X") * sensitivityX, 0));
    }
}
