/*
 * A released click selects another player when it hits a collider tagged OtherPlayer while
 * UIHello.myTime is under 10. The player's userID goes into iD and the object into target.
 * isSelected clears 4 seconds after the last selection, or whenever target is more than 10 units
 * from the Player-tagged object.
 */
using UnityEngine;

public class SayHello : MonoBehaviour {

    float t = 4f;
    public static bool isSelected;
    public static long iD;
    GameObject target;

	// Use this for initialization
	void Start () {
        isSelected = false;
	}
	
	// Update is called once per frame
	void Update () {

        t -= Time.deltaTime;

        if (t <= 0)
        {
            isSelected = false;
        }

        if(UIHello.myTime<10 && Input.GetMouseButtonUp(0))
        {
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            RaycastHit hit;
            if (Physics.Raycast(ray, out hit))
            {
                if (hit.collider.tag == "OtherPlayer")
                {
                    isSelected = true;
                    t = 4f;
                    iD = hit.collider.gameObject.GetComponent<OtherUser>().userID;
                    target = hit.collider.gameObject;
                }
            }
        }
        if(target!=null && Vector3.Distance(target.transform.position, GameObject.FindGameObjectWithTag("Player").transform.position)>10)
        {
            isSelected = false;
        }
	}   
}
