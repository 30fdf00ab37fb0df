/*
 * Type codes written as the first byte of each encoded parameter.
 */
namespace Support
{
	public partial class IP
	{
		public enum MessageParamType
		{
			/// <summary>
			/// The declaration order fixes the byte values, from Byte 0 to DateTime 7, so
			/// reordering changes the wire format.
			/// </summary>
			Byte, Int32, UInt32, Int64, AnsiString, UnicodeString, ByteArray, DateTime
		}
	}
}
