/*
 * Lists the events raised through IPEvent, from server open and close to per-send notifications.
 */
namespace Support
{
	public partial class IP
	{
		public enum IPEventType
		{
			ServerOpened, ServerClosed, ServerPortIsBusy,
			RemoteConnected, RemoteDisconnected,
			LocalConnecting, LocalConnected, LocalDisconnected,
			RemoteHostUnavailable, RemoteHostConnectionError,
			Tested,
			SendSyncCompleted, SendAsyncStarted, SendAsyncCompleted, SendAsyncFailed
		};
	}
}
