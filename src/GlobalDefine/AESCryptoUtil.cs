/*
 * Keeps a table of AES (Rijndael) encrypt and decrypt transforms, one for each key/IV pair, built
 * lazily on first use and selected by an index. Index i in the range 0 to TransformCnt−1 uses key
 * slot i % KeyCnt and IV slot i / KeyCnt, so 5 keys × 10 IVs give 50 combinations. A caller picks
 * an index, for example from GetRandIndex, and must pass the same index to AESDescrypt. Encryption
 * and decryption each run under their own lock, and one shared initialization lock guards building
 * the tables.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace GlobalDefine
{
	public class AESCryptoUtil
	{
		private static int[] ivIdxs = {3, 32, 20, 69, 24, 17, 46, 15, 26, 30};
		private static int IVCnt{get{return ivIdxs.Length;}}
		private static byte[] GetIV(int ivIdx)
		{
			// Takes 16 characters starting at the slot's offset + 2 and encodes them as UTF-8. The
			// largest offset, 69, reads up to character 87, inside the padded base string.
			return Encoding.UTF8.GetBytes(strIVBase.Substring(ivIdxs[ivIdx]+2, 16));
		}

		private static int[] keyIdxs = {42, 31, 24, 9, 14};
		private static int KeyCnt{get{return keyIdxs.Length;}}
		/// <summary>
		/// Padded to at least 128 characters so every offset slice used by GetKey fits.
		/// </summary>
		private static string strKeyBase = "<KEY_BASE_PLACEHOLDER>".PadRight(128, '0');
		private static byte[] GetKey(int keyIdx)
		{
			string strNum = 10.ToString();
			// Takes 30 characters (32 minus the two-character "10") starting at offset + 2, then
			// inserts "10" at position 10, giving 32 characters. The largest offset, 42, reads up
			// to character 74.
			return Encoding.UTF8.GetBytes(strKeyBase.Substring(keyIdxs[keyIdx]+2, 32-strNum.Length).Insert(10, strNum));

		}

		private static int Idx2KeyIdx(int idx)
		{
			int ret = 0;
			// For example, idx 23 uses key slot 23 % 5 = 3 and, in Idx2IvIdx, IV slot 23 / 5 = 4.
			ret = idx%KeyCnt;
			return ret;
		}

		private static int Idx2IvIdx(int idx)
		{
			int ret = 0;
			ret = idx/KeyCnt;
			return ret;
		}

		public static int TransformCnt
		{
			get
			{
				// 10 × 5 = 50 transforms, which is the size of both tables.
				return IVCnt * KeyCnt;
			}
		}

		private static Rijndael Aes = Rijndael.Create();
		private static ICryptoTransform[] CEncryptTransList = null;
		private static ICryptoTransform[] CDescryptTransList = null;

		private static object InitLock = new object();
		private static object EncryptLock = new object();
		private static object DescryptLock = new object();

		private static void Init()
		{
			lock(InitLock)
			{
				// The tables are built only if both are still null, so repeated calls under the
				// lock leave existing tables in place.
				if(CEncryptTransList==null && CDescryptTransList==null)
				{
					CEncryptTransList = new ICryptoTransform[IVCnt * KeyCnt];
					CDescryptTransList = new ICryptoTransform[IVCnt * KeyCnt];
					for(int i=0; i<TransformCnt; i++)
					{
						byte[] key = GetKey(Idx2KeyIdx(i));
						byte[] iv = GetIV(Idx2IvIdx(i));
						CEncryptTransList[i] = Aes.CreateEncryptor(key, iv);
						CDescryptTransList[i] = Aes.CreateDecryptor(key, iv);
					}
				}
			}
        }

        static System.Random rand = new System.Random();
        public static int GetRandIndex()
        {
            // The upper bound of Next is exclusive, so the result is 0 to 49.
            return rand.Next(0, TransformCnt);
        }

		public static byte[] AESEncrypt(byte[] inBytes, int idx, int inBytesOffset=0, int inBytesLength=-1)
		{
			lock (InitLock)
	        {
				// Init takes the same InitLock again, which Monitor allows because the lock is
				// reentrant for the owning thread.
				if (CEncryptTransList == null || CDescryptTransList == null)
				{
					Init();
				}
			}
			lock(EncryptLock)
			{
				// If the cached transform cannot be reused, a new one with the same key and IV
				// replaces it before use.
				if (!CEncryptTransList[idx].CanReuseTransform)
				{
					CEncryptTransList[idx] = Aes.CreateEncryptor(GetKey(Idx2KeyIdx(idx)), GetIV(Idx2IvIdx(idx)));
				}

				using (MemoryStream ms = new MemoryStream())
				{
					using (CryptoStream cStream = new CryptoStream(ms, CEncryptTransList[idx], CryptoStreamMode.Write))
					{
                        // A negative length means the whole array is encrypted and the offset is
                        // ignored.
                        if (inBytesLength < 0)
                        {
                            cStream.Write(inBytes, 0, inBytes.Length);
                        }
                        else
                        {
                            cStream.Write(inBytes, inBytesOffset, inBytesLength);
                        }
						// Writes the padded last block. With Rijndael's default CBC mode and PKCS7
						// padding, the output is the input rounded up to the next multiple of 16,
						// so 20 bytes become 32 and 16 bytes also become 32.
						cStream.FlushFinalBlock();

						//Destroy AES.
						Aes.Clear();

						return ms.ToArray();
					}
				}
			}
		}

		/// <summary>
		/// Accepts only a whole array; there are no offset or length parameters as in AESEncrypt.
		/// </summary>
		public static byte[] AESDescrypt(byte[] inBytes, int idx)
		{
			lock (InitLock)
			{
				if (CEncryptTransList == null || CDescryptTransList == null)
				{
					Init();
				}
			}
			lock(DescryptLock)
			{
				if (!CDescryptTransList[idx].CanReuseTransform)
				{
					CDescryptTransList[idx] = Aes.CreateDecryptor(GetKey(Idx2KeyIdx(idx)), GetIV(Idx2IvIdx(idx)));
				}

				using (MemoryStream ms = new MemoryStream())
				{
					using (CryptoStream cStream = new CryptoStream(ms, CDescryptTransList[idx], CryptoStreamMode.Write))
					{
						// Begin writing the secret message.
						cStream.Write(inBytes, 0, inBytes.Length);
						// Removing the padding throws CryptographicException if the data was
						// encrypted with a different index or has been altered.
						cStream.FlushFinalBlock();

						//Destroy AES.
						Aes.Clear();

						return ms.ToArray();
					}
				}
			}
		}

		private static string strIVBase = "<IV_BASE_PLACEHOLDER>".PadRight(128, '0');

	}
}
