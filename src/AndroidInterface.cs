/*
 * Implements the outbound calls for Android. Each override logs its own name, then passes that
 * same name and its argument to MyAndroidPlayer.SendMessage. IsSaveData works differently: it
 * reads the DataClass change flags and sends "true" or "false" instead of forwarding its argument.
 */
using UnityEngine;

public class AndroidInterface : AbstractClass
{
    public override void OpenUserList(string show)
    {

        Debug.Log("OpenUserList");
        MyAndroidPlayer.SendMessage("OpenUserList", show);
 

    }
    public override void OpenChatRoom(string show)
    {
        Debug.Log("OpenChatRoom");
        MyAndroidPlayer.SendMessage("OpenChatRoom", show);
 
    }

    /// <summary>
    /// The message carries the count as text, which is "1" when the argument is left out.
    /// </summary>
    public override void ThumbUp(string num = "1")
    {
        Debug.Log("ThumbUp");
        MyAndroidPlayer.SendMessage("ThumbUp", num);
 
    }

    public override void OpenShare(string show)
    {
        Debug.Log("OpenShare");
        MyAndroidPlayer.SendMessage("OpenShare", show);
    }

    public override void OpenButton(string show)
    {
        Debug.Log("OpenButton");
        MyAndroidPlayer.SendMessage("OpenButton", show);
    }

    public override void Finish(string data)
    {
        Debug.Log("Finish");
        MyAndroidPlayer.SendMessage("Finish", data);
    }

    public override void GetUserData(string data)
    {
        Debug.Log("GetUserData");
        MyAndroidPlayer.SendMessage("GetUserData", data);
    }

    public override void OpenPhotoFrameList(string data) {        
        Debug.Log("OpenPhotoFrameList");
        MyAndroidPlayer.SendMessage("OpenPhotoFrameList", data);
    }

    public override void OpenPictureList(string data)
    {
        Debug.Log("OpenPictureList");
        MyAndroidPlayer.SendMessage("OpenPictureList", data);
    }

    public override void OpenMessage(string show)
    {
        Debug.Log("OpenMessage");
        MyAndroidPlayer.SendMessage("OpenMessage", show);
    }

    public override void IsSaveData(string show)
    {
        // The menu is marked open before the answer is chosen, whatever that answer turns out to
        // be.
        DataClass _dataClass = DataClass.Initialize();
        _dataClass.IsMenuOpen = true;
        // One of the four change flags is enough for "true". For example, only IsChangePhoto set
        // still sends "true", while all four false sends "false".
        if (_dataClass.IsChangeFW || _dataClass.IsChangeFurn || _dataClass.IsChangePhoto || _dataClass.IsChangePicture)
        {
            Debug.Log("true");
            MyAndroidPlayer.SendMessage("IsSaveData", "true");
        }
        else
        {
            Debug.Log("false");
            MyAndroidPlayer.SendMessage("IsSaveData", "false");
        }
        // IsEditor is set after the reply in both branches.
        _dataClass.IsEditor = true;
    }

    public override void OpenArtInfo(string show)
    {
        Debug.Log("OpenArtInfo");
        MyAndroidPlayer.SendMessage("OpenArtInfo", show);
    }

    public override void OpenMall(string artworkid)
    {
        Debug.Log("OpenMall");
        MyAndroidPlayer.SendMessage("OpenMall", artworkid);
    }

    public override void GoToExpo(string name)
    {
        Debug.Log("GoToExpo");
        MyAndroidPlayer.SendMessage("GoToExpo", name);
    }

    public override void SaveOk(string str)
    {
        Debug.Log("SaveOk");
        MyAndroidPlayer.SendMessage("SaveOk", str);
    }

    public override void SaveFailure(string str)
    {
        Debug.Log("SaveFailure");
        MyAndroidPlayer.SendMessage("SaveFailure", str);
    }
}
