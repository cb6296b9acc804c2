using UnityEngine;

/// <summary>
/// Hands the street back to play when goToPlay is set, as DrawJoy.DrawOut does: every entry of
/// goding but the last (the joysticks) is shown and the last (the map panel Nice puts there) hidden.
/// </summary>
public class DrawSome : MonoBehaviour
{
    public GameObject[] goding;
    public static bool goToPlay;

    void Update()
    {
        if (goToPlay)
        {
            goToPlay = false;
            for (int i = 0; i < goding.Length - 1; i++)
            {
                goding[i].SetActive(true);
            }
            goding[goding.Length - 1].SetActive(false);
        }
    }
}
