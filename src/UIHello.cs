/*
 * Shows helloext for about ten seconds after HelloA sets myTime to 0, counting it back up each
 * frame. Selecting a player through SayHello.isSelected ends the count and hides it at once, and
 * SayHello only accepts clicks while the count runs.
 */
using UnityEngine;

public class UIHello : MonoBehaviour {

    public static float myTime;
    public GameObject helloext;

	// Use this for initialization
	void Start () {
        myTime = 10;
	}
	
	// Update is called once per frame
	void Update () {
        if(myTime<10)
        {
            if (!SayHello.isSelected)
            {
                helloext.SetActive(true);
            }
            else
            {
                myTime = 10f;
                helloext.SetActive(false);
            }
                myTime += Time.deltaTime;
        }
        else
        {
            helloext.SetActive(false);
            myTime = 10;
        }
	}

    public void HelloA()
    {
        myTime = 0;
    }
}
