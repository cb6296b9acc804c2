using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;

#region 数据格式
/*
 * "object": [
        {
            "position": "-7.204592,-4.908382,0,7.183367,-119.03888,0,m,ok,<userName>",
            "userId": 2
        },
        {
            "position": "-8.202293,-4.918683,3.830827,8.199978,-35.19443,0,m,ok,<userName>",
            "userId": 3
        },
        {
            "position": "-7.460618,-4.941553,2.966373,8.428081,-57.36879,0,m,ok,<userName>",
            "userId": 4
        }
    ]
 */
#endregion
public class PPlayerInfo : MonoBehaviour
{
    public static string Info;
    public static string other;
    UserData userData;
    GameObject player;

    /// <summary>
    /// Sends this visitor's pose every 3 seconds, starting after 3 seconds. Each reply then runs
    /// POtherMove.Ha.
    /// </summary>
    public void MyStart()
    {
        InvokeRepeating("SenM", 3, 3);
    }

    void SenM()
    {
        UserData userData = UserData.Initialize();

        // Reports whichever rig is active. If none is found, the last one found is used.
        if (GameObject.Find("FirstPlayer") != null)
            player = GameObject.Find("FirstPlayer");
        else if (GameObject.Find("ManPlayer") != null)
            player = GameObject.Find("ManPlayer");
        else if (GameObject.Find("WomanPlayer") != null)
            player = GameObject.Find("WomanPlayer");

        // Field order: x, y, z, pitch, yaw, roll, sex, number - 1, ok, user name, end. POtherMove
        // reads fields by these indices. A stored number of 3 sends 2. Numbers have a dot for the
        // decimal point whatever the device's locale, so the commas only separate fields.
        string info = string.Empty;
        //坐标
        info += player.transform.position.x.ToString(CultureInfo.InvariantCulture);
        // y is lowered by 0.05 before sending.
        info += "," + (player.transform.position.y - 0.05f).ToString(CultureInfo.InvariantCulture);
        info += "," + player.transform.position.z.ToString(CultureInfo.InvariantCulture);

        //角度
        info += "," + player.transform.eulerAngles.x.ToString(CultureInfo.InvariantCulture);
        info += "," + player.transform.eulerAngles.y.ToString(CultureInfo.InvariantCulture);
        info += "," + player.transform.eulerAngles.z.ToString(CultureInfo.InvariantCulture);
        info += "," + userData.Sex;
        //VRSpace的编号
        info += "," + (PlayerPrefs.GetInt("number") - 1);
        info += ",ok";
        info += "," + userData.UserName;
        info += ",end";

        StartCoroutine(UploadJson(UrlPath.UpdateUrl + userData.UserId + "&expoId=" + userData.ExpoId + "&type=2" + "&position=" + info));
        Debug.Log(userData.ExpoId);
        Info = info;
    }

    IEnumerator UploadJson(string url)
    {
        WWW www = new WWW(url);
        yield return www;
        other = www.text;
        www.Dispose();

        // Needs a scene object named OnLine with POtherMove. It runs after every reply.
        GameObject.Find("OnLine").GetComponent<POtherMove>().Ha();
    }
}
