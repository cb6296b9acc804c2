using UnityEngine;
using System.Collections;

public class InPav : MonoBehaviour {	// Use this for initialization
	void Start () {
		// Zero vector means no saved spot, so a real spawn at the origin is never restored.
		if(BrockInfo.myPosition != Vector3.zero){
			transform.position = BrockInfo.myPosition;
		}
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	void OnTriggerEnter (Collider col) {
		UserData userData = UserData.Initialize ();
		// Entering a "Pav" trigger is ignored while TargetPosition.isFinding is true.
		if (!TargetPosition.isFinding && col.tag == "Pav") {
            GameObject.Find("Message").GetComponent<RunScript>().InPav();
			InitInterface initInterface = GameObject.Find("Initialize").GetComponent<InitInterface>();
			initInterface.eventHandler.EventTable ["GoToExpo"].Invoke (col.gameObject.GetComponent<PavInfo> ().name + "," + Application.loadedLevelName);
			// Saves the hall's first child position so returning to this scene spawns the avatar
			// there.
			BrockInfo.myPosition = col.transform.GetChild(0).transform.position;
			// The hall loads once the exit is reported and the host has heard Finish: a scene change
			// would stop this coroutine before its reply.
			StartCoroutine(ExitBrock(UrlPath.ExitBrock + userData.UserId + "&expoId=" + GameObject.Find("Message").GetComponent<MineInfo>().myExpoID + "&type=1&position=" + PlayerInfo.Info));
		}
    }
	IEnumerator ExitBrock(string url){
		WWW www = new WWW (url);
		yield return www;
		InitInterface initInterface = GameObject.Find("Initialize").GetComponent<InitInterface>();
		initInterface.eventHandler.EventTable ["Finish"].Invoke (string.Empty);
		Application.LoadLevel("Pavilion");
	}
}
