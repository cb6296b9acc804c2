/*
 * Keeps the current user's id, expo id, name, sex and type in one lazily created instance shared
 * through Initialize. ButtonEvent reads UserId and ExpoId to build request URLs and may overwrite
 * ExpoId and Type when opening a chat room.
 */
using System;

public class UserData
{
    private long userId;//用户Id

    public long UserId
    {
        get { return userId; }
        set { userId = value; }
    }
    private string expoId;//展馆区id

    public string ExpoId
    {
        get { return expoId; }
        set { expoId = value; }
    }

    private string sex;//性别

    public string Sex
    {
        get { return sex; }
        set { sex = value; }
    }

    private bool isSelf;//是否为本人

    public bool IsSelf
    {
        get { return isSelf; }
        set { isSelf = value; }
    }

    private string userName;//用户名

    public string UserName
    {
        get { return userName; }
        set { userName = value; }
    }

    private string type;

    public string Type
    {
        get { return type; }
        set { type = value; }
    }

    /// <summary>
    /// Public, so other code can replace or clear the instance directly; Initialize makes a new one
    /// only when it is null.
    /// </summary>
    public static UserData _userData;

    public static UserData Initialize()
    {
        if (_userData == null)
            _userData = new UserData();
        return _userData;
    }

}
