using UnityEngine;

public class PeopleOnLine : MonoBehaviour {
	public static int size;
	// Use this for initialization
	void Start () {
		// Resets the shared count whenever any instance starts; the count is static.
		size = 0;
	}
	
	// Update is called once per frame
	void Update () {
		GetComponent<UnityEngine.UI.Text> ().text = "在线人数\n"+size.ToString ();
	}
}
