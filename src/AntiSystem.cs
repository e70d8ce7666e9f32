/*
 * Scales a reward amount by the local player's account mode: Normal keeps it, Half halves it and
 * rounds up, Zero gives 0, and any other mode gives -1.
 */
using UnityEngine;
using ClientNetMsg;
using ClientNetMsg.DataDef;

public class AntiSystem{
	private static CDAccount curAc;	//当前的CDAccount
	private AntiSystem() { }
	
	/// <summary>
	/// 当前实际应该给出的值
	/// </summary>
	/// <param name="normalNum"></param>
	/// <returns></returns>
	public static int GetCurAntiNum(int normalNum)
	{
		curAc = PlayerMgr.GetInstance().mLocalPlayer.GetAccount();
		switch (curAc.mFangChenMi)
		{
			case GlobalDefine.EFangChenMi.Normal:
				return normalNum;
			case GlobalDefine.EFangChenMi.Half:
				// For example, 5 becomes 3, while 0 and 1 both become 1 because of the floor
				// below.
				int num = Mathf.CeilToInt(normalNum * 0.5f);
				if (num < 1)
					num = 1;
				return num;
			case GlobalDefine.EFangChenMi.Zero:
				return 0;
			default:
				return -1;
		}
	}
	
	public static void SetAccount(CDAccount ac)
	{
		curAc = ac;
	}
}
