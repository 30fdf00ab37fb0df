/*
 * Declares the callback that reports the minimum, average and maximum ping delays in milliseconds.
 */
namespace Support
{
	public partial class IP
	{
		public delegate void Ping(int MinDelay, int AverageDelay, int MaxDelay);
	}
}
