/*
 * Keeps one lazily created registry that maps names to DelegateHandler callbacks. Other classes
 * look up an entry by name and invoke it, for example EventTable["photoFrameData"] with a frame
 * id.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System;

/******************************************************************/
/*
 * 文件名称：	EventHandler.cs
 * 文件描述：	将所有事件委托保存进一个字典文件中，
 * 				因为委托中的参数类型不同，所以需要将它们转换成相同的类型
 */
/******************************************************************/

public class EventHandler
{
	/// <summary>
	/// 单例实例
	/// </summary>
	private static EventHandler _eventHandler;

	/// <summary>
	/// 所有界面委托系统。
	/// </summary>
	public Dictionary<string,DelegateHandler> EventTable = new Dictionary<string, DelegateHandler>();

	public static EventHandler Instance()
	{
		if (_eventHandler == null) {
			_eventHandler = new EventHandler ();
		}
		return _eventHandler;
	}

	/// <summary>
	/// If the name is already registered, its handler is replaced instead of throwing, so the last
	/// registration wins.
	/// </summary>
	public void addEventHandler(string name, DelegateHandler handler)
	{
		if (!EventTable.ContainsKey (name)) {
			EventTable.Add (name, handler);
		} else {
			EventTable[name]=handler;
		}
	}
}
