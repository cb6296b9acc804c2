using UnityEngine;
using System.Collections;

public class ChangeFloorEvent : MonoBehaviour
{
	private DataClass _dataClass;
	private string name=string.Empty;
	/// <summary>
	/// Textures are cached by name in FloorDic, so a repeat choice needs no download.
	/// </summary>
	public void loadFloor(string name)
	{
		this.name = name;
		if (_dataClass == null) {
			_dataClass=DataClass.Initialize();
		}
		_dataClass.IsChangeFW = true;
		if (_dataClass.FloorDic.ContainsKey (this.name)) {
			ChangeFloorTexture (_dataClass.FloorDic[this.name]);
		} else {
			StartCoroutine (LoadFloor (this.name));
		}
	}
	
	IEnumerator LoadFloor(string name)
	{
		Debug.Log (UrlPath.FloorUrl + "/" + name + ".jpg");
		WWW www = new WWW (UrlPath.FloorUrl + "/" + name + ".jpg");
		yield return www;
		// A failed download changes nothing and is not cached, so a later pick downloads again.
		if (www.error != null) { Debug.Log (www.error); yield break; }
		_dataClass.FloorDic [name] = www.texture;
		// Shown only while it is still the latest pick, so a slower download can't replace a newer one.
		if (name == this.name) ChangeFloorTexture (www.texture);
		www.Dispose ();
	}
	
	public void ChangeFloorTexture(Texture texture)
	{
		GameObject temp = GameObject.Find ("Floor");//替换当前地板的贴图
		
		foreach (Transform child in temp.transform) {
			// Every child of Floor must have a testSaveName, which TextureLoad adds to each of
			// them.
			child.GetComponent<testSaveName> ().name=name;
			child.GetComponent<Renderer> ().material.SetTexture ("_MainTex", texture);
		}
	}
}
