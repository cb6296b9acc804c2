/*
 * Implements the outbound calls for a browser build. Every override passes its method name and
 * string argument to Application.ExternalCall, which invokes the JavaScript function of that name
 * on the hosting page. Nothing is logged. IsSaveData forwards its argument as is, without reading
 * the DataClass change flags that the Android and iOS versions use.
 */
using UnityEngine;

public class WebInterface : AbstractClass
{
    ReceiveMessage receiveMessage = new ReceiveMessage();

    /// <summary>
    /// Page function names match these method names exactly, so renaming either side breaks the
    /// link.
    /// </summary>
    public override void OpenUserList(string show)
    {
        Application.ExternalCall("OpenUserList", show);
    }
    public override void OpenChatRoom(string show)
    {
        Application.ExternalCall("OpenChatRoom", show);
    }
    /// <summary>
    /// The default "1" applies only when a caller holds this type and leaves num out.
    /// </summary>
    public override void ThumbUp(string num = "1")
    {
        Application.ExternalCall("ThumbUp", num);
    }
    public override void OpenShare(string show)
    {
        Application.ExternalCall("OpenShare", show);
    }
    public override void OpenButton(string Show)
    {
        Application.ExternalCall("OpenButton", Show);
    }
    public override void Finish(string data)
    {
        Application.ExternalCall("Finish", data);
    }
    public override void GetUserData(string data)
    {
        Application.ExternalCall("GetUserData", data);
    }

    public override void OpenPhotoFrameList(string data)
    {
        Application.ExternalCall("OpenPhotoFrameList", data);
    }
    public override void OpenPictureList(string data)
    {
        Application.ExternalCall("OpenPictureList", data);
    }

    public override void OpenMessage(string show)
    {
        Application.ExternalCall("OpenMessage", show);
    }
    /// <summary>
    /// The page receives whatever the caller passed, since no change flags are checked here.
    /// </summary>
    public override void IsSaveData(string show)
    {
        Application.ExternalCall("IsSaveData", show);
    }
    public override void OpenArtInfo(string show)
    {
        Application.ExternalCall("OpenArtInfo", show);
    }
    public override void OpenMall(string artworkid)
    {
        Application.ExternalCall("OpenMall", artworkid);
    }
    public override void GoToExpo(string name)
    {
        Application.ExternalCall("GoToExpo", name);
    }
    public override void SaveOk(string str)
    {
        Application.ExternalCall("SaveOk", str);
    }
    public override void SaveFailure(string str)
    {
        Application.ExternalCall("SaveFailure", str);
    }
}
