/*
 * Converts strings to and from Base64 text using a given text encoding, or UTF-8 when none is
 * given. If the conversion inside the try fails, the original input string is returned instead.
 */
using UnityEngine;
using System;

namespace Common
{
		public sealed class Base64
	{
		public Base64 ()
		{
		}

		public static string EncodeBase64 (System.Text.Encoding encode, string source)
		{
			string encodedString = String.Empty;
			byte [] bytes = encode.GetBytes (source);
			try {
				encodedString = Convert.ToBase64String (bytes);
			} catch {
				encodedString = source;
			}
			return encodedString;
		}

		public static string EncodeBase64 (string source)
		{
			return EncodeBase64 (System.Text.Encoding.UTF8, source);
		}

		public static string DecodeBase64 (System.Text.Encoding encode, string result)
		{
			string decode = String.Empty;
			// This runs outside the try, so malformed Base64 text throws to the caller rather than
			// falling back to the input.
			byte [] bytes = Convert.FromBase64String (result);
			try {
				decode = encode.GetString (bytes);
			} catch {
				decode = result;
			}
			return decode;
		}

		public static string DecodeBase64 (string result)
		{
			return DecodeBase64 (System.Text.Encoding.UTF8, result);
		}
	}
}
