/*
 * Drives the third-person avatar from the left joystick on each physics step. Stick y feeds the
 * animator and walks the avatar forward, and stick x turns the body.
 */
using UnityEngine;

public class PTMove : MonoBehaviour
{
    float speed;
    public EasyJoystick leftJoystick;
    CharacterController character;
    Animator animator;

    void Start()
    {
        character = GetComponent<CharacterController>();
        animator = GetComponent<Animator>();
    }


    void FixedUpdate()
    {
        if (PlayerPrefs.GetInt("fps") == 30)
            speed = 30;
        else if (PlayerPrefs.GetInt("fps") == 60)
            speed = 55;
        else if (PlayerPrefs.GetInt("fps") == 120)
            speed = 60;
        // The animator gets the raw y value, negative values included, while movement below needs
        // y above 0.1.
        animator.SetFloat("speed", leftJoystick.JoystickTouch.y);

        Vector3 forward = this.transform.TransformDirection(Vector3.forward);
      
        if (leftJoystick.JoystickTouch.y > 0.1f)
        {
            character.SimpleMove(forward * Time.deltaTime * leftJoystick.JoystickTouch.y * 100);
        }
        // Turning has no dead zone: any x turns the body by x degrees per step. So x = 0.5 with a
        // 0.02 s step is 25 degrees per second.
        if (leftJoystick.JoystickTouch.x > 0.0f)
        {
            transform.eulerAngles += new Vector3(0, leftJoystick.JoystickTouch.x, 0);
        }
        if (leftJoystick.JoystickTouch.x < -0.0f)
        {
            transform.eulerAngles += new Vector3(0, leftJoystick.JoystickTouch.x, 0);
        }


    }
}
