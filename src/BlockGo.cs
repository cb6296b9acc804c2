/*
 * Loads the scene whose name is held in the name field of this object's OtherBInfo component.
 */
using UnityEngine;

public class BlockGo : MonoBehaviour {

    public void GoToOther()
    {
        Application.LoadLevel(this.gameObject.GetComponent<OtherBInfo>().name);
    }
}
