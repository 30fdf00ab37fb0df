using System;
using System.IO;

namespace Support
{
	/// <summary>
	/// Logger functions
	/// </summary>
	public class Log
	{
		/// <summary>
		/// If the application log-file does not exist, creates the new one. Then writes the message with a timestamp.
		/// </summary>
		public static void LogEventToFile( string applicationExecutableFullName, string logEntry )
		{
			// The log sits beside the executable with its extension replaced: "app.exe" becomes
			// "app.log".
			string logFileName = Path.ChangeExtension(applicationExecutableFullName, ".log");

			// Failures while writing are swallowed so that logging does not interrupt the caller.
			try
			{
				StreamWriter streamWriter;
				if (!File.Exists(logFileName))
				{
					streamWriter = File.CreateText(logFileName);
				}
				else
				{
					streamWriter = File.AppendText(logFileName);
				}

				// Uses local time, not UTC. Each entry is one line: timestamp, " > ", message.
				streamWriter.Write(DateTime.Now.ToString("yyyy.MM.dd HH:mm:ss"));
				streamWriter.Write(" > " + logEntry);
				streamWriter.WriteLine();
				streamWriter.Close();
			}
			catch
			{
				// IGNORE
			}

		}

		/// <summary>
		/// Deletes application log file
		/// </summary>
		public static void DeleteLogFile( string applicationExecutableFullName )
		{
			string logFileName = Path.ChangeExtension(applicationExecutableFullName, ".log");
			// Does nothing when no log exists.
			if (File.Exists(logFileName)) File.Delete( logFileName );
		}

	}
}
