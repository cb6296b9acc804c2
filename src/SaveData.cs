using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Text;

/// <summary>
/// Saves the hall: its textures and furniture (through "CycleAllChild" and "CreateJson") and its
/// pictures with their frames are posted to the server; a save that goes through clears the change
/// flags. Either way the host app hears the result through ReportMobile.
/// </summary>
public class SaveData : MonoBehaviour
{
    private DataClass _dataClass;
    /// <summary>
    /// The last save's error, null when it went through.
    /// </summary>
    private static string error;

    public void DataSave(string str)
    {
        _dataClass = DataClass.Initialize();
        InitInterface initInterface = GameObject.Find("Initialize").GetComponent<InitInterface>();
        initInterface.eventHandler.EventTable["CycleAllChild"](str);
        initInterface.eventHandler.EventTable["CreateJson"](str);
        StartCoroutine(PostHall());
    }

    IEnumerator PostHall()
    {
        List<object> pictures = new List<object>();
        foreach (string artworkid in _dataClass.PicList)
        {
            Dictionary<string, object> picture = new Dictionary<string, object>();
            picture.Add("artworkid", artworkid);
            picture.Add("frameid", artworkid != null && _dataClass.TemporaryPhotoFrameData.ContainsKey(artworkid) ? _dataClass.TemporaryPhotoFrameData[artworkid] : "null");
            pictures.Add(picture);
        }
        Dictionary<string, object> hall = new Dictionary<string, object>();
        hall.Add("id", _dataClass.BasisData["id"]);
        hall.Add("expoId", _dataClass.BasisData["expoId"]);
        hall.Add("expoPosition", ToolFile.JsonDeserializeDics(_dataClass.ModelJson));
        hall.Add("furniturePosition", ToolFile.JsonDeserializeList(_dataClass.FurnitureJson));
        hall.Add("pictures", pictures);
        Debug.Log(UrlPath.SaveUrl);
        WWW www = new WWW(UrlPath.SaveUrl, Encoding.UTF8.GetBytes(ToolFile.JsonSerialize(hall)));
        yield return www;
        error = www.error;
        if (error == null)
        {
            _dataClass.IsChangeFW = false;
            _dataClass.IsChangeFurn = false;
            _dataClass.IsChangePhoto = false;
            _dataClass.IsChangePicture = false;
        }
        ReportMobile();
    }

    /// <summary>
    /// Tells the host app how the last save went: SaveOk with PavilionID, the expo's id, or SaveFailure
    /// with the error.
    /// </summary>
    public static void ReportMobile()
    {
        InitInterface initInterface = GameObject.Find("Initialize").GetComponent<InitInterface>();
        if (error == null)
        {
            initInterface.eventHandler.EventTable["SaveOk"](DataClass.Initialize().PavilionID);
        }
        else
        {
            initInterface.eventHandler.EventTable["SaveFailure"](error);
        }
    }
}
