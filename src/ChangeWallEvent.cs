using UnityEngine;
using System.Collections;

public class ChangeWallEvent : MonoBehaviour
{
	private DataClass _dataClass;
	private string name;
	/// <summary>
	/// Textures are cached by name in WallDic; IsChangeFW marks that the visitor has changed a
	/// surface.
	/// </summary>
	public void loadWall(string name)
	{
		this.name = name;
		if (_dataClass == null) {
			_dataClass = DataClass.Initialize ();
		}
		_dataClass.IsChangeFW = true;
		if (_dataClass.WallDic.ContainsKey (this.name)) {
			ChangeWallTexture (_dataClass.WallDic [this.name]);
		} else {
			StartCoroutine (LoadWall (this.name));
		}
	}
	
	IEnumerator LoadWall(string name)
	{
		Debug.Log (UrlPath.WallUrl + "/" + name + ".jpg");
		WWW www = new WWW (UrlPath.WallUrl + "/" + name + ".jpg");
		yield return www;
		// A failed download changes nothing and is not cached, so a later pick downloads again.
		if (www.error != null) { Debug.Log (www.error); yield break; }
		_dataClass.WallDic [name] = www.texture;
		// Shown only while it is still the latest pick, so a slower download can't replace a newer one.
		if (name == this.name) ChangeWallTexture (www.texture);
		www.Dispose ();
	}
	
	public void ChangeWallTexture(Texture texture)
	{
		GameObject temp = GameObject.Find ("Wall");
		
		foreach (Transform child in temp.transform) {
			// Every child of Wall must have a testSaveName; material creates a copy for each
			// object.
			child.GetComponent<testSaveName> ().name=name;
			child.GetComponent<Renderer> ().material.SetTexture ("_MainTex", texture);
		}
	}
}
