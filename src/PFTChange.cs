/*
 * Switches the view between a first-person body and a man or woman third-person avatar. Position
 * and heading carry across, and the camera moves to the body now shown. One of the three objects
 * is expected to be active. ChangePlayer checks them in the order first, man, woman and does
 * nothing if none is active.
 */
using UnityEngine;

public class PFTChange : MonoBehaviour
{
    public GameObject firstPlayer, manPlayer, womanPlayer;
    public EasyJoystick rightJoystick;
    public GameObject myCamera;
    public void ChangePlayer()
    {
        UserData userData = UserData.Initialize();
        Debug.Log(userData.Sex);
        if(firstPlayer.activeSelf)//初始
        {
            // A Sex of "m" or empty picks the man, and any other value, null included, picks the
            // woman.
            if (userData.Sex == "m" || userData.Sex == string.Empty)
            {
                manPlayer.transform.position = firstPlayer.transform.position;
                // Only yaw is copied, so the avatar's pitch and roll are zero.
                manPlayer.transform.eulerAngles = new Vector3(0, firstPlayer.transform.eulerAngles.y, 0);
                firstPlayer.SetActive(false);
                manPlayer.SetActive(true);
                // The right stick is off while an avatar is shown and is turned back on when
                // returning to first person.
                rightJoystick.enable = false;
                // SetParent keeps the camera's world pose, so its local position and rotation are
                // set right after: 1.5 up and 3 back, facing the avatar's heading.
                myCamera.transform.SetParent(manPlayer.transform);
                myCamera.transform.localPosition = new Vector3(0, 1.5f, -3);
                myCamera.transform.eulerAngles = manPlayer.transform.eulerAngles;
            }
            else
            {
                womanPlayer.transform.position = firstPlayer.transform.position;
                womanPlayer.transform.eulerAngles = new Vector3(0, firstPlayer.transform.eulerAngles.y, 0);
                firstPlayer.SetActive(false);
                womanPlayer.SetActive(true);
                rightJoystick.enable = false;
                myCamera.transform.SetParent(womanPlayer.transform);
                myCamera.transform.localPosition = new Vector3(0, 1.5f, -3);
                myCamera.transform.eulerAngles = womanPlayer.transform.eulerAngles;
                Debug.Log(myCamera.transform.localPosition);
            }
        }
        else if (manPlayer.activeSelf)
        {
            firstPlayer.transform.position = manPlayer.transform.position;
            firstPlayer.transform.eulerAngles = manPlayer.transform.eulerAngles;
            // Clears any local rotation left on the first child before the body is shown again.
            firstPlayer.transform.GetChild(0).localEulerAngles = Vector3.zero;
            firstPlayer.SetActive(true);
            manPlayer.SetActive(false);
            rightJoystick.enable = true;
            myCamera.transform.SetParent(firstPlayer.transform);
            // The camera returns to 1.76 up at the body's origin. Its rotation is not set here, so
            // it keeps the world rotation it had behind the avatar.
            myCamera.transform.localPosition = new Vector3(0, 1.76f, 0);
        }
        else if (womanPlayer.activeSelf)
        {
            firstPlayer.transform.position = womanPlayer.transform.position;
            firstPlayer.transform.eulerAngles = womanPlayer.transform.eulerAngles;
            firstPlayer.transform.GetChild(0).localEulerAngles = Vector3.zero;
            firstPlayer.SetActive(true);
            womanPlayer.SetActive(false);
            rightJoystick.enable = true;
            myCamera.transform.SetParent(firstPlayer.transform);
            myCamera.transform.localPosition = new Vector3(0, 1.76f, 0);
        }
    }
}
