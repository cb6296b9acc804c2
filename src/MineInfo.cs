/*
 * Holds an expo id string for other scripts; its update hooks are empty.
 */
using UnityEngine;

public class MineInfo : MonoBehaviour {
	public string myExpoID; 

	void Start () {
	
	}
	
	void Update () {
	
	}
}
