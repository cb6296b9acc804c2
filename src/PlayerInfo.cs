/*
 * Every 3 seconds after MyStart, SenM finds the local player object by one of three names. It
 * builds a comma-separated string of that object's position, rotation, sex, outfit number and user
 * name, and sends it in the query of an update request. The same string is kept in Info.
 * UploadJson stores the server's reply text in other for other code to read.
 */
using UnityEngine;
using System.Collections;
using System.Globalization;

//客户端每隔一段时间上传用户位置
public class PlayerInfo : MonoBehaviour {
    public static string Info;  //静态变量用户传输其他人位置信息
    public static string other;
    GameObject player;

    // Use this for initialization
    public void MyStart() {
        InvokeRepeating("SenM", 3, 3);
    }
	
	public void SenM() {
        UserData userData = UserData.Initialize();

        //判断角色类型，获取角色物体
        if (GameObject.Find("FirstPlayer") != null) {
            player = GameObject.Find("FirstPlayer");
        } else if (GameObject.Find("ManPlayer") != null) {
            player = GameObject.Find("ManPlayer");
        } else if (GameObject.Find("WomanPlayer") != null) {
            player = GameObject.Find("WomanPlayer");
        }

        //组织位置传输数据字符串的格式（-10.23423，-5.4535，23.53453）（）
        // Numbers have a dot for the decimal point whatever the device's locale.
        string p = string.Empty;
        p += player.transform.position.x.ToString(CultureInfo.InvariantCulture);    //坐标x
        // The y value is sent 0.05 lower than the object's real position.
        p += ","+(player.transform.position.y - 0.05f).ToString(CultureInfo.InvariantCulture);    //坐标Y
        p += "," + player.transform.position.z.ToString(CultureInfo.InvariantCulture);    //坐标Z
        p += "," + player.transform.eulerAngles.x.ToString(CultureInfo.InvariantCulture);    //欧拉角x
        p += "," + player.transform.eulerAngles.y.ToString(CultureInfo.InvariantCulture);    //欧拉角y
        p += "," + player.transform.eulerAngles.z.ToString(CultureInfo.InvariantCulture);    //欧拉角z
        p += "," + userData.Sex;    //角色类型（男性、女性）
        // The stored number is sent less one, so a saved 1 becomes 0 and an unset key gives -1.
        p += "," + (PlayerPrefs.GetInt("number") - 1); //角色衣服编号 (根据prefab组织的格式匹配)
        p += ",ok"; //拼接分隔符
        p += "," + userData.UserName;   //用户名
        p += ",end"; //拼接分隔符
        
        Debug.Log(p);

        //修改用户位置
        StartCoroutine(UploadJson( UrlPath.UpdateUrl + userData.UserId + "&expoId=" + userData.ExpoId +"&type=1&position=" +p));

        // Info is set as soon as the request starts, before the server answers.
        Info = p; //修改静态位置
    }


    IEnumerator UploadJson(string url) {
        WWW www = new WWW(url);
        yield return www;
        other = www.text;
        Debug.Log(www.text);
    }
}
