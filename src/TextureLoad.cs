/*
 * Applies a hall's stored texture layout to the loaded model, then enables the enter button.
 * LoadModelTexture reads the "expoPosition" map from TextureBateData, keyed by the names of
 * DataClass.Model's children and then of their children. setTexture walks the model, downloading
 * each named texture and setting it on its part. Along the way it hands the TexturePos child to
 * DataClass.TextureObj for the picture slots, and when done it fires the LoadFurniture event.
 * showButton hides the loading screen only after that.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
/// <summary>
/// 每次示场后在加载推送来的贴图
/// </summary>
public class TextureLoad : MonoBehaviour {

	public Dictionary<string, object> jsonData=new Dictionary<string, object>();
	private Dictionary<string,object> textureData=new Dictionary<string, object>();



	public GameObject mButtons;
	private bool canShow=false;
	public GameObject play;

	private DataClass _dataClass;


	private Texture txt;
	public GameObject Loading;
	private static TextureLoad _textureLoad;


	public GameObject leftJoystick;
	public GameObject rightJoystick;

	/// <summary>
	/// Loads the model texture.
	/// </summary>
	/// <param name="url">URL.贴图所在的地址</param>
	public void LoadModelTexture(string url){
		_dataClass=DataClass.Initialize ();
		// Every child of the model except FigurePos, TexturePos included, needs a key in this map,
		// or the lookup in setTexture throws.
		jsonData=ToolFile.JsonDeserializeDics(ToolFile.JsonSerialize(ToolFile.JsonDeserializeDics(_dataClass.TextureBateData)["expoPosition"]));
		StartCoroutine (setTexture (url));
	}




	IEnumerator setTexture(string url)
	{
		Debug.Log ("加载贴图  4");
		foreach (Transform child in _dataClass.Model.transform) {

			Dictionary<string, object> data=new Dictionary<string, object>();

			if (child.name.Equals ("FigurePos")) {
			} else {
				Debug.Log (child.name);
				Debug.Log (ToolFile.JsonSerialize (jsonData [child.name]));
				data = ToolFile.JsonDeserializeDics (ToolFile.JsonSerialize (jsonData [child.name]));

				if (child.name.Equals ("Wall")) {
					for(int i=0;i<child.childCount;i++)
					{
						Dictionary<string, object> subData = ToolFile.JsonDeserializeDics(ToolFile.JsonSerialize( data [child.GetChild(i).name]));
						// Each wall part gets a testSaveName tag, named after its texture when one
						// is set and left unnamed otherwise. A failed download from url is retried
						// from WallUrl, and a second failure leaves the material as it was.
						if (subData.ContainsKey("_MainTex")) {
							(child.GetChild(i).gameObject.AddComponent<testSaveName>()).name=subData ["_MainTex"].ToString ();
							Debug.Log (url+"/"+subData ["_MainTex"]+".jpg");
							WWW www=new WWW(url+"/"+subData ["_MainTex"]+".jpg");
							yield return www;
							if (www.error == null) {
								// sharedMaterial changes the material asset itself, so every
								// renderer using that material shows the new texture.
								child.GetChild(i).GetComponent<Renderer>().sharedMaterial.SetTexture ("_MainTex", www.texture);
							} else {
								www=new WWW(UrlPath.WallUrl+"/"+subData ["_MainTex"]+".jpg");
								yield return www;
								if (www.error == null) {
									child.GetChild (i).GetComponent<Renderer> ().sharedMaterial.SetTexture ("_MainTex", www.texture);
								}
							}
							ToolFile.GarbageCollection ();
						} else {
							child.GetChild (i).gameObject.AddComponent<testSaveName> ();
						}
					}

				} else if (child.name.Equals ("Floor")) {
					for(int i=0;i<child.childCount;i++)
					{
						Dictionary<string, object> subData = ToolFile.JsonDeserializeDics(ToolFile.JsonSerialize( data [child.GetChild(i).name]));
						// Floor parts follow the same steps as wall parts, with FloorUrl as the
						// fallback address.
						if (subData.ContainsKey("_MainTex")) {
							child.GetChild(i).gameObject.AddComponent<testSaveName>().name=subData ["_MainTex"].ToString ();
							Debug.Log (url+"/"+subData ["_MainTex"]+".jpg");
							WWW www=new WWW(url+"/"+subData ["_MainTex"]+".jpg");
							yield return www;
							if (www.error == null) {
								child.GetChild(i).GetComponent<Renderer>().sharedMaterial.SetTexture ("_MainTex", www.texture);
							} else {
								www=new WWW(UrlPath.FloorUrl+"/"+subData ["_MainTex"]+".jpg");
								yield return www;
								if (www.error == null) {
									child.GetChild (i).GetComponent<Renderer> ().sharedMaterial.SetTexture ("_MainTex", www.texture);
								}
							}
							ToolFile.GarbageCollection ();
						} else {
							child.GetChild (i).gameObject.AddComponent<testSaveName> ();
						}
					}
				}else if (child.childCount > 0 && !child.name.Equals("TexturePos")) {
					for(int i=0;i<child.childCount;i++)
					{
						Dictionary<string, object> subData = ToolFile.JsonDeserializeDics(ToolFile.JsonSerialize( data [child.GetChild(i).name]));
						// Other parts are tagged only when their texture downloads, and they have
						// no fallback address.
						if (subData.ContainsKey("_MainTex")) {
							Debug.Log (url+"/"+subData ["_MainTex"]+".jpg");
							WWW www=new WWW(url+"/"+subData ["_MainTex"]+".jpg");
							yield return www;
							if (www.error == null) {
								child.GetChild(i).gameObject.AddComponent<testSaveName>().name=subData ["_MainTex"].ToString ();
								child.GetChild(i).GetComponent<Renderer>().sharedMaterial.SetTexture ("_MainTex", www.texture);
							}
							ToolFile.GarbageCollection ();
						}
					}
				} else if (child.name.Equals ("TexturePos")) {

					_dataClass=DataClass.Initialize();
					_dataClass.TextureObj=child;
				} else if (GameObject.Find ("FirstPlayer")) {
					GameObject.Find ("FirstPlayer").transform.position = GameObject.Find ("FigurePos").transform.position;
					GameObject.Find ("FirstPlayer").transform.eulerAngles = GameObject.Find ("FigurePos").transform.eulerAngles;
				}
			}
		}

		InitInterface initInterface = GameObject.Find ("Initialize").GetComponent<InitInterface> ();
		initInterface.eventHandler.EventTable ["LoadFurniture"] (string.Empty);

		// canShow is set only after the whole model is textured, so showButton does nothing while
		// loading is still under way.
		canShow = true;
		if (canShow) {
			mButtons.GetComponent<Button> ().interactable = true;  //开启进入场景的按钮
		}
	
	}

	public void showButton()
	{
		if (canShow) {
			Destroy (Loading.transform.GetChild (0).gameObject.GetComponent<MyLoading> ());
			Loading.SetActive (false);
			leftJoystick.SetActive (true);
			rightJoystick.SetActive (true);
			ToolFile.GarbageCollection ();
		}
	}
}
