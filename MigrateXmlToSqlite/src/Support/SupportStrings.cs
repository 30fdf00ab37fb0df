/*
 * String helpers for joining non-blank values and for converting between byte arrays and two-digit
 * hexadecimal text, plus null-for-empty conversions.
 */
using System;
using System.Linq;
using System.Text;

namespace Support
{
	/// <summary>
	/// The core purpose of this class is to provide string manipulation functions not available on the .NET Framework.
	/// </summary>
	static class SupportStrings
	{
		/// <summary>
		/// Skips null or blank entries and trims the rest, then removes the leading separator, so
		/// ", " with {" a", "", "b "} gives "a, b"; empty input returns "".
		/// </summary>
		public static string Join(string separator, string[] values)
		{
			StringBuilder sb = new StringBuilder();
			for (int index = 0; index < values.Length; index++)
			{
				if (!String.IsNullOrWhiteSpace(values[index]))
				{
					sb.Append(separator);
					sb.Append(values[index].Trim());
				}
			}

			if (sb.Length > separator.Length)
				sb.Remove(0, separator.Length);

			return sb.ToString();
		}

		/// <summary>
		/// Input of odd length throws; characters are not checked, so non-hex input gives wrong
		/// bytes instead of an error.
		/// </summary>
		public static byte[] BinHexStringToByteArray(this string hex)
		{
			if ((hex.Length % 2) == 1)
			{
				throw new Exception("The binary key cannot have an odd number of digits");
			}

			var arrLength = hex.Length >> 1;
			var arr = new byte[arrLength];

			for (int i = 0; i < arrLength; ++i)
			{
				// "1F" gives (1 << 4) + 15 = 31.
				arr[i] = (byte)((GetHexVal(hex[i << 1]) << 4) + (GetHexVal(hex[(i << 1) + 1])));
			}

			return arr;
		}

		static int GetHexVal(char hex)
		{
			int val = (int)hex;
			// Accepts either letter case: 'F' (70) minus 55 and 'f' (102) minus 87 both give 15.
			return val - (val < 58 ? 48 : (val < 97 ? 55 : 87));
		}

		/// <summary>
		/// Produces uppercase digits: byte 31 gives high nibble 1 as '1' and low nibble 15 as 0x37
		/// + 15 = 'F'.
		/// </summary>
		public static string ByteArrayToBinHexString(byte[] bytes)
		{
			var hex = new char[bytes.Length << 1];
			int b, a;

			for (int i = 0; i < bytes.Length; ++i)
			{
				a = bytes[i] & 0x0F;
				b = bytes[i] >> 4;

				hex[i << 1] = (char)(((b > 9) ? 0x37 : 0x30) + b);
				hex[(i << 1) + 1] = (char)(((a > 9) ? 0x37 : 0x30) + a);
			}

			return new string(hex);
		}

		public static string NullIfEmpty(string value)
		{
			if (!string.IsNullOrEmpty(value))
				return value;
			return null;
		}

		public static string NullIfWhiteSpace(this string value)
		{
			if (!string.IsNullOrWhiteSpace(value))
				return value;
			return null;
		}
	}
}
