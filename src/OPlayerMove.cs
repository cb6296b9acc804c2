using UnityEngine;

/// <summary>
/// Moves another visitor's avatar to the position the server reported: PlayerMove walks there at a
/// walking pace facing the way, Moving puts it there at once, des stops the walk.
/// </summary>
public class OPlayerMove : MonoBehaviour
{
    public Vector3 target;
    /// <summary>
    /// Set by HelloMen once a greeting has turned the visitors to face each other.
    /// </summary>
    public static bool isH;
    private bool walking;
    //步行速度，与PTMove摇杆推满时相同
    private float speed = 2f;

    public void PlayerMove()
    {
        walking = true;
        transform.LookAt(new Vector3(target.x, transform.position.y, target.z));
        GetComponent<Animator>().SetFloat("speed", 1);
    }

    public void Moving()
    {
        des();
        transform.position = target;
    }

    public void des()
    {
        walking = false;
        GetComponent<Animator>().SetFloat("speed", 0);
    }

    void Update()
    {
        if (walking)
        {
            transform.position = Vector3.MoveTowards(transform.position, target, speed * Time.deltaTime);
            if (transform.position == target)
            {
                des();
            }
        }
    }
}
