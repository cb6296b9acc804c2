/*
 * Button handler firing the Initialize object's Finish event with an empty argument.
 */
using UnityEngine;

public class ExitUI : MonoBehaviour {
	public void ExitCheck(){
		InitInterface initInterface = GameObject.Find ("Initialize").GetComponent<InitInterface>();
		initInterface.eventHandler.EventTable["Finish"].Invoke (string.Empty);
	}
}
