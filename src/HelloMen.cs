/*
 * Hello turns the Player-tagged object and GetHello.men to face each other on the horizontal plane
 * and sets OPlayerMove.isH. It also raises isHello, so later calls do nothing until DesMassage
 * clears the flag when its panel closes.
 */
using UnityEngine;

public class HelloMen : MonoBehaviour {

    public static bool isHello;

	// Use this for initialization
	void Start () {
        isHello = false;
	}
	
    public void Hello()
    {
        if(!isHello)
        {
            GameObject.FindGameObjectWithTag("Player").transform.LookAt(new Vector3(GetHello.men.transform.position.x, GameObject.FindGameObjectWithTag("Player").transform.position.y, GetHello.men.transform.position.z));
            GetHello.men.transform.LookAt(new Vector3(GameObject.FindGameObjectWithTag("Player").transform.position.x, GetHello.men.transform.position.y, GameObject.FindGameObjectWithTag("Player").transform.position.z));
            OPlayerMove.isH = true;
            isHello = true;
        }
    }
}
