/*
 * Downloads the hall's JSON text, stores it in DataClass.TextureBateData, and fires
 * loadModelTexture with UrlPath.TextureUrl so texture loading follows. On error the message is
 * logged and the chain stops.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class LoadJsonData : MonoBehaviour
{
    private DataClass _dataClass;
    private EventHandler eventHandler = EventHandler.Instance();
    public void LoadJson(string url)
    {
        _dataClass = DataClass.Initialize();
        StartCoroutine(loadJson(url));
    }

    private IEnumerator loadJson(string url)
    {
        Debug.Log("加载json  3"+ url);
        WWW www = new WWW(url);
        yield return www;
        if (www.error == null)
        {
            Debug.Log(www.text);
            InitInterface initInterface = GameObject.Find("Initialize").GetComponent<InitInterface>();
            _dataClass.TextureBateData = www.text;
            initInterface.eventHandler.EventTable["loadModelTexture"](UrlPath.TextureUrl);
        }
        else
        {
            Debug.Log(www.error);
        }
        ToolFile.GarbageCollection();
    }
}
