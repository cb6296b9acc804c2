/*
 * Builds the street for the expo id held by the MineInfo on the Message object. A cached asset
 * from DataClass.BuildData is instantiated at once; otherwise the asset bundle for the current
 * platform is downloaded, cached under that id and instantiated. Instantiation hides loading and
 * shows myObjects, and InPav does the reverse.
 */
using UnityEngine;
using System.Collections;

public class RunScript : MonoBehaviour
{

    public GameObject[] myObjects;
    public GameObject loading;

    private DataClass _dataClass;


    public void MyStart()
    {
        print("加载街区");
        _dataClass = DataClass.Initialize();
        print("001");
        // A street already present in BuildData is not downloaded again.
        if (_dataClass.BuildData.ContainsKey(GameObject.Find("Message").GetComponent<MineInfo>().myExpoID))
        {
            print("002");
            InstanObject(_dataClass.BuildData[GameObject.Find("Message").GetComponent<MineInfo>().myExpoID] as GameObject);
            print("003");
        }
        else
        {
            print("003");
            // URL example: GetBuilding + "android/" + id + ".assetbundle", where the folder is the
            // Terrace value set at startup.
            StartCoroutine(LoadMainGameObject(UrlPath.GetBuilding + _dataClass.Terrace + "/" + GameObject.Find("Message").GetComponent<MineInfo>().myExpoID + ".assetbundle"));
            print("004");

        }
        print("005");
    }

    #region  载入街区
    IEnumerator LoadMainGameObject(string path)
    {
        Debug.Log(path);
        WWW bundle = new WWW(path);//从指定路径下载assetbundle
        yield return bundle;
        // A street that can't be downloaded is not built, and the loading panel stays.
        if (bundle.error != null) { Debug.Log(bundle.error); yield break; }
        _dataClass.BuildData.Add(GameObject.Find("Message").GetComponent<MineInfo>().myExpoID, bundle.assetBundle.mainAsset);
        //加入街区数据
        InstanObject(bundle.assetBundle.mainAsset as GameObject);
    }
    #endregion

    private void InstanObject(GameObject bundle)
    {
        // The clone is not parented or stored; only the asset is kept in BuildData.
        Instantiate(bundle);
        loading.SetActive(false);
        for (int i = 0; i < myObjects.Length; i++)
        {
            myObjects[i].SetActive(true);
        }
    }

    public void InPav()
    {
        loading.SetActive(true);
        for (int i = 0; i < myObjects.Length; i++)
        {
            myObjects[i].SetActive(false);
        }
    }

}
