/*
 * Swaps the first material's texture to myTexture[y] when called.
 */
using UnityEngine;

public class OManClose : MonoBehaviour {
	//贴图数组
	public Texture[] myTexture;
	//改变贴图
	public void ChangeClose(int y){
		GetComponent<Renderer>().materials[0].mainTexture = myTexture[y];

	}
}
