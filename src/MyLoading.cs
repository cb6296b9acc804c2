/*
 * Animates a Text label by adding one dot every 0.15 seconds up to six dots, then starting over
 * from "Loading".
 */
using UnityEngine;

public class MyLoading : MonoBehaviour {

	// Use this for initialization
	void Start () {
         // First tick after 0.15 s, then every 0.15 s; InvokeRepeating finds Lod by its name
         // string, so renaming the method stops the animation.
         InvokeRepeating("Lod", 0.15f, 0.15f);
	}
	
    /// <summary>
    /// Reads the current text and writes the next state; for example, "Loading.." becomes
    /// "Loading...".
    /// </summary>
    private void Lod()
    {
        if (this.GetComponent<UnityEngine.UI.Text>().text == "Loading")
        {
            this.GetComponent<UnityEngine.UI.Text>().text = "Loading.";
        }
        else if (this.GetComponent<UnityEngine.UI.Text>().text == "Loading.")
        {
            this.GetComponent<UnityEngine.UI.Text>().text = "Loading..";
        }
        else if (this.GetComponent<UnityEngine.UI.Text>().text == "Loading..")
        {
            this.GetComponent<UnityEngine.UI.Text>().text = "Loading...";
        }
        else if (this.GetComponent<UnityEngine.UI.Text>().text == "Loading...")
        {
            this.GetComponent<UnityEngine.UI.Text>().text = "Loading....";
        }
        else if (this.GetComponent<UnityEngine.UI.Text>().text == "Loading....")
        {
            this.GetComponent<UnityEngine.UI.Text>().text = "Loading.....";
        }
        else if (this.GetComponent<UnityEngine.UI.Text>().text == "Loading.....")
        {
            this.GetComponent<UnityEngine.UI.Text>().text = "Loading......";
        }
        else
        {
            // This branch covers six dots and any other text, so the cycle has seven states and
            // takes about 1.05 s per loop.
            this.GetComponent<UnityEngine.UI.Text>().text = "Loading";
        }
    }
}
