/*
 * Static helpers that wrap MiniJSON serialization, clear Unity's cache and unused assets, and turn
 * backslash-u escape text into characters.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using MiniJSON;

//文件工具类

public class ToolFile
{
	//Json序列化对象
	public static string JsonSerialize(object o)
	{
		return Json.Serialize(o);
	}

	//反序列化Json成为字典
	public static Dictionary<string, object> JsonDeserializeDics(string Str)
	{
		// The as cast yields null when the JSON's top level is not an object.
		return Json.Deserialize(Str) as Dictionary<string, object>;
	}

	//反序列化Json成为List
	public static List<object> JsonDeserializeList(string Str)
	{
		// The as cast yields null when the JSON's top level is not an array.
		return Json.Deserialize(Str) as List<object>;
	}

	//反序列化字典成为Json字符串
	public static string JsonDeserializeString(Dictionary<string, object> dic)
	{
		return Json.Serialize(dic);
	}

	//清理缓存和gb
	public static void GarbageCollection()
	{
		Debug.Log("缓存使用情况：" + Caching.spaceOccupied);
		Caching.CleanCache();
		Resources.UnloadUnusedAssets();
		System.GC.Collect();
	}

	//Unicon转换为字符串
	public static string UniconToString(string str)
	{
		String outStr = String.Empty;
		if (!String.IsNullOrEmpty(str))
		{
			string[] strlist = str.Replace("\\", "").Split('u');
			try
			{
				for (int i = 1; i < strlist.Length; i++)
				{
					//将unicode字符转为10进制整数，然后转为char中文字符
					outStr += (char)int.Parse(strlist[i], System.Globalization.NumberStyles.HexNumber);
				}
			}
			catch (FormatException)
			{
				// On a parse failure the text is returned as it came.
				outStr = str;
			}
		}
		return outStr;
	}
}
