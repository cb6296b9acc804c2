using UnityEngine;

public class Nice : MonoBehaviour {
	// Use this for initialization
	void Start () {
		// Writes slot 2, so goding must hold at least three entries.
		GameObject.Find ("Directional Light").GetComponent<DrawSome> ().goding [2] = transform.GetChild(0).gameObject;
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
