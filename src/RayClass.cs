/*
 * Moves the camera by touch: two fingers pinch to change zoomDistance, and one finger drags the
 * camera along its own x and y axes. While two fingers are down, every frame places the camera
 * zoomDistance units behind target along the world z axis. That placement overrides any earlier
 * one-finger drag.
 */
using UnityEngine;

public class RayClass : MonoBehaviour {

    public GameObject cube;


    private Vector2 lastPos1;
    private Vector2 lastPos2;
    private float curSpeed;

    public Transform target; //标记对象的位置
    public float zoomDistance = 15; //镜头移动的缩放距离
    void Update()
    {
        //点击屏幕
        if (Input.touchCount > 1)
        {
            // A new pinch is measured from where its second finger comes down.
            if (Input.GetTouch(1).phase == TouchPhase.Began)
            {
                lastPos1 = Input.GetTouch(0).position;
                lastPos2 = Input.GetTouch(1).position;
            }
            if (Input.GetTouch(0).phase == TouchPhase.Moved || Input.GetTouch(1).phase == TouchPhase.Moved)
            {
                //记录当前屏幕坐标
                var curPos1 = Input.GetTouch(0).position;
                var curPos2 = Input.GetTouch(1).position;
                //判断两次按下的距离
                if (IsEnlarge(lastPos1, lastPos2, curPos1, curPos2))
                {
                    //镜头移动距离需要+或-
                    if (zoomDistance >= 5)
                    {
                        // Spreading the fingers eases zoomDistance toward 5 with SmoothDamp over
                        // about 0.6 s, keeping curSpeed from frame to frame, and pinching eases it
                        // toward 15.
                        zoomDistance = Mathf.SmoothDamp(zoomDistance, 5, ref curSpeed, 0.6f);
                    }
                }
                else //镜头缩小
                {
                    if (zoomDistance <= 15)
                    {
                        zoomDistance = Mathf.SmoothDamp(zoomDistance, 15, ref curSpeed, 0.6f);
                    }
                }

                // The clamp holds the range 5 to 15 even if SmoothDamp overshoots.
                zoomDistance = Mathf.Clamp(zoomDistance, 5, 15);

                //记录上一次的屏幕坐标
                lastPos1 = curPos1;
                lastPos2 = curPos2;

            }
            //需要移动到想要镜头可对准的位置
            var pos = target.position - (Vector3.forward * zoomDistance);
            transform.position = pos;

        }

        //拖动镜头
        if (Input.touchCount == 1) //有一个触摸点
        {
            if (Input.GetTouch(0).phase == TouchPhase.Moved) //且触摸点在移动
            {
                var curpos = Input.GetTouch(0).deltaPosition;
                // Moves opposite to the finger, scaled by frame time. For example, a 20 px move at
                // 0.02 s per frame shifts the camera 0.4 units.
                transform.Translate(-curpos.x * Time.deltaTime, -curpos.y * Time.deltaTime, 0.0f);

            }
        }
    }

    // //是否是方法调用前时的屏幕间距离要比现间距大小
    private bool IsEnlarge(Vector2 lastV1, Vector2 lastV2, Vector2 curV1, Vector2 curV2)
    {
        var lastDis = Vector2.Distance(lastV1, lastV2);
        var curDis = Vector2.Distance(curV1, curV2);
        return lastDis < curDis;
    }
}
