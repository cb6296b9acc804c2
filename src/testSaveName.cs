/*
 * Tags a wall, floor or model part with its texture's name.
 */
using UnityEngine;

public class testSaveName : MonoBehaviour {

	public string name;
}
