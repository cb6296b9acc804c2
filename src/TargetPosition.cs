using UnityEngine;

/// <summary>
/// Walks the player to the spot tapped on the street map. isFinding stays set on the way, so InPav
/// ignores the halls passed, and clears on arrival.
/// </summary>
public class TargetPosition : MonoBehaviour
{
    public static Vector3 target;
    public static bool isFinding;
    //步行速度，与MoblioConller相同
    private float speed = 5f;

    void Update()
    {
        if (isFinding)
        {
            Vector3 goal = new Vector3(target.x, transform.position.y, target.z);
            transform.LookAt(goal);
            transform.position = Vector3.MoveTowards(transform.position, goal, speed * Time.deltaTime);
            if (transform.position == goal)
            {
                isFinding = false;
            }
        }
    }
}
