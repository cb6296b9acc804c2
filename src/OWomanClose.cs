/*
 * Swaps two material textures together: y indexes both arrays, so it must be valid in each.
 */
using UnityEngine;

public class OWomanClose : MonoBehaviour {
	//贴图数组
	public Texture[] myTexture;
	public Texture[] myTexture1;
	//改变贴图
	public void ChangeClose(int y){
		GetComponent<Renderer>().materials[0].mainTexture = myTexture[y];
		GetComponent<Renderer>().materials[1].mainTexture = myTexture1[y];
	}
}
