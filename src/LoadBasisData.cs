/*
 * Fetches the pavilion's base settings, copies the asset URLs they hold into UrlPath, and fires
 * loadModel to continue loading. BasisDataLoad records the expo id in DataClass and starts
 * loadData, which parses the reply into BasisData.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;

public class LoadBasisData : MonoBehaviour
{
    private DataClass _dataClass;
    public void BasisDataLoad(string expoId)
    {
        _dataClass = DataClass.Initialize();
        _dataClass.PavilionID = expoId;
        // The expo id is appended directly to UrlPath.BasisUrl.
        StartCoroutine(loadData(UrlPath.BasisUrl + expoId));
    }
    public IEnumerator loadData(string url)
    {
        Debug.Log("加载基础数据 1"+url);
        WWW www = new WWW(url);
        yield return www;
        if (www.error == null)
        {
            Debug.Log(www.text);
            _dataClass.BasisData = ToolFile.JsonDeserializeDics(www.text);
            // Model, frame and furniture keys carry the Terrace prefix, so Terrace must be set
            // first; a missing key throws and skips the remaining URLs and loadModel.
            UrlPath.ModelUrl = _dataClass.BasisData[_dataClass.Terrace+"url"].ToString();
            UrlPath.FloorUrl = _dataClass.BasisData[ "floorurl"].ToString();
            UrlPath.WallUrl = _dataClass.BasisData["wallpaperurl"].ToString();
            UrlPath.TextureUrl = _dataClass.BasisData["url"].ToString();
            UrlPath.MusicUrl = _dataClass.BasisData["backMusicUrl"].ToString();
            UrlPath.PhotoFrameUrl = _dataClass.BasisData[_dataClass.Terrace + "PhotoFrameUrl"].ToString();
            Debug.Log(UrlPath.PhotoFrameUrl);
            UrlPath.FurnitureUrl = _dataClass.BasisData[_dataClass.Terrace + "FurnitureUrl"].ToString();
            ToolFile.GarbageCollection();
            InitInterface initInterface = GameObject.Find("Initialize").GetComponent<InitInterface>();
            // loadModel gets the model URL and the id field joined by a pipe; with URL u and id 42
            // it receives u|42.
            initInterface.eventHandler.EventTable["loadModel"](_dataClass.BasisData[_dataClass.Terrace + "url"].ToString()+"|"+ _dataClass.BasisData["id"].ToString());
        }
        else
        {
            // On error nothing further fires, so loading stops here.
            Debug.Log("加载基础数据出错");
        }
        ToolFile.GarbageCollection();
    }
}
