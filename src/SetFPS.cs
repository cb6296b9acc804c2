/*
 * Shows and cycles the target frame rate, saved under the fps key. Awake applies the saved value,
 * or 120 on the first run, and FPS steps 120 to 30 to 60 and back to 120.
 */
using UnityEngine;
using UnityEngine.UI;

public class SetFPS : MonoBehaviour {

	// Use this for initialization
	void Awake () {
        if(PlayerPrefs.GetInt("fps") == 0)
        {
            Application.targetFrameRate = 120;
            PlayerPrefs.SetInt("fps", 120);
            this.GetComponent<Text>().text = "120";
        }
        else
        {
            // A saved nonzero value is applied as it is.
            Application.targetFrameRate = PlayerPrefs.GetInt("fps");
            this.GetComponent<Text>().text = PlayerPrefs.GetInt("fps").ToString();
        }
	}
	
	public void FPS()
    {
        // At any other current rate, FPS changes nothing.
        if (Application.targetFrameRate == 120)
        {
            Application.targetFrameRate = 30;
            PlayerPrefs.SetInt("fps", 30);
            this.GetComponent<Text>().text = "30";
        }
        else if (Application.targetFrameRate == 30)
        {
            Application.targetFrameRate = 60;
            PlayerPrefs.SetInt("fps", 60);
            this.GetComponent<Text>().text = "60";
        }
        else if (Application.targetFrameRate == 60)
        {
            Application.targetFrameRate = 120;
            PlayerPrefs.SetInt("fps", 120);
            this.GetComponent<Text>().text = "120";
        }
    }
}
