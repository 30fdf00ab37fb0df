using System;

namespace Support
{
	/// <summary>
	/// The text of one log line, passed to the log event handlers.
	/// </summary>
	class LogEventArgs : EventArgs
	{
		public LogEventArgs(string message)
		{
			Message = message;
		}

		public string Message { get; }
	}
}
