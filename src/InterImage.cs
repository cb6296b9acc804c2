/*
 * Every frame shows the usa sprite when Internationalization.inter is "en", and the chinese sprite
 * otherwise, including while inter is still null.
 */
using UnityEngine;

public class InterImage : MonoBehaviour {

    public Sprite chinese;
    public Sprite usa;


	// Update is called once per frame
	void Update () {
        if (Internationalization.inter=="en")
        {
            this.GetComponent<UnityEngine.UI.Image>().sprite = usa;
        }
        else
        {
            this.GetComponent<UnityEngine.UI.Image>().sprite = chinese;
        }
	}
}
