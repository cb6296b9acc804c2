/*
 * Lets the player edit one selected piece of furniture. While the left button is held, horizontal
 * pointer movement turns the piece in DataClass.PresentObject about its y axis. Dragging the piece
 * slides it across any hit object whose name contains floor. A short tap on another object ends
 * editing: it clears the outline color, removes this script from the piece and resets the shared
 * selection in DataClass, so the editing state lives there rather than here.
 */
using UnityEngine;

public class FurnitureControl : MonoBehaviour {
    Vector2 start;
    Vector2 move;
    float t;
    float m;
    float mTime;
    DataClass _dataClass;
    Ray ray; // 定义射线
    Vector3 rayPos; // 射线的起始位置

    void Start()
    {
        _dataClass = DataClass.Initialize();
    }

    //编辑家具模块
    public void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            start = Input.mousePosition;
        }
        if (Input.GetMouseButton(0))
        {
            // mTime counts how long the button is held while editing, and a release under 0.3 s
            // counts as a tap.
            if (_dataClass.isEditorFurniture) mTime += Time.deltaTime;
            move = Input.mousePosition;
            t += Time.deltaTime;
            m += Time.deltaTime;
            GameObject g = _dataClass.PresentObject;
            // Only the selected piece turns, whichever pieces carry this script: 0.2 degrees per
            // pixel of horizontal movement since start. Dragging left turns positive.
            if (g == this.gameObject)
                g.transform.eulerAngles = new Vector3(g.transform.eulerAngles.x, g.transform.eulerAngles.y + (start.x - move.x) * 0.2f, g.transform.eulerAngles.z);
        }
        if (Input.GetMouseButtonUp(0))
        {
            //射线确认物体
            if(mTime<0.3f && _dataClass.isEditorFurniture)
            {
                Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                RaycastHit hit;
                if (Physics.Raycast(ray, out hit))
                {
                    // A tap on the selected piece keeps it selected; with none selected there is
                    // nothing to end.
                    if (_dataClass.PresentObject != null && hit.collider.gameObject != _dataClass.PresentObject)
                    {
                        Debug.Log("afasfasfasgasgsdasfasfasgsafsgsfs");
                        {
                            _dataClass.PresentObject.GetComponent<Renderer>().material.SetColor("_OutlineColor", new Color(241, 255, 0, 0));
                            // Removing the script from the old piece stops its Update and drag
                            // handling.
                            _dataClass.PresentObject.GetComponent<FurnitureControl>().DestroyScript();
                            _dataClass.PresentObject = null;
                            _dataClass.isEditorFurniture = false;
                            mTime = 0;
                        }
                    }
                }
            }
            else if(_dataClass.isEditorFurniture)
            {
                // A long hold is not a tap, so the timer restarts for the next press.
                mTime = 0;
            }
            start = move;
            m = 0;
        }
        // Every 0.03 s of holding, start is reset to the pointer, so each frame's turn uses only
        // the movement in the current window rather than the movement since the press.
        if (Input.GetMouseButton(0) && t >= 0.03f)
        {
            start = Input.mousePosition;
            t = 0;
        }
    }

    //拖拽物体
    private void OnMouseDrag()
    {
        Debug.Log(23);
        ray = Camera.main.ScreenPointToRay(Input.mousePosition);//这是屏幕向射线，其中发射射线方向相反
        RaycastHit hit;
        if (Physics.Raycast(ray, out hit))//这里物体碰撞检测
        {
            Debug.DrawLine(ray.origin, hit.point);
            GameObject _floor = hit.collider.gameObject;
            if(_floor.name.Contains("floor") || _floor.name.Contains("Floor"))
            {
                // Keeps the piece's own height and takes only x and z from the hit point.
                this.transform.position = new Vector3(hit.point.x, transform.position.y, hit.point.z);
            }
        }
    }

    private void OnMouseUp()
    {
    }


    public void DestroyScript()
    {
        Destroy(this);
    }
}
