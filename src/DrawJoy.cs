/*
 * Draw hides every object in Joy and shows Panel, and DrawOut does the reverse, so the two calls
 * switch between the Joy objects and Panel.
 */
using UnityEngine;

public class DrawJoy : MonoBehaviour {

    public GameObject[] Joy;
    public GameObject Panel;

    public void Draw()
    {
        for (int i = 0; i < Joy.Length; i++)
        {
            Joy[i].SetActive(false);    
        }
        Panel.SetActive(true);
    }

    public void DrawOut()
    {
        for (int i = 0; i < Joy.Length ; i++)
        {
            Joy[i].SetActive(true);
        }
        Panel.SetActive(false);
    }
}
