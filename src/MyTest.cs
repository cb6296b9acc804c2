/*
 * One second after Start, requests this user's line number for the current expo and stores the
 * linenumber value of the reply's userposition object, serialized back to JSON, in the static
 * myLine.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MyTest : MonoBehaviour
{
   
    public static string myLine;

    Dictionary<string, object> reply= new Dictionary<string, object>();
    Dictionary<string, object> userPosition = new Dictionary<string, object>();

    public void Start()
    {
        Invoke("Ha", 1);  
    }

    void Ha()
    {
        UserData _userData = UserData.Initialize();
        // UrlPath.LoinUrl is followed directly by the user id, then by the expoId and type=1
        // parameters.
        StartCoroutine(LoadLineNumber(UrlPath.LoinUrl + _userData.UserId + "&expoId=" + _userData.ExpoId+"&type=1"));
    }

    IEnumerator LoadLineNumber(string url)
    {
        WWW www = new WWW(url);
        yield return www;
        if (www.error != null) yield break;

        Debug.Log(www.text);
        reply = ToolFile.JsonDeserializeDics(www.text);
        // userposition is serialized and then parsed again to turn the nested object into its own
        // dictionary.
        userPosition = ToolFile.JsonDeserializeDics(ToolFile.JsonSerialize(reply["userposition"]));
        // A failed request, or a reply without userposition or linenumber (the indexer throws),
        // leaves myLine as it was.
        myLine = ToolFile.JsonSerialize(userPosition["linenumber"]);
    }
  
}
