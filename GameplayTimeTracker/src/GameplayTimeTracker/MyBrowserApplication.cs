/*
 * An application entry for a browser game, found by its server URL rather than an executable.
 */
namespace GamePlayTimeTracker
{
	public class MyBrowserApplication : MyApplication
	{
		internal string ServerURL;
		internal string HomePageURL;

		public MyBrowserApplication()
		{
			this.ServerURL = null;
			this.HomePageURL = null;
		}
	}
}
