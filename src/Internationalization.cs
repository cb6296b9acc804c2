using UnityEngine;

/// <summary>
/// 负责游戏开始前向安卓请求语言支持
/// </summary>
public class Internationalization : MonoBehaviour {

    /// <summary>
    /// ButtonText stores whatever string it receives here, and InterImage compares it with "en".
    /// </summary>
    public static string inter;

    void Start()
    {
        MyAndroidPlayer.SendMessage("GetInternationalization",string.Empty);
    }
    
    public void ButtonText(string json)
    {
        inter = json;
    }
}
