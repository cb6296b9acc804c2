using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using LitJson;




/// <summary>
/// 装载画作点击事件
/// </summary>
public class PictureEvent : MonoBehaviour
{

	private string[] data;
	private Vector3 picScale;
	private GameObject g;

	private DataClass _dataClass;

	public void ShowNullPicture ( string str = "")
	{
		if (_dataClass == null) {
			_dataClass = DataClass.Initialize ();
		}
		// Empty boards are built only once; while NullHuaBan has children none are added again.
		if (GameObject.Find ("NullHuaBan").transform.childCount == 0) {
			for (int i = 0; i < _dataClass.PicList.Count; i++) {
				Debug.Log (ToolFile.JsonSerialize(_dataClass.PicList));
				// Slots whose id contains "null" mark empty positions and get a blank board at the
				// matching TextureObj child; a slot the frame loader padded with null is none.
				if (_dataClass.PicList [i] != null && _dataClass.PicList [i].IndexOf ("null") != -1) {
					loadNullHuaBan (_dataClass.TextureObj.GetChild (i), 1.0f, 1.0f, GameObject.Find ("NullHuaBan").transform, _dataClass.PicList [i]);
				}
			}
		}
		_dataClass.IsEditor = false;
		InitInterface init = GameObject.Find ("Initialize").GetComponent<InitInterface> ();
		init.eventHandler.EventTable ["OpenButton"] ("Btn");
	}

	/// <summary>
	/// 改变画作
	/// </summary>
	/// <param name="newArtworkId">artwork.</param>
	public void OnChangePicture (string newArtworkId )
	{
		data = newArtworkId.Split (new char[]{ '|' });
		if (_dataClass == null) {
			_dataClass = DataClass.Initialize ();
		}
		_dataClass.IsChangePicture = true;

		int i;
		var name = _dataClass.PresentHuaBan.name;
		// The chosen artwork is already on another board, so the two boards swap ids and frame
		// data, then both are rebuilt.
		if (_dataClass.PicList.Contains (data [0])) {
			GameObject h = GameObject.Find (data [0]);
			i = _dataClass.PicList.IndexOf (_dataClass.PresentHuaBan.name);
			// The current board's frame data is read before it is overwritten; an empty board has
			// none ("" or no entry), and then the other board is emptied instead.
			String frameData = _dataClass.TemporaryPhotoFrameData.ContainsKey (name) ? _dataClass.TemporaryPhotoFrameData [name].ToString () : "";
			_dataClass.PicList [_dataClass.PicList.IndexOf (data [0])] = _dataClass.PresentHuaBan.name;
			_dataClass.TemporaryPhotoFrameData [data [0]] = frameData;
			_dataClass.PicList [i] = data [0];
			_dataClass.TemporaryPhotoFrameData [_dataClass.PresentHuaBan.name] = data [1];
			if (frameData != "") {
				loadHuaBan (_dataClass.PresentHuaBan.transform, _dataClass.PictureData [data [0]], _dataClass.TemporaryPhotoFrameData [data [0]].ToString (), data [0], data [2]);

				loadHuaBan (h.transform, _dataClass.PictureData [_dataClass.PresentHuaBan.name], _dataClass.TemporaryPhotoFrameData [_dataClass.PresentHuaBan.name].ToString (), _dataClass.PresentHuaBan.name, data [2]);

				Debug.Log (ToolFile.JsonSerialize (_dataClass.PicList));
			} else {
				_dataClass.TemporaryPhotoFrameData [data [0]] = "F_os_01|94";
				ShowNullHuaBan (GameObject.Find (data [0]));
				h.SetActive (false);
				loadHuaBan (_dataClass.PresentHuaBan.transform, _dataClass.PictureData [data
					[0]], "F_os_01|94", data [0], data [2]);
				Debug.Log (ToolFile.JsonSerialize (_dataClass.PicList));
			}
		} else {
			// An artwork not on the wall is downloaded first, replacing the current board's
			// artwork.
			StartCoroutine (loadArtwork (_dataClass.PresentHuaBan.name, newArtworkId));
		}

		//关闭更换画作界面
		InitInterface init = GameObject.Find ("Initialize").GetComponent<InitInterface> ();
		init.eventHandler.EventTable ["PicMenuClose"] ("测试");
	}

	/// <summary>
	/// 显示空画板
	/// </summary>
	/// <param name="g">destinguish different picturePosition prefab</param>
	void ShowNullHuaBan (GameObject g)
	{
		GameObject h = GameObject.Find ("NullHuaBan");
		if (h.transform.childCount > 0) {
			for (int i = 0; i < h.transform.childCount; i++) {
				// Empty boards are matched by world position, not name; the digits after the
				// fourth character of the name give the PicList slot.
				if (h.transform.GetChild (i).transform.position == g.transform.position) {
					GameObject k = h.transform.GetChild (i).gameObject;
					_dataClass.PicList [int.Parse(k.name.Substring(4))] = k.name; 
					k.SetActive (true);
				}
			}
		}
	}

	/// <summary>
	/// 加载画作
	/// </summary>
	/// <param name="oldArtworkId">修改前的画作编号</param>
	/// <param name="newArtworkId">修改后的编号|使用的下标</param>
	IEnumerator loadArtwork (string oldArtworkId, string newArtworkId)
	{
		data = newArtworkId.Split (new char[]{ '|' });

		Debug.Log (ToolFile.JsonSerialize (_dataClass.PicList));

		Debug.Log (UrlPath.PictureUrl + data [0]);
		// The first request returns JSON whose "url" field points to the image, fetched by the
		// second request.
		var www = new WWW (UrlPath.PictureUrl + data [0]);
		//遇到错误的图片会停止服务
		yield return www;

		//加载二次连接
		www = new WWW (ToolFile.JsonDeserializeDics (www.text) ["url"].ToString ());
		yield return www;
		//需要在PicList中改变线路的数据
		_dataClass.TemporaryPhotoFrameData [_dataClass.PresentHuaBan.name] = data [1];
		// The old id's slot in PicList takes the new id; any duplicates of the old id are replaced
		// in the loop below.
		_dataClass.PicList [_dataClass.PicList.IndexOf (_dataClass.PresentHuaBan.name)] = data [0];
		_dataClass.PictureData [data [0]] = www.texture;
		_dataClass.PicAuthorization [data [0]] = data [1];
		for (int i = 0; i < _dataClass.PicList.Count; i++) {
			//accord with the id to differentiate
			if (_dataClass.PicList [i] == _dataClass.PresentHuaBan.name) {
				_dataClass.PicList [i] = data [0];
			}
		}
		Debug.Log (ToolFile.JsonSerialize (_dataClass.PicList));
		// A new artwork starts with the default frame "F_os_01", id 94.
		_dataClass.TemporaryPhotoFrameData [data [0]] = "F_os_01|94";
		loadHuaBan (_dataClass.PresentHuaBan.transform, _dataClass.PictureData [data [0]], "F_os_01|94", data [0], data [2]);
		//加载成功后卸载资源
		www.Dispose ();
	}

	public void AddPicture (string artworkId)
	{
		//改变picList
		StartCoroutine (loadArtwork (artworkId));
	}

	/// <summary>
	/// data[1] here is the board type passed to loadHuaBan, not frame data as in the swap path; like the
	/// download path it is also recorded as the authorization.
	/// </summary>
	IEnumerator loadArtwork (string artworkId)
	{
		//改变picList
		if (_dataClass == null) {
			_dataClass = DataClass.Initialize ();
		}
		_dataClass.IsChangePicture = true;
		data = artworkId.Split (new char[]{ '|' });
		var www = new WWW (UrlPath.PictureUrl + data [0]);
		yield return www;
		//加载二次连接
		var www1 = new WWW (ToolFile.JsonDeserializeDics (www.text) ["url"].ToString ());
		yield return www1;
		//添加新的数据
		_dataClass.PictureData [data [0]] = www1.texture;
		_dataClass.PicAuthorization [data [0]] = data [1];
		//遍历画板		
		for (int i = 0; i < _dataClass.TextureObj.childCount; i++) {
			// Only the TextureObj child at the current board's position gets the new artwork, and
			// its slot, in the frame an empty board has (PhotoList's first).
			if (_dataClass.TextureObj.GetChild (i).transform.position == _dataClass.PresentHuaBan.transform.position) {
				_dataClass.PicList [i] = data [0];
				_dataClass.TemporaryPhotoFrameData [data [0]] = _dataClass.PhotoList [0];
				loadHuaBan (_dataClass.PresentHuaBan.transform,
					_dataClass.PictureData [data [0]],
					_dataClass.PhotoList [0],
					data [0],
					data [1]);
				_dataClass.PresentHuaBan.GetComponent<Renderer> ().material.SetTexture ("_MainTex", www1.texture);
				// The board is renamed to the artworkid returned by the server, which may differ
				// from the requested id.
				_dataClass.PresentHuaBan.name = ToolFile.JsonDeserializeDics (www.text) ["artworkid"].ToString ();
				_dataClass.PresentHuaBan.transform.parent = GameObject.Find ("GameObject").transform;
			}
		}
	}

	/// <summary>
	/// 删除画作
	/// </summary>
	public void OnDelPicture ( )
	{
		if (_dataClass == null) {
			_dataClass = DataClass.Initialize ();
		}
		_dataClass.IsChangePicture = true;
		//对指定长度的对象重新赋值
		Debug.Log (_dataClass.PicList.IndexOf (_dataClass.PresentHuaBan.name));
		// The slot is marked empty ("null" and its index, as an empty slot at load), not removed, so
		// the other boards keep their PicList indices.
		_dataClass.PicList [_dataClass.PicList.IndexOf (_dataClass.PresentHuaBan.name)] = "null" + _dataClass.PicList.IndexOf (_dataClass.PresentHuaBan.name); 
		//把图片从列表里删除后，然后将背景图片设置
		GameObject.Find (_dataClass.PresentHuaBan.name).transform.GetChild (0).GetComponent<Renderer> ().material.SetTexture ("_MainTex", null);
		GameObject.Find (_dataClass.PresentHuaBan.name).transform.parent = GameObject.Find ("NullHuaBan").transform;
	}

	public void DelNullHuaban (string str)
	{
		GameObject h = GameObject.Find ("NullHuaBan");
		foreach (Transform ci in h.transform) {
			Destroy (ci.gameObject);		
		}
	}

	/// <summary>
	/// 加载空画板
	/// </summary>
	/// <param name="child">Child.</param>
	void loadNullHuaBan (Transform child, float height, float width,Transform father,string name)
	{
		g = Instantiate (Resources.Load ("huaban", typeof(GameObject))) as GameObject;
		g.AddComponent<CloserView> ();
		g.name = name;
		//选择画板的父类
		g.transform.parent = father.transform;
		g.transform.position = child.transform.position;
		g.AddComponent<BoxCollider> ();
		g.AddComponent<CloserView> ();
		LoadPhotoFrame.Father = g.transform.GetChild (0).gameObject;
		InitInterface init = GameObject.Find ("Initialize").GetComponent<InitInterface> ();
		// Empty boards always use the first entry of PhotoList as their frame.
		init.eventHandler.EventTable ["photoFrameData"] ((_dataClass.PhotoFrame [_dataClass.PhotoList [0]] as GameObject).name + "|" + _dataClass.PhotoList [0]);

		g.transform.localScale = Vector3.one;
		// Empty boards sit turned 90 degrees on y against their reference child.
		g.transform.eulerAngles = new Vector3 (child.transform.eulerAngles.x, child.transform.eulerAngles.y - 90f, child.transform.eulerAngles.z);
 	}

	/// <summary>
	/// 装载画板
	/// </summary>
	/// <param name="child">Child.</param>
	/// <param name="texture">Texture.</param>
	void loadHuaBan (Transform child, Texture texture, string frameId, string artworkid, string type)
	{
		Debug.Log (child.name);
		GameObject h = GameObject.Find ("Picture");
		// Hides both the displayed board and any empty board with the same name, so only the new
		// copy shows.
		if (h.transform.childCount > 0) {
			for (int i = 0; i < h.transform.childCount; i++) {
				if (h.transform.GetChild (i).name == child.name) {
					h.transform.GetChild (i).gameObject.SetActive (false);
				}
			}
		}
		GameObject m = GameObject.Find ("NullHuaBan");
		if (m.transform.childCount > 0) {
			for (int i = 0; i < m.transform.childCount; i++) {
				if (m.transform.GetChild (i).name == child.name) {
					m.transform.GetChild (i).gameObject.SetActive (false);
				}
			}
		}
		// So does the board being replaced when an earlier change built it under TemporaryPicture.
		child.gameObject.SetActive (false);

		//收集碎片
		GameObject TempPhotoFrame = GameObject.Find ("TemporaryPicture");
		if (TempPhotoFrame.transform.childCount > 0) {
			for (int i = 0; i < TempPhotoFrame.transform.childCount; i++) {
				if (TempPhotoFrame.transform.GetChild (i).name == artworkid) {
					Destroy (TempPhotoFrame.transform.GetChild (i).gameObject);
				}
			}
		}
		//实例化图片平面
		if (type.Equals ("video")) {
			//实例化有视频文件的类型
			g = Instantiate (Resources.Load ("videohuaban", typeof(GameObject))) as GameObject;
			// The new board is parked at (10,10,10) until WaitAndPlace moves it to its place.
			g.transform.position = new Vector3 (10, 10, 10);
		} else {
			//实例化图片平面
			g = Instantiate (Resources.Load ("huaban", typeof(GameObject))) as GameObject;
			g.transform.position = new Vector3 (10, 10, 10);
		}
		g.name = artworkid;
		g.transform.GetChild (0).GetComponent<Renderer> ().material.SetTexture ("_MainTex", texture);
		g.AddComponent<BoxCollider> ();
		g.AddComponent<CloserView> ();
		//将实例化的物体放到TemporaryPicture中
		g.transform.parent = GameObject.Find ("TemporaryPicture").transform;

		//after instantiating a prefab of picture ,executing the change of size
		LoadPhotoFrame.Father = g.transform.GetChild (0).gameObject;
		//find GameObject named Initiallize of GameObject
		InitInterface init = GameObject.Find ("Initialize").GetComponent<InitInterface> ();
		if (texture.width >= texture.height) {
			//宽超出1300时
			picScale = new Vector3 (1.0f, 1.3f, texture.height * (1300f / texture.width) / 1000f);
		} else {
			//高超出1300时
			picScale = new Vector3 (1.0f, texture.width * (1300f / texture.height) / 1000f, 1.3f);
		}

		g.transform.GetChild(0).transform.localScale = picScale;
		LoadPhotoFrame.Father = g.transform.GetChild (0).gameObject;
		init.eventHandler.EventTable ["photoFrameData"] (frameId);
		// Placement waits half a second, giving the frame handler time to finish before the board
		// moves.
		StartCoroutine (WaitAndPlace (g, child));
	}

	IEnumerator WaitAndPlace (GameObject go, Transform slot)
	{
		yield return new WaitForSeconds(0.5f);
		go.transform.eulerAngles = slot.eulerAngles;
		go.transform.position = slot.position;
	}

}
