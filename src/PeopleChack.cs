/*
 * When the saved number is 0, stores a random 1 to 3, then logs it.
 */
using UnityEngine;

public class PeopleChack : MonoBehaviour {

	void Start () {
		if (PlayerPrefs.GetInt ("number") == 0) {
			PlayerPrefs.SetInt ("number",Random.Range (1,4));
		}
		Debug.Log(PlayerPrefs.GetInt ("number"));
	}
}
