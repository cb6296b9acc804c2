using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/******************************************************************/
/*
 * 文件描述：	使物体转换材质、摆放位置、更换相框、更换画作
 */
/******************************************************************/
public class PhotoFrameEvent : MonoBehaviour
{

	public void ChangePhotoFrame ( string name)
	{
		// Input is "frameId|value|type": data[1] is stored as the frame data and data[2] selects
		// video or image.
		data = name.Split (new char[]{ '|' });
		if (_dataClass == null) {
			_dataClass = DataClass.Initialize ();
		}
		_dataClass.IsChangePhoto = true;
		//查看要更换的相框是否在DataClass中
		if (!_dataClass.PhotoFrame.ContainsKey (data [0])) {
			//加载相框
			StartCoroutine (loadPhotoFrame (data [0]));
		} else { 
			ChangeAllPhotoFrame (data [0]);
		}
	}

	/// <summary>
	/// 加载相框
	/// </summary>
	/// <returns>The photo frame.</returns>
	/// <param name="name">Name.</param>
	IEnumerator loadPhotoFrame (string name)
	{
		// Each frame needs two bundles, the frame and its "_Angle" mask, both stored before the
		// frame is applied; a frame that can't be downloaded is not applied.
		var www = new WWW (UrlPath.PhotoFrameUrl + "/" + name + "/" + name + ".assetbundle");
		yield return www;
		if (www.error != null) { Debug.Log (www.error); yield break; }
		//当加载成功时，保存相框和相框遮罩
		_dataClass.PhotoFrame [name] = www.assetBundle.mainAsset;
		www = new WWW (UrlPath.PhotoFrameUrl + "/" + name + "/" + name + "_Angle.assetbundle");
		yield return www;
		if (www.error != null) { Debug.Log (www.error); yield break; }
		_dataClass.PhotoFrame [name + "_Angle"] = www.assetBundle.mainAsset;
		ChangeAllPhotoFrame (name);
	}

	/// <summary>
	/// 选择主的更换方式
	/// </summary>
	/// <returns>The photo frame.</returns>
	/// <param name="name">Name.</param>
	void ChangeAllPhotoFrame (string name)
	{
		//choose the method of changing photoFrame
		if (_dataClass.IsChangeAPhotoFrame) {
			// One board only: PresentHuaBan gets the new frame and is then cleared, ending
			// single-frame mode.
			_dataClass.TemporaryPhotoFrameData [_dataClass.PresentHuaBan.name] = data [1];
			loadHuaBan (_dataClass.PresentHuaBan.transform, _dataClass.PictureData [_dataClass.PresentHuaBan.name], name, _dataClass.PresentHuaBan.name, data [2]);
			_dataClass.IsChangeAPhotoFrame = false;
			_dataClass.PresentHuaBan = null;
		} else {
			loadHuaban (GameObject.Find ("Picture").transform, name);
		}
	}

	/// <summary>
	/// 装载画板
	/// </summary>
	/// <param name="a">画板父物体</param>
	/// <param name="name">Name.</param>
	void loadHuaban (Transform a, string name)
	{
		// Clears all temporary boards before rebuilding every board with the new frame.
		var TempPhotoFrame = GameObject.Find ("TemporaryPicture");

		if (TempPhotoFrame.transform.childCount > 0) {
			for (int i = 0; i < TempPhotoFrame.transform.childCount; i++) {
				Destroy (TempPhotoFrame.transform.GetChild (i).gameObject);
			}
		}

		if (a.childCount > 0) {
			for (int i = 0; i < a.childCount; i++) {
				// Boards beyond PicList's length get a null slot, so PicList grows to match the
				// child count.
				if (i < _dataClass.PicList.Count) {
					loadHuaBan (a.GetChild (i), _dataClass.PictureData [_dataClass.PicList [i]], name, _dataClass.PicList [i], _dataClass.PicStateList [i]);
					_dataClass.TemporaryPhotoFrameData [_dataClass.PicList [i]] = data [1];
				} else {
					_dataClass.PicList.Add (null);
				}

			}
		}
		// Hides the originals under Picture; the rebuilt copies under TemporaryPicture take their
		// place.
		ActivePicture ();
	}


	private string[] data;
	private Vector3 picScale;
	private GameObject g;
	private List<System.Object> picListData = new List<System.Object> ();

	private DataClass _dataClass;

	/// <summary>
	/// 装载画板
	/// </summary>
	/// <param name="child">Child.</param>
	/// <param name="texture">Texture.</param>
	void loadHuaBan (Transform child, Texture texture, string frameId, string artworkid, string type)
	{

		GameObject h = GameObject.Find ("Picture");
		// A video board copies the file name from the board it replaces so the same clip stays
		// attached.
		if (type.Equals ("video")) {
			
			//instantiate the special prefab of video 		
			g = Instantiate (Resources.Load ("videohuaban", typeof(GameObject))) as GameObject;
			g.transform.GetChild (0).GetComponent<MediaPlayerCtrl> ().m_strFileName = child.transform.GetChild (0).GetComponent<MediaPlayerCtrl> ().m_strFileName;
		} else {
			//实例化图片平面
			g = Instantiate (Resources.Load ("huaban", typeof(GameObject))) as GameObject;
		}
		//隐藏原有的同名画作
		for (int i = 0; i < h.transform.childCount; i++) {
			// The original with this artwork id is hidden rather than destroyed, and the new copy
			// takes its name.
			if (h.transform.GetChild (i).name == artworkid) {
				h.transform.GetChild (i).gameObject.SetActive (false);
			}
		}
		GameObject TempPhotoFrame = GameObject.Find ("TemporaryPicture");
		if (TempPhotoFrame.transform.childCount > 0) {
			for (int i = 0; i < TempPhotoFrame.transform.childCount; i++) {
				if (TempPhotoFrame.transform.GetChild (i).name == artworkid) {
					Destroy (TempPhotoFrame.transform.GetChild (i).gameObject);
				}
			}
		}
		//keep accord with  the previous picture's names of picture      
		g.name = artworkid;
		g.transform.GetChild (0).GetComponent<Renderer> ().material.SetTexture ("_MainTex", texture);
		g.AddComponent<CloserView> ();
		//after instantiating a prefab of picture ,executing the change of size
		g.transform.parent = GameObject.Find ("TemporaryPicture").transform;
		LoadPhotoFrame.Father = g.transform.GetChild (0).gameObject;
		//find GameObject named Initiallize of GameObject
		InitInterface init = GameObject.Find ("Initialize").GetComponent<InitInterface> ();
		// The longer side is fixed at 1.3 and the other scaled by the aspect; e.g. 2600x1300 gives
		// 1300*(1300/2600)/1000 = 0.65.
		if (texture.width >= texture.height) {
			//宽超出1300时
			picScale = new Vector3 (1.0f, 1.3f, texture.height * (1300f / texture.width) / 1000f);
		} else {
			//高超出1300时
			picScale = new Vector3 (1.0f, texture.width * (1300f / texture.height) / 1000f, 1.3f);
		}
		//调用改变大小的方法
		g.transform.GetChild (0).transform.localScale = picScale;
		// The frame handler is called after LoadPhotoFrame.Father is set, so it applies the frame
		// to this board.
		init.eventHandler.EventTable ["photoFrameData"] (frameId);
		g.transform.eulerAngles = child.eulerAngles;
		g.transform.position = child.position;
	}
	
	void ActivePicture(){
		GameObject h= GameObject.Find("Picture");
		foreach (Transform ci in h.transform) {
			ci.gameObject.SetActive(false);
		}
	}
}
