/*
 * Appends timestamped UTF-8 entries to two log files whose paths are set through the static
 * properties. LogEventToFile writes to the general log. LogExceptionToFile formats exceptions into
 * the exception log and recurses into their inner exceptions. Each write opens the file in append
 * mode, writes one entry and closes it again. Any failure other than OutOfMemoryException is
 * caught and dropped, so logging errors do not reach callers.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Text;

namespace Support {
    static class Log {
        /// <summary>
        /// If this path is unset, the write in the private overload fails inside its catch and the
        /// entry is lost without notice.
        /// </summary>
        public static string LogFileName { get; set; }
        public static string ExceptionLogFileName { get; set; }

        public static void LogEventToFile(string logEntry) {
            LogEventToFile(LogFileName, logEntry);
        }

        public static void DeleteLogFile() {
            try {
                if (File.Exists(LogFileName)) {
                    File.Delete(LogFileName);
                }
            } catch (Exception ex) when (ex.GetType() != typeof(OutOfMemoryException)) {
                // Ignore
            }
        }

        /// <summary>
        /// An AggregateException logs every item of InnerExceptions between arrow markers; any
        /// other exception follows its single InnerException chain. For example, an exception with
        /// one inner exception produces four entries: the outer entry, "Inner exception -&gt;", the
        /// inner entry, then "Inner exception &lt;-".
        /// </summary>
        public static void LogExceptionToFile(Exception exception) {
            try {
                StringBuilder sb = new StringBuilder();
                sb.Append(exception.GetType().Name);
                sb.Append(": ");
                sb.AppendLine(exception.Message);
                if (exception.StackTrace != null) {
                    sb.AppendLine("Stack trace:");
                    sb.AppendLine(exception.StackTrace);
                }
                LogEventToFile(ExceptionLogFileName, sb.ToString());

                // This branch is tested first, so an aggregate's InnerException, which is the
                // first of its InnerExceptions, is not logged a second time by the else branch.
                if (exception is AggregateException aggregateException) {
                    LogEventToFile(ExceptionLogFileName, "Aggregate exceptions ->");
                    foreach (Exception loopException in aggregateException.InnerExceptions) {
                        LogExceptionToFile(loopException);
                    }
                    LogEventToFile(ExceptionLogFileName, "Aggregate exceptions <-");
                } else if (exception.InnerException != null) {
                    LogEventToFile(ExceptionLogFileName, "Inner exception ->");
                    LogExceptionToFile(exception.InnerException);
                    LogEventToFile(ExceptionLogFileName, "Inner exception <-");
                }
            } catch (Exception ex) when (ex.GetType() != typeof(OutOfMemoryException)) {
                // Ignore
            }
        }

        private static void LogEventToFile(string fileName, string logEntry) {
            try {
                StringBuilder message = new StringBuilder();
                // Local time, for example "2020.01.31 14:05:09 > text"; a multi-line entry gets
                // the prefix only on its first line.
                message.Append(DateTime.Now.ToString("yyyy.MM.dd HH:mm:ss"));
                message.Append(" > ");
                message.AppendLine(logEntry);
                byte[] encodedMessage = Encoding.UTF8.GetBytes(message.ToString());
                // FileMode.Append creates the file if it is missing, and FileShare.Read lets other
                // readers open it during the write.
                using (var fs = new FileStream(fileName, FileMode.Append, FileAccess.Write, FileShare.Read, 4096, FileOptions.None)) {
                    fs.Write(encodedMessage, 0, encodedMessage.Length);
                }
            } catch (Exception ex) when (ex.GetType() != typeof(OutOfMemoryException)) {
                // Ignore
            }
        }

        private static void LogAsyncCallback(IAsyncResult asyncResult) {
            try {
                ((FileStream)asyncResult.AsyncState).EndWrite(asyncResult);
            } catch (Exception ex) when (ex.GetType() != typeof(OutOfMemoryException)) {
                // Ignore
            }
        }
    }
}
