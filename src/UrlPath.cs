/// <summary>
/// Addresses of the exhibition server. ServerUrl is the one setting and the fixed addresses follow
/// it; the ones LoadBasisData fills from the hall's basis data start empty.
/// </summary>
public class UrlPath
{
    /// <summary>
    /// The getter-based addresses below read this field on every access, so assigning a new server
    /// here redirects all of them at once.
    /// </summary>
    public static string ServerUrl = "http://localhost:5080/";

    /// <summary>
    /// Most end in a query key for the caller to append an id to, as in BasisUrl + id. GetBuilding
    /// ends in a folder path, and SaveUrl takes a POST body, which SaveData sends as JSON.
    /// </summary>
    public static string BasisUrl { get { return ServerUrl + "basis?expoId="; } }
    public static string JsonUrl { get { return ServerUrl + "hall?id="; } }
    public static string PaintingUrl { get { return ServerUrl + "artworks?expoId="; } }
    public static string PictureUrl { get { return ServerUrl + "artwork?artworkid="; } }
    public static string UpdateUrl { get { return ServerUrl + "position?userId="; } }
    public static string LoinUrl { get { return ServerUrl + "linenumber?userId="; } }
    public static string ExitBrock { get { return ServerUrl + "exit?userId="; } }
    public static string ChatRoomsUrl { get { return ServerUrl + "chatroom?expoId="; } }
    public static string SetHello { get { return ServerUrl + "hello/send?userId="; } }
    public static string GetHello { get { return ServerUrl + "hello/receive?userId="; } }
    public static string GetBuilding { get { return ServerUrl + "files/building/"; } }
    public static string SaveUrl { get { return ServerUrl + "save"; } }

    /// <summary>
    /// These plain fields do not follow ServerUrl; they stay empty until something assigns them.
    /// </summary>
    public static string ModelUrl = string.Empty;
    public static string FloorUrl = string.Empty;
    public static string WallUrl = string.Empty;
    public static string TextureUrl = string.Empty;
    public static string MusicUrl = string.Empty;
    public static string PhotoFrameUrl = string.Empty;
    public static string FurnitureUrl = string.Empty;
}
