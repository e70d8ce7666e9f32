/*
 * Abstract base for row records with an mID, filled from string columns or written and read as
 * binary.
 */
using UnityEngine;
using System.IO;

public abstract class BaseDataObject
{
    public int              mID     = 0;

    public abstract void OnSetValue(int colIdx, string strValue);

    public abstract void WriteToStream(BinaryWriter bw);

    public abstract void ReadFromStream(BinaryReader br);
}
