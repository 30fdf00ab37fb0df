using System;
using System.IO;

namespace Support
{
	/// <summary>
	/// CRC32 class-container
	/// </summary>
	public class CRC32
	{
		/// <summary>
		/// Reflected form of the CRC-32 polynomial, so the table and the right shifts in
		/// ProcessByte work least-significant bit first.
		/// </summary>
		private const UInt32 POLYNOMIAL = 0xedb88320;
		private UInt32 checksum;
		private UInt32[] table_CRC32 = new UInt32[256];

		public CRC32()
		{
			UInt32 dwCRC;
			for (int i = 0; i < 256; i++)
			{
				dwCRC = (UInt32)i;
				for (int j = 8; j > 0; j--)
				{
					if ((dwCRC & 1) == 1)
						dwCRC = (dwCRC >> 1) ^ POLYNOMIAL;
					else
						dwCRC >>= 1;
				}
				table_CRC32[i] = dwCRC;
			}
			// The register starts at all ones so that leading zero bytes still change the result.
			Reset();
		}

		//Сбрасывает контрольную сумму в начальное состояние.
		public void Reset()
		{
			checksum = 0xffffffff;
		}

		//Рассчитывает контрольную сумму очередного байта.
		public void ProcessByte( byte Value )
		{
			checksum = (checksum >> 8) ^ table_CRC32[Value ^ (checksum & 0xff)];
		}

		//Рассчитывает контрольную сумму байтового массива.
		public void ProcessByteArray( byte [] buffer, int count )
		{
			// Only buffer[0..count) is hashed; count must not exceed buffer.Length.
			for (int i = 0; i < count; i++)
				checksum = (checksum >> 8) ^ table_CRC32[buffer[i] ^ (checksum & 0xff)];	
		}

		//Рассчитывает контрольную сумму потока.
		public void ProcessStream(Stream stream)
		{
			if (stream.Length == 0) return;
			// Always hashes from the start of the stream, whatever its current position, so the
			// stream must be seekable.
			stream.Seek(0, SeekOrigin.Begin);
			for (int i = 0; i < stream.Length; i++)
				checksum = (checksum >> 8) ^ table_CRC32[stream.ReadByte() ^ (checksum & 0xff)];
		}

		//Возвращает текущее значение контрольной суммы.
		public UInt32 GetChecksum()
		{
			// The inversion pairs with the all-ones start. The register is left unchanged, so more
			// bytes can be added after this call.
			return ~checksum;
		}

	}
}
