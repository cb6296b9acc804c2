/*
 * Declares the calls that Unity makes out to its host, each taking one string. AndroidInterface,
 * IOSInterface and WebInterface implement all of them, and InterfaceFactory returns one of them by
 * platform name.
 */
using UnityEngine;

public abstract class AbstractClass
{
    public abstract void OpenUserList(string show);
    public abstract void OpenChatRoom(string show);
    /// <summary>
    /// The "1" default comes from the static type at the call site, so a caller holding this type
    /// gets it by leaving out num.
    /// </summary>
    public abstract void ThumbUp(string num = "1");
    public abstract void OpenShare(string show);
    public abstract void OpenButton(string Show);
    public abstract void Finish(string data);
    public abstract void GetUserData(string data);
    public abstract void OpenPhotoFrameList(string data);
    public abstract void OpenPictureList(string data);
    public abstract void OpenMessage(string show);
    public abstract void IsSaveData(string show);
    public abstract void OpenArtInfo(string show);
    public abstract void OpenMall(string artworkid);
    public abstract void GoToExpo(string name);
    public abstract void SaveOk(string str);
    public abstract void SaveFailure(string str);
}
