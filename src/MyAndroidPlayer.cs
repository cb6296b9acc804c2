using UnityEngine;

/// <summary>
/// Calls the Android app: the named method of the app's current activity, with one string.
/// </summary>
public class MyAndroidPlayer
{
    public static void SendMessage(string method, string data)
    {
        using (AndroidJavaClass player = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            AndroidJavaObject activity = player.GetStatic<AndroidJavaObject>("currentActivity");
            activity.Call(method, data);
        }
    }
}
