/*
 * Keeps static gender, user id and saved position shared across scenes; a button toggles gender
 * and shows child 1's prompt naming the new setting.
 */
using UnityEngine;

public class BrockInfo : MonoBehaviour {
	public static int gender;
	public static long UserID;
	public static Vector3 myPosition;
	void Start(){
		myPosition = Vector3.zero;
	}

	//按钮
	public void GetGender(){
		// Only values 0 and 1 toggle; any other gender does nothing, not even the prompt.
		if (gender == 1) {
			gender = 0;
			ShowPrompt(0);
		} else if (gender == 0) {
			gender = 1;
			ShowPrompt(1);
		} 
	}
	void ShowPrompt(int x){
		//关闭使用说明
		if (transform.GetChild (1).gameObject.activeSelf)
			transform.GetChild (1).gameObject.SetActive (false);

		//更改提示文字
		if (x == 1) {
			transform.GetChild (1).GetChild (0).GetComponent<UnityEngine.UI.Text> ().text = "更换性别成功，下次切换为男性";
		} else if(x == 0){
			transform.GetChild (1).GetChild (0).GetComponent<UnityEngine.UI.Text> ().text = "更换性别成功，下次切换为女性";
		}

		//重新开始计时
		SixTest.x = 0.0f;

		//显示提示信息
		transform.GetChild (1).gameObject.SetActive (true);
	}
}
