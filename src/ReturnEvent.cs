/*
 * Returns control to native host code linked into the app by calling the external _Return with an
 * empty string.
 */
using UnityEngine;
using System.Runtime.InteropServices;
using LitJson;

/// <summary>
/// 室内设计Return类，执行Object-C代码
/// </summary>
public class ReturnEvent : MonoBehaviour
{

	[DllImport("__Internal")]
	private static extern void _Return (string Exit);
	public static void ExitClick ()
	{
		Debug.Log ("返回");
		_Return (string.Empty);
	}
} 
