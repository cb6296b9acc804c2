/*
 * On start, saved number n selects index n - 1 in both texture arrays for materials 0 and 1.
 */
using UnityEngine;

public class WomanClose : MonoBehaviour {
	//贴图数组
	public Texture[] myTexture;
	public Texture[] myTexture1;
	void Start(){
		GetComponent<Renderer>().materials[0].mainTexture = myTexture[PlayerPrefs.GetInt("number") - 1];
		GetComponent<Renderer>().materials[1].mainTexture = myTexture1[PlayerPrefs.GetInt("number") - 1];
	}
	void Update(){

	}
}
