// Stand-in for the EasyTouch joystick: JoystickTouch is the stick's deflection (-1..1 on each axis),
// set by the host; a disabled joystick reads zero.
using UnityEngine;

public class EasyJoystick : MonoBehaviour
{
    Vector2 touch;
    public bool enable = true;

    public Vector2 JoystickTouch
    {
        get => enable ? touch : Vector2.zero;
        set => touch = value;
    }

    public override string ToString() => "EasyJoystick " + touch + (enable ? "" : " disabled");
}
