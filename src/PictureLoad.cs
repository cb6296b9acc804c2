/*
 * Fetches the exhibit's painting list, downloads any frames it names, places one picture board per
 * slot child of DataClass.TextureObj and then fires the loadMusic event. Entry i of picListData
 * goes to slot i, so the list order decides where each artwork hangs. Frames are cached in
 * PhotoFrame under frameid and frameid_Angle, and artwork textures are cached in PictureData under
 * artworkid. Each board asks for its frame through the photoFrameData event. TextureObj must be
 * set by the time the frame downloads end.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PictureLoad : MonoBehaviour {

	private DataClass _dataClass;
	private Dictionary<string,object> picDicData=new Dictionary<string, object>();
	private List<object> picListData=new List<object>();
	private Dictionary<string, object> picData = new Dictionary<string, object> ();
	private Vector3 picScale;
	private GameObject g;

	private string videoUrl=string.Empty;
	public void loadPicture(string url){
		_dataClass=DataClass.Initialize ();
		StartCoroutine (loadPicture ());
	}
	IEnumerator loadPicture()
	{	
		Debug.Log(UrlPath.PaintingUrl+_dataClass.BasisData["expoId"]+"&urltype="+_dataClass.Terrace+"&locale=zh");
		WWW www=new WWW(UrlPath.PaintingUrl+_dataClass.BasisData["expoId"]+"&urltype="+_dataClass.Terrace+"&locale=zh");
		yield return www;
		if(www.error==null)
		{
			Debug.Log(www.text);
			picDicData=ToolFile.JsonDeserializeDics(www.text);
			// The response's "object" value is round-tripped through JSON to turn it into a list
			// of entries, and each entry is later read again as a dictionary.
			picListData=ToolFile.JsonDeserializeList(ToolFile.JsonSerialize(picDicData["object"]));
			StartCoroutine(LoadPhotoFrameData(picListData));
		}
		else
			Debug.Log("加载图片集合出错！"+"  "+www.error);
	}


	IEnumerator LoadPhotoFrameData(List<object> list)
	{
		for (int i = 0; i < list.Count;i++ ) {
			// Only entries with a real frame id that is not cached yet are downloaded; two entries
			// sharing a frame download it once, because the first stores it before the second is
			// checked.
			if (!ToolFile.JsonDeserializeDics (ToolFile.JsonSerialize (list [i]))["frameid"].ToString().Equals("null") && !_dataClass.PhotoFrame.ContainsKey (ToolFile.JsonDeserializeDics (ToolFile.JsonSerialize (list [i]))["frameid"].ToString())) {
				Debug.Log (ToolFile.JsonDeserializeDics (ToolFile.JsonSerialize (list [i]))["url"].ToString());
				WWW www=new WWW (ToolFile.JsonDeserializeDics (ToolFile.JsonSerialize (list [i]))["url"].ToString());
				yield return www;
				// A frame that can't be downloaded is left out; its boards ask for it again.
				if (www.error != null) { Debug.Log (www.error); continue; }
				_dataClass.PhotoList.Add(ToolFile.JsonDeserializeDics (ToolFile.JsonSerialize (list [i]))["frameid"].ToString());
				_dataClass.AddPhotoFrame (ToolFile.JsonDeserializeDics (ToolFile.JsonSerialize (list [i]))["frameid"].ToString (), www.assetBundle.mainAsset);
				www.assetBundle.Unload (false);
				www = new WWW(ToolFile.JsonDeserializeDics (ToolFile.JsonSerialize (list [i]))["urlAngle"].ToString());
				yield return www;
				_dataClass.AddPhotoFrame (ToolFile.JsonDeserializeDics (ToolFile.JsonSerialize (list [i]))["frameid"].ToString () + "_Angle", www.assetBundle.mainAsset);
				www.assetBundle.Unload (false);
			}
			ToolFile.GarbageCollection ();
		}

		StartCoroutine (loadHuaban (_dataClass.TextureObj));
	}





	IEnumerator loadHuaban(Transform a)
	{
		string url = string.Empty;
		if (a.childCount > 0) {
			for (int i = 0; i < a.childCount; i++) {
				Debug.Log (picListData.Count);
				// The whole serialized entry is searched for "null", so an entry with any null
				// field counts as an empty slot, not only one without an artwork; slots beyond the
				// end of the list are empty as well.
				if (i < picListData.Count && ToolFile.JsonSerialize (picListData [i]).IndexOf ("null") == -1) {
					Debug.Log (ToolFile.JsonSerialize (picListData [i]));
					string json=ToolFile.JsonSerialize (picListData [i]);
					Debug.Log(ToolFile.JsonDeserializeDics(json)["artworkid"].ToString());
					Debug.Log (ToolFile.JsonDeserializeDics (ToolFile.JsonSerialize (picListData [i]))["urlArtwork"].ToString());

					url= ToolFile.JsonDeserializeDics (ToolFile.JsonSerialize (picListData [i]))["urlArtwork"].ToString();
					if (ToolFile.JsonDeserializeDics (ToolFile.JsonSerialize (picListData [i]))["artworkid"].ToString ().IndexOf("null")==-1 ) {
						if (!_dataClass.PictureData.ContainsKey (ToolFile.JsonDeserializeDics (ToolFile.JsonSerialize (picListData [i]))["artworkid"].ToString())) {
							_dataClass.PicAuthorization.Add (ToolFile.JsonDeserializeDics(json)["artworkid"].ToString(), ToolFile.JsonDeserializeDics (ToolFile.JsonSerialize (ToolFile.JsonDeserializeDics(json)["artworkdesc"]))["authorization"].ToString());
							_dataClass.PicList.Add(ToolFile.JsonDeserializeDics (ToolFile.JsonSerialize (picListData [i]))["artworkid"].ToString());

							_dataClass.PicStateList.Add (ToolFile.JsonDeserializeDics (ToolFile.JsonSerialize (picListData [i]))["artworkType"].ToString());

							// A video board shows a still image with the same name, so "clip.mp4"
							// becomes "clip.jpg". The video address is kept in videoUrl for
							// loadHuaBan, and an address without ".mp4" makes Substring throw.
							if(ToolFile.JsonDeserializeDics (ToolFile.JsonSerialize (picListData [i]))["artworkType"].ToString().Equals("video")){
								videoUrl = url;
								url=url.Substring(0,url.IndexOf(".mp4"))+".jpg";
							}

							Debug.Log (url);
							WWW www =new WWW(url);

							yield return www;
							// The frame id is remembered for each artwork, and the texture is
							// cached so a later pass skips the download.
							_dataClass.TemporaryPhotoFrameData.Add (ToolFile.JsonDeserializeDics (ToolFile.JsonSerialize (picListData [i]))["artworkid"].ToString(),ToolFile.JsonDeserializeDics (ToolFile.JsonSerialize (picListData [i]))["frameid"].ToString());

							_dataClass.PictureData.Add (ToolFile.JsonDeserializeDics (ToolFile.JsonSerialize (picListData [i]))["artworkid"].ToString(), www.texture);

							loadHuaBan(a.GetChild(i),www.texture,ToolFile.JsonDeserializeDics (ToolFile.JsonSerialize (picListData [i]))["frameid"].ToString(),ToolFile.JsonDeserializeDics (ToolFile.JsonSerialize (picListData [i]))["artworkid"].ToString(),ToolFile.JsonDeserializeDics (ToolFile.JsonSerialize (picListData [i]))["artworkType"].ToString());
							ToolFile.GarbageCollection ();
						} else {

							// videoUrl is refreshed here too, because loadHuaBan reads the field
							// rather than a parameter.
							if(ToolFile.JsonDeserializeDics (ToolFile.JsonSerialize (picListData [i]))["artworkType"].ToString().Equals("video")){
								videoUrl = url;
								url=url.Substring(0,url.IndexOf(".mp4"))+".jpg";
							}
							loadHuaBan(a.GetChild(i),_dataClass.PictureData[ToolFile.JsonDeserializeDics (ToolFile.JsonSerialize (picListData [i]))["artworkid"].ToString()],ToolFile.JsonDeserializeDics (ToolFile.JsonSerialize (picListData [i]))["frameid"].ToString(),ToolFile.JsonDeserializeDics (ToolFile.JsonSerialize (picListData [i]))["artworkid"].ToString(),ToolFile.JsonDeserializeDics (ToolFile.JsonSerialize (picListData [i]))["artworkType"].ToString());
						}
					}
				} else if (!_dataClass.TemporaryPhotoFrameData.ContainsKey ("null"+i)) {
					// An empty slot is listed once; loading the hall again finds it listed.
					Debug.Log ("null"+i);
					_dataClass.PicList.Add("null"+i);
					_dataClass.TemporaryPhotoFrameData.Add("null"+i,"");
				}
			}
		}
		InitInterface initInterface = GameObject.Find ("Initialize").GetComponent<InitInterface> ();
		initInterface.eventHandler.EventTable ["loadMusic"] (UrlPath.MusicUrl);

	}



	/// <summary>
	/// Clones the image or video board prefab and gives it the artwork's texture. It scales the
	/// face so the longer side is 1.3 and the shorter side keeps the texture's ratio, then frames
	/// the board and turns it to match its slot.
	/// </summary>
	private void loadHuaBan(Transform child,Texture texture,string frameId,string artworkid,string artworkType)
	{
		if (artworkType.Equals("img")) {
			g = Instantiate (Resources.Load ("huaban", typeof(GameObject))) as GameObject;
		} else {
			g = Instantiate (Resources.Load ("videohuaban", typeof(GameObject))) as GameObject;
			g.transform.GetChild (0).GetComponent<MediaPlayerCtrl> ().m_strFileName=videoUrl;
		}


		g.name=artworkid;
		g.transform.GetChild(0).GetComponent<Renderer>().material.SetTexture("_MainTex",texture);
		g.transform.parent = GameObject.Find ("Picture").transform;
		if (texture.width >= texture.height) {
			// For a 2000×1000 texture, 1000 × (1300 / 2000) / 1000 = 0.65, giving (1, 1.3, 0.65);
			// a portrait 1000×2000 texture gives (1, 0.65, 1.3).
			picScale = new Vector3 (1.0f, 1.3f, texture.height * (1300f / texture.width) / 1000f);
		}else {
			picScale = new Vector3 (1.0f, texture.width * (1300f / texture.height) / 1000f, 1.3f);
		}
		g.transform.GetChild (0).transform.localScale = picScale;

		// LoadPhotoFrame builds around its static Father, so Father is set to this board's face
		// before the photoFrameData event fires.
		LoadPhotoFrame.Father=g.transform.GetChild(0).gameObject;
		InitInterface initInterface = GameObject.Find ("Initialize").GetComponent<InitInterface> ();
		initInterface.eventHandler.EventTable ["photoFrameData"] (frameId);
		// The board is turned 90° in y from its slot; position and angles are world values, so the
		// Picture parent set above does not move it.
		g.transform.eulerAngles = new Vector3(child.transform.eulerAngles.x,child.transform.eulerAngles.y-90.0f,child.transform.eulerAngles.z);
		g.transform.position = child.transform.position;
	}
}
