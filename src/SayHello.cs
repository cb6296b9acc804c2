using UnityEngine;

/// <summary>
/// A click on an OtherPlayer selects it for 4 seconds. Selection is dropped at a distance over 10.
/// </summary>
public class SayHello : MonoBehaviour {

    float t = 4f;
    public static bool isTure;
    public static long iD;
    GameObject tar;

	// Use this for initialization
	void Start () {
        isTure = false;
	}
	
	// Update is called once per frame
	void Update () {

        t -= Time.deltaTime;

        if (t <= 0)
        {
            isTure = false;
        }

        // Clicks count only while UIHello's timer is running, meaning under 10.
        if(UIHello.myTime<10 && Input.GetMouseButtonUp(0))
        {
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            RaycastHit hit;
            if (Physics.Raycast(ray, out hit))
            {
                if (hit.collider.tag == "OtherPlayer")
                {
                    isTure = true;
                    // Each click on a player restarts the 4-second window.
                    t = 4f;
                    iD = hit.collider.gameObject.GetComponent<OtherUser>().userID;
                    tar = hit.collider.gameObject;
                }
            }
        }
        if(tar!=null && Vector3.Distance(tar.transform.position, GameObject.FindGameObjectWithTag("Player").transform.position)>10)
        {
            isTure = false;
        }
	}   
}
