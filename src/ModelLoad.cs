/*
 * Loads a hall model named by a "url|jsonUrl" string, instantiates it as DataClass.Model and then
 * fires the loadJson event with the JSON address. Downloaded models are kept in BuildData by name,
 * so a repeat request instantiates the cached asset without a download.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ModelLoad : MonoBehaviour {

	public GameObject code;
	private static ModelLoad _modelLoad;
	private TextureLoad textureLoad;
	public DataClass _dataClass;
	private InitInterface initInterface;
	public void loadModel(string data)
	{
		Debug.Log (data);
		_dataClass=DataClass.Initialize ();
		initInterface =GameObject.Find ("Initialize").GetComponent<InitInterface> ();
		// The name is the last path segment up to its first comma: "a/hall,2|x.json" gives url
		// "a/hall,2", jsonUrl "x.json" and name "hall". Input without a bar makes Substring throw.
		string url=data.Substring(0,data.IndexOf('|'));
		string jsonUrl=data.Substring(data.IndexOf('|')+1);
		string[] temp=url.Split('/');

		string name=temp[temp.Length-1].Split(',')[0];
		if (_dataClass.BuildData.ContainsKey (name)) {
			readModel (_dataClass.BuildData [name] as GameObject,jsonUrl);
		} else {
			StartCoroutine (OnInstanceModel (url, jsonUrl,name));
		}



	}



	IEnumerator OnInstanceModel(string url,string jsonUrl,string name){
		Debug.Log(1);
		WWW www=new WWW(url);
		yield return www;
		if (www.error == null)
		{
			Debug.Log(url);
			_dataClass.Model = Instantiate(www.assetBundle.mainAsset) as GameObject;
			_dataClass.BuildData [name] = www.assetBundle.mainAsset;
			initInterface.eventHandler.EventTable ["loadJson"](UrlPath.JsonUrl+jsonUrl);
			
			// The bundle is unloaded after its main asset has been kept in BuildData; false keeps that asset.
			www.assetBundle.Unload (false);
		}
		else
		{
			Debug.Log("wwwError =" +www.error);
		}
		ToolFile.GarbageCollection ();
	}

	private void readModel(GameObject build,string jsonUrl)
	{
		Debug.Log (23);
		Debug.Log ("获取以加载的数据"+build.name);
		_dataClass.Model = Instantiate (build);
		initInterface.eventHandler.EventTable ["loadJson"] (UrlPath.JsonUrl + jsonUrl);
	}


}
