using UnityEngine;
/******************************************************************/
/*
 * 文件描述：	添加旋转角度操作
 */
/******************************************************************/
public class FurnitureRotatingEvent : MonoBehaviour
{

	/// <summary>
	/// 旋转启用变量
	/// </summary>
	public static bool IsRotating = true;
	/// <summary>
	/// 鼠标坐标.
	/// </summary>
	private float OldMouseX;
	/// <summary>
	/// 数据结构类
	/// </summary>
	private DataClass _dataClass;

	void Start ()
	{
		_dataClass = DataClass.Initialize();
	}
	
	public void Update ()
	{
		// IsRotating is static, so turning it off stops rotation for every instance.
		if (IsRotating) {
			// A new press starts from where it is made, so only moving while held turns the object.
			if (Input.GetMouseButtonDown (0)) OldMouseX = Input.mousePosition.x;
			//当按下鼠标左键时执行旋转
			if (Input.GetMouseButton (0)) {
				// Only a change in mouse x turns the selected object; dragging 10 pixels left adds
				// 10 degrees to its y angle.
				if (OldMouseX != Input.mousePosition.x && _dataClass.PresentObject != null) {
				
					GameObject card = _dataClass.PresentObject;
					
					card.transform.eulerAngles = new Vector3 (card.transform.eulerAngles.x, card.transform.eulerAngles.y + (OldMouseX - Input.mousePosition.x), card.transform.eulerAngles.z);
				}
				// The last x is stored while the button is held, so the next frame rotates by the
				// difference only.
				OldMouseX = Input.mousePosition.x; //记录
			}
		}
	}
}
