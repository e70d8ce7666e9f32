/*
 * Holds one pet attribute upgrade rule: three integer costs keyed by mID. In text they come from
 * columns 1 to 4. In binary they are four Int32 values, written and read in the same order.
 */
using UnityEngine;

public class PetAttrUpRule : BaseDataObject
{

	public int mTurnConsume = 0;
	public int mAttackConsume = 0;
	public int mHpConsume = 0;
	public override void OnSetValue(int colIdx, string strValue)
	{
		// A blank or non-numeric cell throws from int.Parse, and columns past 4 are ignored.
		switch (colIdx)
		{
            case 1:
                 mID = int.Parse(strValue);
                 break;
			case 2:
				mTurnConsume = int.Parse(strValue);
				break;
			case 3:
				mAttackConsume = int.Parse(strValue);
				break;
			case 4:
				mHpConsume = int.Parse(strValue);
				break;
		}
	}


	public override void ReadFromStream(System.IO.BinaryReader br)
    {

     mID = br.ReadInt32();
		mTurnConsume = br.ReadInt32();
		mAttackConsume = br.ReadInt32();
		mHpConsume = br.ReadInt32();
	}
	public override void WriteToStream(System.IO.BinaryWriter bw)
	{
		bw.Write(mID);
		bw.Write(mTurnConsume);
		bw.Write(mAttackConsume);
		bw.Write(mHpConsume);
	}
}
