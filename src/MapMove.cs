/*
 * Pans the camera by left-button drag and turns a quick, nearly still click into a pathfinding
 * target. Update records the press point, tracks the cursor while held, moves the transform
 * against the drag delta within the public bounds, and on release raycasts for a Ground hit.
 */
using UnityEngine;

public class MapMove : MonoBehaviour {
    Vector2 start;
    Vector2 move;
    //鼠标拖拽的响应时间
    float t;
    //鼠标点击的时间
    float m;
    /// <summary>
    /// x and d bound world x and n and b bound world z; panning toward a bound is allowed only
    /// while the position is still inside it.
    /// </summary>
    public float d,x,n,b,h;
    // Use this for initialization
    void Start()
    {
        t = 0;
        m = 0;
    }
	// Update is called once per frame
	void Update () {
        if (Input.GetMouseButtonDown(0))
        {
            start = Input.mousePosition;
        }

        if (Input.GetMouseButton(0))
        {
            move = Input.mousePosition;
            t += Time.deltaTime;
            m += Time.deltaTime;
        }

        if (Input.GetMouseButtonUp(0))
        {
            // A tap counts only if the cursor drifted under 35 pixels on each axis and the button
            // was held under 0.1 s, so a 40-pixel drag fails.
            if (move.x - start.x < 35f && start.x - move.x < 35f && move.y - start.y < 35f && start.y - move.y < 35f && m<0.1f)
            {
                Ray ray = GetComponent<Camera>().ScreenPointToRay(Input.mousePosition);
                RaycastHit hit;
                if (Physics.Raycast(ray, out hit))
                {
                    if (hit.collider.tag == "Ground" && !CantFinWay.cantFindWay)
                    {
                        TargetPosition.target = hit.point;
                        TargetPosition.isFinding = true;
                        DrawSome.goToPlay = true;
                    }
                }

            }
            // Setting start equal to move zeroes the delta, so panning stops after release.
            start = move;
            m=0;
        }

        if (move.x > start.x)
        {
            if (transform.position.x > x && move.x - start.x > 1f)
            {
                // Speed is the pixel delta times 5 per second, so a 10-pixel drag moves 50 units
                // per second in local space.
                transform.Translate(-Vector3.right * Time.deltaTime * (move.x - start.x) * 5f);
            }
        }
        if (move.x < start.x)
        {
            if (transform.position.x < d && start.x - move.x > 1f)
            {
                transform.Translate(-Vector3.right * Time.deltaTime * (move.x - start.x) * 5f);
            }
        }
        if (move.y > start.y)
        {
            if (transform.position.z > n && move.y - start.y > 1f)
            {
                transform.Translate(-Vector3.up * Time.deltaTime * (move.y - start.y) * 5f);
            }
        }
        if (move.y < start.y)
        {
            if (transform.position.z < b && start.y - move.y > 1f)
            {
                transform.Translate(-Vector3.up * Time.deltaTime * (move.y - start.y) * 5f);
            }
        }
        // Resampling start every 0.03 s limits the delta to recent motion rather than the whole
        // drag.
        if (Input.GetMouseButton(0) && t >= 0.03f)
        {
            start = Input.mousePosition;
            t = 0;
        }
	}
}
