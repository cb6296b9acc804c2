using UnityEngine;

/// <summary>
/// Hides BrockInfo's prompt once it has shown for time seconds; BrockInfo sets x back to 0 each time
/// it shows the prompt.
/// </summary>
public class SixTest : MonoBehaviour
{
    public static float x;
    public float time;

    void Update()
    {
        if (x >= time)
        {
            this.gameObject.SetActive(false);
        }
        else
        {
            x += Time.deltaTime;
        }
    }
}
