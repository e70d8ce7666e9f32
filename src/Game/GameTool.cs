/*
 * Logging helpers that add a prefix and print only while isDebug is true, which it is not by
 * default.
 */
using UnityEngine;
using System;
namespace Game
{
	public class GameTool
	{
		public static bool isDebug = false;
		public static void Log(object param)
		{
			if (isDebug)
				Debug.Log("[Debug]--Game--->>>" + System.Convert.ToString(param));
		}
		public static void LogError(object param)
		{
			if (isDebug)
				Debug.LogError("[Debug]--Game--->>>" + System.Convert.ToString(param));
		}
	}
}
