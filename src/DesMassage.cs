using UnityEngine;

/// <summary>
/// Hides the greeting pop-up after time seconds and clears HelloMen.isHello.
/// </summary>
public class DesMassage : MonoBehaviour {

    public float t;
    public float time;

	// Use this for initialization
	void Start () {
        t = 0;
	}
	
	// Update is called once per frame
	void Update () {
        if(t >= time)
        {
            HelloMen.isHello = false;
            this.gameObject.SetActive(false);
        }
        else
        {
            t += Time.deltaTime;
        }
	}

    public void Down()
    {
        // Setting t to time makes the next Update close it.
        t = time;
    }
}
