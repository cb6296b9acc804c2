/*
 * Polls a server for greetings sent to the current user and shows the newest one in a message
 * panel. Start schedules GetH every 3 seconds after a 5 second delay, and GetH requests
 * UrlPath.GetHello plus the user id. ReceiveHello parses the reply's object list and finds the
 * scene object named after the last greeting's senduserId. It writes that user's name into a child
 * text of myText with an English or a Chinese line. last holds the line shown and is cleared every
 * 5 seconds in Update, so the same greeting can appear again. men holds the sender for HelloMen.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GetHello : MonoBehaviour {

    public string last = string.Empty;
    public GameObject myText;

    public static GameObject men;
    float t = 0;
    Dictionary<string, object> reply = new Dictionary<string, object>();
    List<object> greetings = new List<object>();

    // Use this for initialization
    void Start () {
        InvokeRepeating("GetH", 5f, 3);
	}
	
	// Update is called once per frame
	void Update () {
        t += Time.deltaTime;
        if (t >= 5f)
        {
            last = string.Empty;
            t = 0;
        }
	}

    void GetH()
    {
        UserData userData = UserData.Initialize();
        StartCoroutine(ReceiveHello(UrlPath.GetHello + userData.UserId));
    }

    IEnumerator ReceiveHello(string url)
    {
        UserData userData = UserData.Initialize();
        WWW www = new WWW(url);
        yield return www;
        // A failed request leaves the previous reply and the panel as they are until the next
        // poll.
        if (www.error != null) yield break;
        reply = ToolFile.JsonDeserializeDics(www.text);
        greetings = ToolFile.JsonDeserializeList(ToolFile.JsonSerialize(reply["object"]));
        // Only the final entry of the list is shown, and an empty list shows nothing.
        if(greetings.Count>0)
        {
            if(Internationalization.inter == "en")
            {
                // A line equal to last is skipped, so a repeat inside the 5 s window does not
                // reset the panel.
                if (last != GameObject.Find(ToolFile.JsonSerialize(ToolFile.JsonDeserializeDics(ToolFile.JsonSerialize(greetings[greetings.Count - 1]))["senduserId"])).GetComponent<OtherUser>().name + " just greeted you!")
                {
                    myText.transform.GetChild(1).GetChild(1).GetComponent<UnityEngine.UI.Text>().text = GameObject.Find(ToolFile.JsonSerialize(ToolFile.JsonDeserializeDics(ToolFile.JsonSerialize(greetings[greetings.Count - 1]))["senduserId"])).GetComponent<OtherUser>().name + " just greeted you!";
                    last = GameObject.Find(ToolFile.JsonSerialize(ToolFile.JsonDeserializeDics(ToolFile.JsonSerialize(greetings[greetings.Count - 1]))["senduserId"])).GetComponent<OtherUser>().name + " just greeted you!";
                    // Setting t to 0 restarts the DesMassage timer, which hides the panel again
                    // when it runs out.
                    myText.GetComponent<DesMassage>().t = 0;
                    men = GameObject.Find(ToolFile.JsonSerialize(ToolFile.JsonDeserializeDics(ToolFile.JsonSerialize(greetings[greetings.Count - 1]))["senduserId"]));
                    myText.gameObject.SetActive(true);
                }
            }
            else if (last != GameObject.Find(ToolFile.JsonSerialize(ToolFile.JsonDeserializeDics(ToolFile.JsonSerialize(greetings[greetings.Count - 1]))["senduserId"])).GetComponent<OtherUser>().name + "刚刚向您打招呼")
            {
                myText.gameObject.SetActive(true);
                string name = GameObject.Find(ToolFile.JsonSerialize(ToolFile.JsonDeserializeDics(ToolFile.JsonSerialize(greetings[greetings.Count - 1]))["senduserId"])).GetComponent<OtherUser>().name;
                myText.transform.GetChild(1).transform.GetChild(1).gameObject.GetComponent<UnityEngine.UI.Text>().text = name + "刚刚向您打招呼";
                last = GameObject.Find(ToolFile.JsonSerialize(ToolFile.JsonDeserializeDics(ToolFile.JsonSerialize(greetings[greetings.Count - 1]))["senduserId"])).GetComponent<OtherUser>().name + "刚刚向您打招呼";
                myText.GetComponent<DesMassage>().t = 0;
                men = GameObject.Find(ToolFile.JsonSerialize(ToolFile.JsonDeserializeDics(ToolFile.JsonSerialize(greetings[greetings.Count - 1]))["senduserId"]));
            }
        }
    }
}
