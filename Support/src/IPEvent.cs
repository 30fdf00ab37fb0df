/*
 * Declares the callback types for connection and send events, raw received data, typed messages of
 * the text protocol, and socket errors.
 */
namespace Support
{
	public partial class IP
	{
		public delegate void IPEvent(GenericServer Server, GenericClient Client, IPEventType EventType);
		public delegate void GenericReceive(GenericClient Client, byte[] Data);

		public delegate void IPReceive(object Client, int MessageType, byte[] Data);

		public delegate void OnSocketException(System.Net.Sockets.SocketException e);
	}
}
