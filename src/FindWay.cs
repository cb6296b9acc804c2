/*
 * Each call flips the active state of this object's first child.
 */
using UnityEngine;

public class FindWay : MonoBehaviour {

    public void GetBuildingList()
    {
        this.transform.GetChild(0).gameObject.SetActive(!this.transform.GetChild(0).gameObject.activeSelf);
    }
}
