/*
 * Recreates the furniture saved in TextureBateData and then fires loadPicture. LoadFurniture
 * checks the furniturePosition field: an empty value goes straight to loadPicture, otherwise the
 * list is parsed and the loadFurniture coroutine walks it. Each piece's asset bundle is downloaded
 * once and its main asset cached in DataClass.Furniture, and later entries with that name are
 * cloned from the cache by Furniture. Every copy gets a MouseDownEvent and a BoxCollider, is
 * parented under the Furniture object and is placed from its position and rotation strings.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;
using System;
using System.Globalization;

public class LoadExistingFurniture : MonoBehaviour
{
    private DataClass _dataClass;
    private List<object> listData = new List<object>();
    private InitInterface initInterface;
    public void LoadFurniture(string url)
    {
        initInterface = GameObject.Find("Initialize").GetComponent<InitInterface>();
        Debug.Log("fdsfsdfsdfsdfsdfsdfsdfsdfsdfsdfsdfsdfsdfsdf");
        _dataClass = DataClass.Initialize();
        Debug.Log(ToolFile.JsonSerialize(ToolFile.JsonDeserializeDics(_dataClass.TextureBateData)["furniturePosition"]));
        // With no saved furniture the field serializes to the quoted empty string, and that case
        // goes straight to loadPicture.
        if (!ToolFile.JsonSerialize(ToolFile.JsonDeserializeDics(_dataClass.TextureBateData)["furniturePosition"]).Equals("\"\""))
        {
            // Each element is serialized and parsed again at every lookup below to read its name,
            // position and rotation.
            listData = ToolFile.JsonDeserializeList(ToolFile.JsonSerialize(ToolFile.JsonDeserializeDics(_dataClass.TextureBateData)["furniturePosition"]));
            StartCoroutine(loadFurniture(url));
        }
        else
        {
            initInterface.eventHandler.EventTable["loadPicture"](string.Empty);
        }
    }

    private IEnumerator loadFurniture(string url)
    {
        Debug.Log("fdsfsdfsdfsdfsdfsdfsdfsdfsdfsdfsdfsdfsdfsdf");
        // Entries are handled in order, and each download is awaited before the next one starts.
        for (int i = 0; i < listData.Count; i++)
        {
            if (!_dataClass.Furniture.ContainsKey(ToolFile.JsonDeserializeDics(ToolFile.JsonSerialize(listData[i]))["name"].ToString()))//如果这个包中不存在此家具对象，则用此包加载
            {
                Debug.Log(UrlPath.FurnitureUrl + "/" + ToolFile.JsonDeserializeDics(ToolFile.JsonSerialize(listData[i]))["name"].ToString() + ".assetbundle");
                WWW www = new WWW(UrlPath.FurnitureUrl + "/" + ToolFile.JsonDeserializeDics(ToolFile.JsonSerialize(listData[i]))["name"].ToString() + ".assetbundle");
                yield return www;
                Debug.Log(www.error);
                // A piece whose bundle can't be had is left out; the others and the pictures still load.
                if (www.error != null) continue;
                // The copy is made from the bundle's main asset, and that asset is also cached
                // below for later copies.
                GameObject g = Instantiate(www.assetBundle.mainAsset) as GameObject;
                g.AddComponent<MouseDownEvent>();
                g.AddComponent<BoxCollider>();
                // An active object named Furniture must exist to parent the copy.
                g.transform.parent = GameObject.Find("Furniture").transform;
                g.name = ToolFile.JsonDeserializeDics(ToolFile.JsonSerialize(listData[i]))["name"].ToString();
                // Position and rotation are "x,y,z" strings. For example, "1.5,0,-2" gives (1.5,
                // 0, -2), with a dot for the decimal point whatever the device's locale. Fewer than
                // three parts throw.
                string[] pos = ToolFile.JsonDeserializeDics(ToolFile.JsonSerialize(listData[i]))["position"].ToString().Split(',');
                g.transform.position = new Vector3(float.Parse(pos[0], CultureInfo.InvariantCulture), float.Parse(pos[1], CultureInfo.InvariantCulture), float.Parse(pos[2], CultureInfo.InvariantCulture));
                string[] rot = ToolFile.JsonDeserializeDics(ToolFile.JsonSerialize(listData[i]))["rotation"].ToString().Split(',');
                g.transform.eulerAngles = new Vector3(float.Parse(rot[0], CultureInfo.InvariantCulture), float.Parse(rot[1], CultureInfo.InvariantCulture), float.Parse(rot[2], CultureInfo.InvariantCulture));
                _dataClass.AddFurniture(ToolFile.JsonDeserializeDics(ToolFile.JsonSerialize(listData[i]))["name"].ToString(), www.assetBundle.mainAsset);
                Debug.Log(www.assetBundle.mainAsset.name);
                // Unload(false) frees the bundle but keeps assets already loaded, so the cached
                // main asset stays usable for later clones.
                www.assetBundle.Unload(false);
                www.Dispose();
            }
            else
            {
                Debug.Log(ToolFile.JsonSerialize(listData[i]));
                Debug.Log(_dataClass.Furniture[ToolFile.JsonDeserializeDics(ToolFile.JsonSerialize(listData[i]))["name"].ToString()]);
                // A name already cached is cloned without a download.
                Furniture(_dataClass.Furniture[ToolFile.JsonDeserializeDics(ToolFile.JsonSerialize(listData[i]))["name"].ToString()] as GameObject, ToolFile.JsonSerialize(listData[i]));
            }
        }
        ToolFile.GarbageCollection();
        // loadPicture fires after every entry, including any whose download failed.
        initInterface.eventHandler.EventTable["loadPicture"](string.Empty);
    }

    /// <summary>
    /// Clones a cached asset and applies the same setup and position parsing as the download path,
    /// reading name, position and rotation from the entry's JSON.
    /// </summary>
    public void Furniture(GameObject g, string json)
    {
     
        GameObject ga = Instantiate(g);
        ga.AddComponent<MouseDownEvent>();
        ga.AddComponent<BoxCollider>();
        ga.transform.parent = GameObject.Find("Furniture").transform;
        ga.name = ToolFile.JsonDeserializeDics(json)["name"].ToString();
        string[] pos = ToolFile.JsonDeserializeDics(json)["position"].ToString().Split(',');
        ga.transform.position = new Vector3(float.Parse(pos[0], CultureInfo.InvariantCulture), float.Parse(pos[1], CultureInfo.InvariantCulture), float.Parse(pos[2], CultureInfo.InvariantCulture));
        string[] rot = ToolFile.JsonDeserializeDics(json)["rotation"].ToString().Split(',');
        ga.transform.eulerAngles = new Vector3(float.Parse(rot[0], CultureInfo.InvariantCulture), float.Parse(rot[1], CultureInfo.InvariantCulture), float.Parse(rot[2], CultureInfo.InvariantCulture));
    }
}
