/*
 * Teleports the object tagged Player to 0.1 above the first child of the object found by name. It
 * faces the Player toward that object's centre and then sets DrawSome.goToPlay.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIToBuilding : MonoBehaviour {
    public string name;
	// Use this for initialization
	void Start () {
	
	}

    /// <summary>
    /// 传送到高楼
    /// </summary>
    //漫游主角移动到最高层
	public void Goto(){
        GameObject.FindGameObjectWithTag("Player").transform.position = new Vector3(GameObject.Find(name).transform.GetChild(0).transform.position.x, GameObject.Find(name).transform.GetChild(0).transform.position.y+0.1f, GameObject.Find(name).transform.GetChild(0).transform.position.z);
        // Looking at the child's height keeps the view level.
        GameObject.FindGameObjectWithTag("Player").transform.LookAt(new Vector3(GameObject.Find(name).transform.position.x, GameObject.Find(name).transform.GetChild(0).transform.position.y, GameObject.Find(name).transform.position.z));
        
        DrawSome.goToPlay = true;
	}
}
