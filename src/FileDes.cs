using System;
using System.IO;

/// <summary>
/// The encrypted binary (.bytes) form of the data tables. It has no decoder here: the game reads
/// its XML data (StaticDataMgr.forToolMode), see the README.
/// </summary>
public static class FileDes
{
    public static Stream DecryptDataToStream(byte[] data)
    {
        throw new NotSupportedException("Encrypted .bytes data is not supported; the game reads its XML data.");
    }

    public static void CloseStream()
    {
    }

    public static void EncryptFile(string srcFile, string destFile, bool deleteSrc)
    {
        throw new NotSupportedException("Encrypted .bytes data is not supported; the game reads its XML data.");
    }
}
