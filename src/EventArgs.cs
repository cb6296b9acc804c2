/*
 * Declares an empty event-args base and a subclass whose single bool is static, so all instances
 * share it.
 */
using System;
using UnityEngine.SceneManagement;

//Unity4.6已经不再使用自带的事件系统，更改为UGUI系统，需要自己定义事件

public class EventArgs
{
	public EventArgs ()
	{
	}
}

public class MyDelegateArgs:EventArgs
{

	private static bool _delegateBool;

	public MyDelegateArgs ()
	{
	}
	public static bool DelegateBool {
		get { return _delegateBool; }
		set { _delegateBool = value; }
	}
}
