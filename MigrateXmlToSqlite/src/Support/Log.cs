/*
 * Appends timestamped UTF-8 lines to two caller-set files, LogFileName for events and
 * ExceptionLogFileName for exception details. Each write opens the file in append mode and closes
 * it again. Any failure other than OutOfMemoryException is swallowed, so logging never interrupts
 * the caller and a failed entry is simply lost.
 */
using System;
using System.Data.Entity.Validation;
using System.IO;
using System.Text;

namespace Support
{
	static class Log
	{
		/// <summary>
		/// Must be set before logging; with a null path, opening the stream throws, the error is
		/// swallowed and the entry is dropped.
		/// </summary>
		public static string LogFileName { set; get; }

		public static string ExceptionLogFileName { set; get; }

		public static void LogEventToFile(string logEntry)
		{
			LogEventToFile(LogFileName, logEntry);
		}

		public static void DeleteLogFile()
		{
			try
			{
				if (File.Exists(LogFileName))
					File.Delete(LogFileName);
			}
			catch (Exception ex) when (ex.GetType() != typeof(OutOfMemoryException))
			{
			}
		}

		/// <summary>
		/// Writes type, message and stack trace as one entry, followed by one line for each
		/// property of any Entity Framework validation error. Nested exceptions are then logged
		/// recursively, each as its own timestamped entry between arrow markers.
		/// </summary>
		public static void LogExceptionToFile(Exception exception)
		{
			try
			{
				// Format exception information for the log file
				StringBuilder sb = new StringBuilder();
				sb.Append(exception.GetType().Name);
				sb.Append(": ");
				sb.AppendLine(exception.Message);

				if (exception.StackTrace != null)
				{
					sb.AppendLine("Stack trace:");
					sb.AppendLine(exception.StackTrace);
				}

				var dbEntityValidationException = exception as DbEntityValidationException;
				if (dbEntityValidationException != null && dbEntityValidationException.EntityValidationErrors != null)
				{
					foreach (var validationResult in dbEntityValidationException.EntityValidationErrors)
					{
						foreach (var validationError in validationResult.ValidationErrors)
						{
							sb.Append("EntityProperty: ");
							sb.Append(validationError.PropertyName);
							sb.Append(", ErrorMessage: ");
							sb.AppendLine(validationError.ErrorMessage);
						}
					}
				}

				LogEventToFile(ExceptionLogFileName, sb.ToString());

				// Aggregate exceptions are checked first, so their inner exceptions are each
				// logged once through InnerExceptions rather than again through InnerException.
				var aggregateException = exception as AggregateException;
				if (aggregateException != null)
				{
					LogEventToFile(ExceptionLogFileName, "Aggregate exceptions ->");
					foreach (var ex in aggregateException.InnerExceptions)
						LogExceptionToFile(ex);
					LogEventToFile(ExceptionLogFileName, "Aggregate exceptions <-");
				}
				else if (exception.InnerException != null)
				{
					LogEventToFile(ExceptionLogFileName, "Inner exception ->");
					LogExceptionToFile(exception.InnerException);
					LogEventToFile(ExceptionLogFileName, "Inner exception <-");
				}
			}
			catch (Exception ex) when (ex.GetType() != typeof(OutOfMemoryException))
			{
			}
		}

		static void LogEventToFile(string fileName, string logEntry)
		{
			try
			{
				StringBuilder sb = new StringBuilder();
				// The local time uses the same pattern as Constants.DateTimeFormat.
				sb.Append(DateTime.Now.ToString("yyyy.MM.dd HH:mm:ss"));
				sb.Append(" > ");
				sb.AppendLine(logEntry);
				byte[] buff = Encoding.UTF8.GetBytes(sb.ToString());
				// Append creates the file if it is missing, and FileShare.Read lets other readers
				// open it during the write.
				using (FileStream stream = new FileStream(fileName, FileMode.Append, FileAccess.Write, FileShare.Read, 4096, FileOptions.None))
					stream.Write(buff, 0, buff.Length);
			}
			catch (Exception ex) when (ex.GetType() != typeof(OutOfMemoryException))
			{
			}
		}

		static void LogAsyncCallback(IAsyncResult asyncResult)
		{
			try
			{
				((FileStream)asyncResult.AsyncState).EndWrite(asyncResult);
			}
			catch (Exception ex) when (ex.GetType() != typeof(OutOfMemoryException))
			{
			}
		}
	}
}
