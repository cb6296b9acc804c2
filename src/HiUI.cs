using UnityEngine;

/// <summary>
/// Shows the greet button while a target is selected and the 5-second cooldown has run out.
/// </summary>
public class HiUI : MonoBehaviour {

    public GameObject say;
    public static float myTime;

	// Use this for initialization
	void Start () {
        myTime = 5;
	}
	
	// Update is called once per frame
	void Update () {
        if (myTime > 0)
        {
            myTime -= Time.deltaTime;
        }
        if(SayHello.isSelected && myTime <= 0)
        {
            say.SetActive(true);
        }
        else
        {
            say.SetActive(false);
        }
	}
}
