using UnityEngine;
using quicksdk;
using Common;
using LMConst;
using LMMsg;
using System.Security.Cryptography;
using System;
using Random = UnityEngine.Random;

namespace APaymentHelper
{
	/// <summary>
	/// These hold the same string values that exitGameCallBack compares as literals.
	/// </summary>
	public class ExitResult
	{
		/*退出SDK 返回 0,退出游戏 返回 1*/
		public const string SDKEXIT = "0";
		/*退出SDK 游戏无响应 返回 1 ,退出游戏 游戏无响应 返回 1 */
		public const string SDKEXIT_NO_PROVIDE = "1";
	}
}
