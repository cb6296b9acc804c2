/*
 * Each frame moves this camera to the Player-tagged object, one unit higher.
 */
using UnityEngine;

/// <summary>
/// 镜头跟随自己
/// </summary>

public class HelloCamera : MonoBehaviour {
	void Start () {
	
	}
	
	/// <summary>
	/// With no Player-tagged object, the camera stays where it was.
	/// </summary>
	void Update () {

		//镜头位置跟自己相同
		if(GameObject.FindGameObjectWithTag("Player") != null)
		transform.position = new Vector3(GameObject.FindGameObjectWithTag ("Player").transform.position.x,GameObject.FindGameObjectWithTag ("Player").transform.position.y + 1,GameObject.FindGameObjectWithTag ("Player").transform.position.z);
	}
}
