/*
 * Adds four rectangles to the DataClass list at startup: full-width top and bottom strips, plus
 * boxes at the lower left and lower right.
 */
using UnityEngine;

public class Rect2D : MonoBehaviour
{
    private DataClass _dataClass;

    // Use this for initialization
    private void Start()
    {
        _dataClass = DataClass.Initialize();
        //四个UI
        //Rect左上角和右下角为反对角线
        _dataClass.rects.Add(new Rect(0, 0, Screen.width, Screen.height / 11));//上
        // Screen.width / 33 and Screen.height / 11 use integer division, so at a height of 1080
        // the strips are 98 high.
        _dataClass.rects.Add(new Rect((Screen.width / 33), Screen.height / 1.5f, Screen.width / 6.45f, Screen.height / 3.5f));//左
        _dataClass.rects.Add(new Rect((Screen.width / 1.23f), Screen.height / 1.5f, Screen.width / 6.45f, Screen.height / 3.5f));//右
        _dataClass.rects.Add(new Rect(0, Screen.height - (Screen.height / 11), Screen.width, Screen.height / 11));//下
    }
}
