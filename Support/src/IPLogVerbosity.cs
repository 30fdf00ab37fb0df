/*
 * Verbosity levels for GenericServer.logVerbosity; the event code tests only for Detailed.
 */
namespace Support
{
	public partial class IP
	{
		public enum IPLogVerbosity
		{
			Simple, Advanced, Detailed
		}
	}
}
