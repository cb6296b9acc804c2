/*
 * Drives a first-person body from two on-screen joysticks on every physics step. The left stick
 * walks the body along its own forward and right axes through a CharacterController. The right
 * stick turns the body left and right and tilts the camera up and down within a limit.
 */
using UnityEngine;

public class PFMove : MonoBehaviour
{
    float speed;
    public EasyJoystick leftJoystick, rightJoystick;
    public GameObject myCamera;
    CharacterController character;

	void Start ()
    {
        // FixedUpdate relies on a CharacterController on this same object.
        character = GetComponent<CharacterController>();
	}


	void FixedUpdate ()
    {
        if (PlayerPrefs.GetInt("fps") == 30)
            speed = 30;
        else if (PlayerPrefs.GetInt("fps") == 60)
            speed = 55;
        else if (PlayerPrefs.GetInt("fps") == 120)
            speed = 60;

        Vector3 forward = this.transform.TransformDirection(Vector3.forward);
        Vector3 right = this.transform.TransformDirection(Vector3.right);


        // Each axis has a 0.1 dead zone and its own SimpleMove call. Inside FixedUpdate,
        // Time.deltaTime is the fixed step, so y = 0.5 with a 0.02 s step gives forward * 1.
        // Negative values move the body backward or left through the sign of the axis.
        if (leftJoystick.JoystickTouch.y > 0.1f)
        {
            Debug.Log(Time.deltaTime);
            Debug.Log("forward");
            character.SimpleMove(forward * Time.deltaTime * leftJoystick.JoystickTouch.y * 100);
        }
        if (leftJoystick.JoystickTouch.y < -0.1f)
        {
            character.SimpleMove(forward * Time.deltaTime * leftJoystick.JoystickTouch.y * 100);
        }
        if (leftJoystick.JoystickTouch.x > 0.1f)
        {
            character.SimpleMove(right * Time.deltaTime * leftJoystick.JoystickTouch.x * 100);
        }
        if (leftJoystick.JoystickTouch.x < -0.1f)
        {
            character.SimpleMove(right * Time.deltaTime * leftJoystick.JoystickTouch.x * 100);
        }

        //rightJoystick
        if (myCamera.transform.localRotation.x >= -0.45f)
        {           
            if (rightJoystick.JoystickTouch.y > 0.1f)
            {               
                myCamera.transform.Rotate(Vector3.left, rightJoystick.JoystickTouch.y * 0.5f);
            }
        }

        if (myCamera.transform.localRotation.x <= 0.45f)
        {
            if (rightJoystick.JoystickTouch.y < -0.1f)
            {                
                myCamera.transform.Rotate(Vector3.left, rightJoystick.JoystickTouch.y * 0.5f);
            }
        }      
        // Yaw turns the whole body, not just the camera, by half a degree per step for each unit
        // of stick.
        if(rightJoystick.JoystickTouch.x > 0.1f)
        {
            transform.eulerAngles += new Vector3(0, rightJoystick.JoystickTouch.x * 0.5f, 0);
        }
        if(rightJoystick.JoystickTouch.x < -0.1f)
        {
            transform.eulerAngles += new Vector3(0, rightJoystick.JoystickTouch.x * 0.5f, 0);
        }
	}   
}
