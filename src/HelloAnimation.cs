/*
 * He sends a greeting from the current user to the player id in SayHello.iD and logs the reply. It
 * also sets HiUI.myTime to 5, which keeps HiUI's prompt hidden for five seconds.
 */
using UnityEngine;
using System.Collections;

public class HelloAnimation : MonoBehaviour {

	// Use this for initialization
	void Start () {
	    
	}
	
	// Update is called once per frame
	void Update () {
	    
	}

    public void He()
    {
        UserData userData = UserData.Initialize();
        StartCoroutine(startHello(UrlPath.SetHello + userData.UserId + "&receiveuserId=" + SayHello.iD + "&type=1"));
        HiUI.myTime = 5;
    }

    IEnumerator startHello(string url)
    {
        WWW www = new WWW(url);
        yield return www;
        Debug.Log(www.text);
    }
}
