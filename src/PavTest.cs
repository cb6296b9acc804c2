using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PavTest : MonoBehaviour
{
    Dictionary<string, object> others = new Dictionary<string, object>();
    Dictionary<string, object> ha = new Dictionary<string, object>();
    public static string myLine;
    /// <summary>
    /// Requests this visitor's entry and, once the reply arrives, stores its "linenumber" as JSON
    /// text in myLine.
    /// </summary>
    public void Ha()
    {
        UserData userData = UserData.Initialize();
        StartCoroutine(Six(UrlPath.LoinUrl + userData.UserId + "&expoId=" + userData.ExpoId + "&type=2"));
    }

    IEnumerator Six(string url)
    {
        WWW www = new WWW(url);
        yield return www;
        others = ToolFile.JsonDeserializeDics(www.text);
        // Throws if the reply has no "userposition" key.
        ha = ToolFile.JsonDeserializeDics(ToolFile.JsonSerialize(others["userposition"]));
        myLine = ToolFile.JsonSerialize(ha["linenumber"]);
    }
}
