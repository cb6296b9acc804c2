/*
 * Builds a four-sided frame around a picture board from two downloaded pieces, a side bar and a
 * corner piece. Both are cached in DataClass.PhotoFrame under a frame key and under that key plus
 * "_Angle". PhotoFrameData looks the key up and either builds at once or first downloads both
 * asset bundles. LoadData then reads the pair back, and initPhotoFrame clones them onto the top,
 * bottom, left and right edges of the static Father. Father must point at the board before
 * PhotoFrameData is called, and it is read only when LoadData runs, which after a download is when
 * that download finishes.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class LoadPhotoFrame : MonoBehaviour {
	public static GameObject Father;
	private static GameObject PhotoFrame;
	private static GameObject jiao;

	private DataClass _dataClass;

	/// <summary>
	/// The split input is kept in a field so the download coroutine can still read the cache key
	/// after each yield.
	/// </summary>
	private string[] data;

	/// <summary>
	/// Takes either "frameId" or a "prefix|frameId" string; the cached key is the part after the
	/// bar when present, else the whole string. A frame that can't be downloaded is left off.
	/// </summary>
	public void PhotoFrameData(string name)
	{
		Debug.Log (name);
		data = name.Split ('|');
		_dataClass = DataClass.Initialize ();
		if (data.Length > 1) {
			if (_dataClass.PhotoFrame.ContainsKey (data [1])) {
				LoadData (data [1]);
			} else {
				// The download uses the part before the bar while the cache check used the part
				// after it: "a|7" checks key "7", downloads bundle "a" and stores it under "7".
				StartCoroutine (loadPhotoFrame (data [0]));
			}
		} else {
			if (_dataClass.PhotoFrame.ContainsKey (name)) {
				LoadData (name);
			} else {
				StartCoroutine (loadPhotoFrame (name));
			}
		}
	}









	IEnumerator loadPhotoFrame(string name)
	{	
		Debug.Log(UrlPath.PhotoFrameUrl+"/"+name+"/"+name+".assetbundle");
		WWW www=new WWW(UrlPath.PhotoFrameUrl+"/"+name+"/"+name+".assetbundle");
		yield return www;
		if (www.error != null) { Debug.Log(www.error); yield break; }
		// The key is the last part of data: the part after the bar, or the whole name without one.
		_dataClass.AddPhotoFrame(data[data.Length - 1],www.assetBundle.mainAsset);
		// The corner bundle is fetched only after the side bar arrives, and LoadData runs only
		// once both pieces are stored.
		www=new WWW(UrlPath.PhotoFrameUrl+"/"+name+"/"+name+"_Angle.assetbundle");
		yield return www;
		if (www.error != null) { Debug.Log(www.error); yield break; }
		_dataClass.AddPhotoFrame(data[data.Length - 1]+"_Angle",www.assetBundle.mainAsset);
		LoadData(data[data.Length - 1]);
		ToolFile.GarbageCollection ();
	}



	private void LoadData(string name)
	{
		PhotoFrame = _dataClass.PhotoFrame [name] as GameObject;
		jiao = _dataClass.PhotoFrame [name + "_Angle"] as GameObject;
		initPhotoFrame (PhotoFrame,jiao);
	}



	private void initPhotoFrame(GameObject p,GameObject j)
	{
		AddUpBox (Father, p, j);
		AddDownBox (Father, p, j);
		AddLeftBox (Father,p,j);
		AddRightBox (Father,p,j);


	}














	/// <summary>
	/// Clones the side bar, stretches its length (local y) to the board's height and tiles the
	/// texture by the same factor so it repeats rather than stretches, so a board scale of 1.3
	/// gives a tiling of 1.3. The corner clone is pushed (1.3 − 1) / 2 = 0.15 along z, and its
	/// second child's texture is offset by 1.3 so the pattern continues. The bar is flipped 180° in
	/// x from the board, placed at the board's top edge using its render bounds, then parented to
	/// the board.
	/// </summary>
	public static void AddUpBox(GameObject father,GameObject photoFrame,GameObject angle)
	{
		
		photoFrame=Instantiate(photoFrame);
		photoFrame.transform.localScale=new Vector3(1,father.transform.localScale.y,1);
		photoFrame.transform.GetComponent<Renderer>().material.SetTextureScale("_MainTex",new Vector2(photoFrame.transform.localScale.y,1));
		photoFrame.name="up";
		angle=Instantiate(angle);



		// The clone has no parent yet, so its world position equals its local position here.
		angle.transform.localPosition=new Vector3(angle.transform.position.x,angle.transform.position.y,angle.transform.position.z+(photoFrame.transform.localScale.y-1)/2);
		angle.transform.GetChild(1).GetComponent<Renderer>().material.SetTextureOffset("_MainTex",new Vector2(photoFrame.transform.localScale.y,0));

		angle.transform.parent=photoFrame.transform;
		photoFrame.transform.eulerAngles=new Vector3(father.transform.eulerAngles.x-180,father.transform.eulerAngles.y,father.transform.eulerAngles.z);
		photoFrame.transform.position=new Vector3(father.transform.position.x,father.transform.position.y+father.transform.GetComponent<Renderer>().bounds.extents.y,father.transform.position.z);
		photoFrame.transform.parent=father.transform;



	}

	/// <summary>
	/// Same build as AddUpBox, but the bar keeps the board's rotation and sits at the board's
	/// bottom edge.
	/// </summary>
	public static void AddDownBox(GameObject father,GameObject photoFrame,GameObject angle)
	{
		
		photoFrame=Instantiate(photoFrame);
		photoFrame.transform.localScale=new Vector3(1,father.transform.localScale.y,1);
		photoFrame.transform.GetComponent<Renderer>().material.SetTextureScale("_MainTex",new Vector2(photoFrame.transform.localScale.y,1));
		photoFrame.name="Down";
		angle=Instantiate(angle);
	
		angle.transform.localPosition=new Vector3(angle.transform.position.x,angle.transform.position.y,angle.transform.position.z+(photoFrame.transform.localScale.y-1)/2);
		angle.transform.GetChild(1).GetComponent<Renderer>().material.SetTextureOffset("_MainTex",new Vector2(photoFrame.transform.localScale.y,0));

		angle.transform.parent=photoFrame.transform;
		photoFrame.transform.position=new Vector3(father.transform.position.x,father.transform.position.y-father.transform.GetComponent<Renderer>().bounds.extents.y,father.transform.position.z);

		photoFrame.transform.eulerAngles=father.transform.eulerAngles;

		photoFrame.transform.parent=father.transform;
	}


	/// <summary>
	/// Like AddUpBox but along the board's width: the bar length follows the board's local z scale,
	/// it sits at the near z edge and it is turned 270° from the board in x.
	/// </summary>
	public static void AddLeftBox(GameObject father,GameObject photoFrame,GameObject angle)
	{
		
		photoFrame=Instantiate(photoFrame);
		photoFrame.transform.localScale=new Vector3(1,father.transform.localScale.z,1);
		photoFrame.transform.GetComponent<Renderer>().material.SetTextureScale("_MainTex",new Vector2(photoFrame.transform.localScale.y,1));
		photoFrame.name="Left";
		angle=Instantiate(angle);
		angle.transform.localPosition=new Vector3(angle.transform.position.x,angle.transform.position.y,angle.transform.position.z+(photoFrame.transform.localScale.y-1)/2);
		angle.transform.GetChild(1).GetComponent<Renderer>().material.SetTextureOffset("_MainTex",new Vector2(photoFrame.transform.localScale.y,0));

		angle.transform.parent=photoFrame.transform;
		photoFrame.transform.position=new Vector3(father.transform.position.x,father.transform.position.y,father.transform.position.z-father.transform.GetComponent<Renderer>().bounds.extents.z);
		photoFrame.transform.eulerAngles=new Vector3(father.transform.eulerAngles.x-270,father.transform.eulerAngles.y,father.transform.eulerAngles.z);
		photoFrame.transform.parent=father.transform;
	}

	/// <summary>
	/// Mirror of AddLeftBox at the far z edge; its x angle is set to −180 outright instead of being
	/// taken from the board.
	/// </summary>
	public static void AddRightBox(GameObject father,GameObject photoFrame,GameObject angle)
	{
		
		photoFrame=Instantiate(photoFrame);
		photoFrame.transform.localScale=new Vector3(1,father.transform.localScale.z,1);
		photoFrame.transform.GetComponent<Renderer>().material.SetTextureScale("_MainTex",new Vector2(photoFrame.transform.localScale.y,1));
		photoFrame.name="Right";
		angle=Instantiate(angle);
		angle.transform.localPosition=new Vector3(angle.transform.position.x,angle.transform.position.y,angle.transform.position.z+(photoFrame.transform.localScale.y-1)/2);
		angle.transform.GetChild(1).GetComponent<Renderer>().material.SetTextureOffset("_MainTex",new Vector2(photoFrame.transform.localScale.y,0));

		angle.transform.parent=photoFrame.transform;
		photoFrame.transform.position=new Vector3(father.transform.position.x,father.transform.position.y,father.transform.position.z+father.transform.GetComponent<Renderer>().bounds.extents.z);
		photoFrame.transform.eulerAngles=new Vector3(-180,father.transform.eulerAngles.y,father.transform.eulerAngles.z);
		photoFrame.transform.parent=father.transform;
	}
}
