/*
 * On start, saved number n selects myTexture[n - 1] for the first material.
 */
using UnityEngine;

public class ManClose : MonoBehaviour {
	//贴图数组
	public Texture[] myTexture;

	void Start(){
		GetComponent<Renderer>().materials[0].mainTexture = myTexture[PlayerPrefs.GetInt("number") - 1];
	}
	void Update(){
		
	}
}
