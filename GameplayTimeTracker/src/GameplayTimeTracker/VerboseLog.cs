/*
 * Passes log entries to Support.Log.LogEventToFile only while Enabled is true. Enabled starts
 * false, so nothing is written until a caller sets it.
 */
using System;

namespace GameplayTimeTracker
{
	static class VerboseLog
	{
		private static bool enabled = false;
		private static bool isNewExecutable = true;

		public static bool Enabled
		{
			get { return enabled; }
			set { enabled = value; }
		}

		public static void SetExecutableFileName(String executableFileName)
		{
		}

        public static void SetUwpFileName(String uwpFileName)
		{
		}

		public static void LogEventToFile(String logEntry)
		{
			if (enabled && isNewExecutable)
			{
				Support.Log.LogEventToFile(logEntry);
			}
		}
	}
}
