/*
 * Requests this user's record for the current expo and keeps its line number in the static myLine.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PavTest : MonoBehaviour
{
    Dictionary<string, object> reply = new Dictionary<string, object>();
    Dictionary<string, object> userPosition = new Dictionary<string, object>();
    public static string myLine;
    public void Ha()
    {
        UserData userData = UserData.Initialize();
        StartCoroutine(LoadLineNumber(UrlPath.LoinUrl + userData.UserId + "&expoId=" + userData.ExpoId + "&type=2"));
    }

    /// <summary>
    /// Reads reply["userposition"]["linenumber"] and stores it as JSON text. A missing key throws
    /// inside the coroutine and leaves myLine as it was.
    /// </summary>
    IEnumerator LoadLineNumber(string url)
    {
        WWW www = new WWW(url);
        yield return www;
        reply = ToolFile.JsonDeserializeDics(www.text);
        userPosition = ToolFile.JsonDeserializeDics(ToolFile.JsonSerialize(reply["userposition"]));
        myLine = ToolFile.JsonSerialize(userPosition["linenumber"]);
    }
}
