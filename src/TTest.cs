/*
 * Two button handlers, each loading a fixed scene by name.
 */
using UnityEngine;

public class TTest : MonoBehaviour {
	public void gg(){
		Application.LoadLevel ("ha");
	}
	public void aa(){
		Application.LoadLevel ("Block_798");
	}
}
