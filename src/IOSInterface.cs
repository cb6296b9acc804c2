/*
 * Implements the outbound calls for iOS by binding each one to a native function whose name is the
 * method name with a leading underscore. Every override logs a tagged line and forwards its string
 * unchanged, except IsSaveData. IsSaveData decides from the DataClass change flags: it notifies
 * native code only when something changed, and otherwise loads the "NullScenes" scene itself.
 */
using UnityEngine;
using System.Runtime.InteropServices;

public class IOSInterface : AbstractClass
{
    /// <summary>
    /// "__Internal" binds to functions linked statically into the iOS app, not to a separate
    /// library. Each name below must exist there with exactly this spelling and a single string
    /// parameter.
    /// </summary>
    [DllImport("__Internal")]
    private static extern void _OpenUserList(string show);
    [DllImport("__Internal")]
    private static extern void _OpenChatRoom(string show);

    [DllImport("__Internal")]
    private static extern void _ThumbUp(string num);
    [DllImport("__Internal")]
    private static extern void _OpenShare(string show);
    [DllImport("__Internal")]
    private static extern void _OpenButton(string show);
    [DllImport("__Internal")]
    private static extern void _Finish(string Exit);
    [DllImport("__Internal")]
    private static extern void _GetUserData(string Data);
    [DllImport("__Internal")]
    private static extern void _OpenPhotoFrameList(string Data);
    [DllImport("__Internal")]
    private static extern void _OpenPictureList(string Data);

    [DllImport("__Internal")]
    private static extern void _OpenMessage(string show);
    [DllImport("__Internal")]
    private static extern void _IsSaveData(string show);
    [DllImport("__Internal")]
    private static extern void _OpenArtInfo(string show);
    [DllImport("__Internal")]
    private static extern void _OpenMall(string artworkid);
    [DllImport("__Internal")]
    private static extern void _GoToExpo(string name);
    [DllImport("__Internal")]
    private static extern void _SaveOk(string name);
    [DllImport("__Internal")]
    private static extern void _SaveFailure(string name);

    public override void OpenUserList(string show)
    {
        Debug.Log("OpenUserList +    unity3D");
        _OpenUserList(show);
    }
    public override void OpenChatRoom(string show)
    {
        Debug.Log("OpenChatRoom +    unity3D");
        _OpenChatRoom(show);
    }

    /// <summary>
    /// The default "1" applies only when a caller holds this type and leaves num out.
    /// </summary>
    public override void ThumbUp(string num = "1")
    {
        Debug.Log("ThumbUp +    unity3D");
        _ThumbUp(num);
    }

    public override void OpenShare(string show)
    {
        Debug.Log("OpenShare +    unity3D");
        _OpenShare(show);
    }

    public override void OpenButton(string Show)
    {
        Debug.Log("OpenButton +    unity3D");
        _OpenButton(Show);
    }

    public override void Finish(string data)
    {
        Debug.Log("Finish +    unity3D");
        _Finish(data);
    }

    public override void GetUserData(string data)
    {
        Debug.Log("GetUserData +    unity3D");
        _GetUserData(data);
    }

    public override void OpenPhotoFrameList(string data)
    {
        Debug.Log("OpenPhotoFrameList +    unity3D");
        _OpenPhotoFrameList(data);
    }

    public override void OpenPictureList(string data)
    {
        Debug.Log("OpenPictureList +    unity3D");
        _OpenPictureList(data);
    }

    public override void OpenMessage(string show)
    {
        Debug.Log("OpenMessage +    unity3D");
        _OpenMessage(show);
    }

    public override void IsSaveData(string show)
    {
        Debug.Log("IsSaveData +    unity3D");
        // The menu is marked open before the branch, the same as in the Android version.
        DataClass _dataClass = DataClass.Initialize();
        _dataClass.IsMenuOpen = true;
        // One of the four change flags is enough to report that unsaved changes exist.
        if (_dataClass.IsChangeFW || _dataClass.IsChangeFurn || _dataClass.IsChangePhoto || _dataClass.IsChangePicture)
        {
            Debug.Log("true +    unity3D");
            _IsSaveData("true");
        }
        else
        {
            Debug.Log("false +    unity3D");
            // When nothing changed, no native message is sent. The scene load happens here
            // instead, whereas the Android version reports "false".
            Application.LoadLevel("NullScenes");
        }
        // IsEditor is set in both branches, after the native call or after the scene request.
        _dataClass.IsEditor = true;
    }

    public override void OpenArtInfo(string show)
    {
        Debug.Log("OpenArtInfo +    unity3D");
        _OpenArtInfo(show);
    }

    public override void OpenMall(string artworkid)
    {
        Debug.Log("OpenMall +    unity3D");
        _OpenMall(artworkid);
    }

    public override void GoToExpo(string name)
    {
        Debug.Log("GoToExpo +    unity3D");
        _GoToExpo(name);
    }

    public override void SaveOk(string str)
    {
        Debug.Log("SaveOk +    unity3D");
        _SaveOk(str);
    }

    public override void SaveFailure(string str)
    {
        Debug.Log("SaveFailure +    unity3D");
        _SaveFailure(str);
    }
}
