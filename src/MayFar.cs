/*
 * Steps the field of view of mapCamera's Camera up with Far or down with Near by 20, wrapping
 * between 30 and 110.
 */
using UnityEngine;

public class MayFar : MonoBehaviour {
    public GameObject mapCamera;

    public void Far()
    {
        // Equality is exact: from 30, Far gives 50, 70, 90, 110 and then 30 again, and Near walks
        // the same ladder backwards.
        if (mapCamera.GetComponent<Camera>().fieldOfView == 110)
        {
            mapCamera.GetComponent<Camera>().fieldOfView = 30;
        }
        else
        {
            mapCamera.GetComponent<Camera>().fieldOfView = mapCamera.GetComponent<Camera>().fieldOfView+20;
        }
    }


    public void Near()
    {
        if (mapCamera.GetComponent<Camera>().fieldOfView == 30)
        {
            mapCamera.GetComponent<Camera>().fieldOfView = 110;
        }
        else
        {
            mapCamera.GetComponent<Camera>().fieldOfView = mapCamera.GetComponent<Camera>().fieldOfView-20;
        }
    }
}
