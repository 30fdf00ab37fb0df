/*
 * Turns strings into SHA-1 hex digests and encrypts or decrypts them with TripleDES under a key
 * derived from a passphrase. Both cipher methods derive the key and IV the same way, so a string
 * encrypted by one decrypts only through the other with the same passphrase. The ciphertext
 * travels as Base64 text.
 */
using System;
using System.IO;
using System.Text;
using System.Security.Cryptography;

namespace Support
{
	/// <summary>
	/// Crypto-containter
	/// </summary>
	public class Crypto
	{
		/// <summary>
		/// Creates SHA-1 string (40 symbols) from specified string (can use cyrillic characters)
		/// </summary>
		public static string GetHashFromString ( string Value )
		{
			SHA1CryptoServiceProvider SHA = new SHA1CryptoServiceProvider();

			// The same array first holds the encoded input and is then replaced by its 20-byte
			// digest.
			byte []Hash = Encoding.GetEncoding(1251).GetBytes(Value);
			Hash = SHA.ComputeHash(Hash);
			// BitConverter yields pairs like "0A-1B"; dropping the dashes and lowercasing gives
			// "0a1b", so 20 bytes become 40 hex characters.
			return BitConverter.ToString(Hash).Replace ( "-", null ).ToLower();
		}

		/// <summary>
		/// Encrypts string via TripleDES cipher with specified key
		/// </summary>
		public static string EncryptStringWithTripleDES ( string Data, string Key )
		{
			UTF8Encoding UTF8 = new UTF8Encoding();
			SHA1CryptoServiceProvider SHA1CSP = new SHA1CryptoServiceProvider();
			byte []HashKey = SHA1CSP.ComputeHash(UTF8.GetBytes(Key));
			TripleDESCryptoServiceProvider TripleDES = new TripleDESCryptoServiceProvider();
			// The 20-byte SHA-1 digest is grown to the TripleDES key length, 24 bytes by default,
			// with zero bytes filling the last four; the IV is then the first 8 bytes of that same
			// array.
			Array.Resize ( ref HashKey, TripleDES.Key.Length );
			TripleDES.Key = HashKey;
			Array.Resize(ref HashKey, TripleDES.IV.Length);
			TripleDES.IV = HashKey;

			ICryptoTransform Encryptor = TripleDES.CreateEncryptor();
			MemoryStream MemStream = new MemoryStream();
			CryptoStream CryptoStream = new CryptoStream(MemStream, Encryptor, CryptoStreamMode.Write);
			byte []Input = UTF8.GetBytes(Data);
			CryptoStream.Write(Input, 0, Input.Length);
			// FlushFinalBlock pads and writes the last block; without it the trailing bytes never
			// reach MemStream.
			CryptoStream.FlushFinalBlock();
			byte []Output = new byte[MemStream.Length];
			MemStream.Position = 0;
			MemStream.Read(Output, 0, Output.Length);
			CryptoStream.Close(); CryptoStream.Dispose();
			MemStream.Close(); MemStream.Dispose();

			return Convert.ToBase64String(Output);
		}

		/// <summary>
		/// Decrypts string via TripleDES cipher with specified key
		/// </summary>
		public static string DecryptStringWithTripleDES ( string Data, string Key )
		{
			UTF8Encoding UTF8 = new UTF8Encoding();
			SHA1CryptoServiceProvider SHA1CSP = new SHA1CryptoServiceProvider();
			byte[] HashKey = SHA1CSP.ComputeHash(UTF8.GetBytes(Key));
			TripleDESCryptoServiceProvider TripleDES = new TripleDESCryptoServiceProvider();
			// Must match the derivation in EncryptStringWithTripleDES byte for byte, or decryption
			// cannot recover the text.
			Array.Resize(ref HashKey, TripleDES.Key.Length);
			TripleDES.Key = HashKey;
			Array.Resize(ref HashKey, TripleDES.IV.Length);
			TripleDES.IV = HashKey;

			ICryptoTransform Decryptor = TripleDES.CreateDecryptor();
			MemoryStream MemStream = new MemoryStream();
			CryptoStream CryptoStream = new CryptoStream(MemStream, Decryptor, CryptoStreamMode.Write);
			byte []Input = Convert.FromBase64String(Data);
			CryptoStream.Write(Input, 0, Input.Length);
			CryptoStream.FlushFinalBlock();
			byte []Output = new byte[MemStream.Length];
			MemStream.Position = 0;
			MemStream.Read(Output, 0, Output.Length);
			CryptoStream.Close(); CryptoStream.Dispose();
			MemStream.Close(); MemStream.Dispose();

			return UTF8.GetString(Output);
		}

	}
}
