using System;
using System.Windows.Forms;
using Support;
using Support.WindowsWinApi;
using Microsoft.Win32;

namespace GameplayTimeTracker
{
	/// <summary>
	/// Main program class
	/// </summary>
	internal static class Program
	{
		/// <summary>
		/// Set during the run; acted on only after all resources are disposed, so the new process
		/// does not find the old instance still active.
		/// </summary>
		private static bool restartRequired = false;

		public static void RequireRestart()
		{
			restartRequired = true;
		}

		[STAThread]
		private static void Main(string[] args)
		{
			using (SingleInstanceManager.Instance)
			{
				// add an event handler just in case a second instance happens to run
				SingleInstanceManager.Instance.ExistingInstanceActivated +=
					Instance_ExistingInstanceActivated;

				// add an event handler just in case a second instance tries to start and fails to activate the existing one
				SingleInstanceManager.Instance.ExistingInstanceNotActivated +=
					Instance_ExistingInstanceNotActivated;

				// start the application - if an existing instance exists, the method will return false
				if (!SingleInstanceManager.Instance.TryStart(System.Reflection.Assembly.GetExecutingAssembly(), true))
				{
					return;
				}

				// UI-thread exceptions go to Application_ThreadException instead of the default
				// dialog.
				System.Windows.Forms.Application.SetUnhandledExceptionMode(UnhandledExceptionMode.CatchException);

				System.Windows.Forms.Application.ThreadException += Application_ThreadException;

				AppDomain.CurrentDomain.UnhandledException += CurrentDomain_UnhandledException;

				// The handler is attached after TryStart, so a second instance that exits early
				// never subscribes.
				SystemEvents.SessionEnded += SystemEvents_SessionEnded;

				if (args.Length > 0 && args[0].ToLower() == "-verbose-log")
				{
					VerboseLog.Enabled = true;
				}

				System.Windows.Forms.Application.EnableVisualStyles();
				System.Windows.Forms.Application.SetCompatibleTextRenderingDefault(false);

				using (ApplicationCore.Instance)
				{
					if (!ApplicationCore.Instance.Initialize())
					{
						return;
					}

					// Blocks until the hidden form's message loop ends; the save steps below run
					// only after a normal exit.
					System.Windows.Forms.Application.Run(ApplicationCore.Instance.HiddenFormInstance);

					ApplicationCore.Instance.ShowNotificationWindow(
						System.Windows.Forms.Application.ProductName,
						ApplicationCore.Instance.Localization.LocalizeString("Saving user data to disk..."),
						0,
						NotificationMessageType.Information);
					
					// Lets the notification window paint before the blocking save starts.
					System.Windows.Forms.Application.DoEvents();

					// in case system session end was not properly catched or happened after ended session
					ApplicationCore.Instance.GameDetector.EndCurrentApplicationSession(true);

					ApplicationCore.Instance.HideNotificationWindow();
				}
			}

			// The handler may already have removed itself; removing it again has no effect.
			SystemEvents.SessionEnded -= SystemEvents_SessionEnded;

			Log.LogEventToFile("Program shutdown");

			if (restartRequired)
			{
				Log.LogEventToFile("Program restart");
				// Restart runs after both using blocks have released the single-instance lock.
				System.Windows.Forms.Application.Restart();
			}
		}

		private static void Instance_ExistingInstanceNotActivated(object sender, EventArgs e)
		{
			SupportMessages.ShowInformationMessage(
				null,
				"Unable to notify application instance which is already running.\r\n" +
				"The application may already be running under different user account.");
		}

		private static void Instance_ExistingInstanceActivated(
			object sender,
			EventArgs e)
		{
			// This event can be raised off the UI thread, so the form call is marshalled through
			// the hidden form.
			ApplicationCore.Instance.HiddenFormInstance.Invoke(
				(Action)ApplicationCore.Instance.DisplayMainForm);
		}

		private static void SystemEvents_SessionEnded(object sender, SessionEndedEventArgs e)
		{
			// Unsubscribed first so the session wrap-up runs at most once from this handler.
			SystemEvents.SessionEnded -= SystemEvents_SessionEnded;

			// Logoff and system shutdown both end the session here; the process may be ended
			// before the save after the message loop runs.
			if (e.Reason == SessionEndReasons.SystemShutdown || e.Reason == SessionEndReasons.Logoff)
			{
				Log.LogEventToFile("Windows session is ended");
				// wrap-up the last session
				ApplicationCore.Instance.GameDetector.EndCurrentApplicationSession(true);
			}
		}

		/// <summary>
		/// Handles the unhandled exceptions
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
		{
			// On out of memory, logging or showing a dialog could fail again, so the process is
			// terminated at once.
			var outOfMemoryException = e.ExceptionObject as OutOfMemoryException;
			if (outOfMemoryException != null)
			{
				Environment.FailFast(outOfMemoryException.Message);
				return;
			}

			try
			{
				Log.LogExceptionToFile(e.ExceptionObject as Exception);
				MessageBox.Show(
					"Application has encountered an unexpected error:\r\n\r\n" +
					e.ExceptionObject + "\r\n\r\n" +
					"Application has been terminated.\r\n" +
					"Please contact the developer!",
					System.Windows.Forms.Application.ProductName,
					MessageBoxButtons.OK,
					MessageBoxIcon.Error);
			}
			finally
			{
				System.Windows.Forms.Application.Exit();
			}
		}

		/// <summary>
		/// Handles the thread exceptions
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private static void Application_ThreadException(object sender, System.Threading.ThreadExceptionEventArgs e)
		{
			var outOfMemoryException = e.Exception as OutOfMemoryException;
			if (outOfMemoryException != null)
			{
				Environment.FailFast(outOfMemoryException.Message);
				return;
			}

			try
			{
				Log.LogExceptionToFile(e.Exception);
				MessageBox.Show(
					"Application has encountered an unexpected error:\r\n\r\n" +
					e.Exception.Message + "\r\n\r\n" +
					 "Application has been terminated.\r\n" +
					 "Please contact the developer!",
					 System.Windows.Forms.Application.ProductName,
					 MessageBoxButtons.OK,
					 MessageBoxIcon.Error);
			}
			finally
			{
				System.Windows.Forms.Application.Exit();
			}
		}
	}
}
