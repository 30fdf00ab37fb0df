/*
 * Appends timestamped text entries to two log files whose paths sit in static properties, one for
 * general events and one for exceptions. Both public logging methods funnel into the private
 * LogEventToFile. On every call it opens the file in append mode, writes one UTF-8 entry
 * synchronously and closes the file again. LogExceptionToFile formats an exception into one entry,
 * then recurses into its inner or aggregated exceptions between marker lines. Every failure except
 * an exact OutOfMemoryException is swallowed, so an unset path or a locked file silently drops the
 * entry.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity.Validation;
using System.IO;
using System.Text;

namespace Support
{
    internal static class Log
    {
        /// <summary>
        /// Path for general entries and the file DeleteLogFile removes; a relative path resolves
        /// against the process's current directory.
        /// </summary>
        public static string LogFileName { get; set; }

        /// <summary>
        /// Path used only by LogExceptionToFile, including its recursive calls for nested
        /// exceptions.
        /// </summary>
        public static string ExceptionLogFileName { get; set; }

        public static void LogEventToFile(string logEntry)
        {
            LogEventToFile(LogFileName, logEntry);
        }

        public static void DeleteLogFile()
        {
            // If the file is locked or access is denied, it is simply left in place.
            try
            {
                if (File.Exists(LogFileName))
                {
                    File.Delete(LogFileName);
                }
            }
            catch (Exception exception) when (exception.GetType() != typeof(OutOfMemoryException))
            {
            }
        }

        public static void LogExceptionToFile(Exception exception)
        {
            try
            {
                StringBuilder logEntry = new StringBuilder();

                // The first line has the form TypeName: message, for example
                // InvalidOperationException: Sequence contains no elements.
                logEntry.Append(exception.GetType().Name);
                logEntry.Append(": ");
                logEntry.AppendLine(exception.Message);

                // StackTrace is null for an exception that was created but never thrown, so the
                // section is skipped then.
                if (exception.StackTrace != null)
                {
                    logEntry.AppendLine("Stack trace:");
                    logEntry.AppendLine(exception.StackTrace);
                }

                // Entity Framework validation failures get one line per failing property, such as
                // EntityProperty: Name, ErrorMessage: text.
                if ((exception is DbEntityValidationException dbEntityValidationException) && (dbEntityValidationException.EntityValidationErrors != null))
                {
                    foreach (var validationResults in dbEntityValidationException.EntityValidationErrors)
                    {
                        foreach (var validationError in validationResults.ValidationErrors)
                        {
                            logEntry.Append("EntityProperty: ");
                            logEntry.Append(validationError.PropertyName);
                            logEntry.Append(", ErrorMessage: ");
                            logEntry.AppendLine(validationError.ErrorMessage);
                        }
                    }
                }

                // The outer exception is written before any nested ones, so the file reads from
                // outermost to innermost, each entry with its own timestamp.
                LogEventToFile(ExceptionLogFileName, logEntry.ToString());

                // An AggregateException's InnerException is only the first of InnerExceptions, so
                // all of them are walked here, and the else branch keeps that first one from being
                // logged twice.
                if (exception is AggregateException aggregateException)
                {
                    LogEventToFile(ExceptionLogFileName, "Aggregate exceptions ->");

                    foreach (Exception innerException in aggregateException.InnerExceptions)
                    {
                        // Each recursive call has its own try block, so a failure while logging
                        // one child does not stop its siblings.
                        LogExceptionToFile(innerException);
                    }

                    LogEventToFile(ExceptionLogFileName, "Aggregate exceptions <-");
                }
                else if (exception.InnerException != null)
                {
                    LogEventToFile(ExceptionLogFileName, "Inner exception ->");
                    LogExceptionToFile(exception.InnerException);
                    LogEventToFile(ExceptionLogFileName, "Inner exception <-");
                }
            }
            catch (Exception otherException) when (otherException.GetType() != typeof(OutOfMemoryException))
            {
            }
        }

        /// <summary>
        /// Saves log to file
        /// </summary>
        /// <remarks>
        /// We assume that this method is used to track errors. Therefore it is designed
        /// to prevent throwing an exception at the cost of possible data loss.
        /// Therefore we don't use asynchronous file operations here.
        /// </remarks>
        private static void LogEventToFile(string fileName, string logEntry)
        {
            try
            {
                StringBuilder logData = new StringBuilder();
                logData.Append(DateTime.Now.ToString("yyyy.MM.dd HH:mm:ss"));
                logData.Append(" > ");
                logData.AppendLine(logEntry);

                Byte[] buffer = System.Text.Encoding.UTF8.GetBytes(logData.ToString());
                // Append creates the file if it is missing and writes at its end; FileShare.Read
                // lets readers open it meanwhile, but a concurrent writer makes this open fail and
                // the entry is lost.
                using (FileStream sourceStream = new FileStream(fileName,
                    FileMode.Append, FileAccess.Write, FileShare.Read,
                    bufferSize: 4096, useAsync: false))
                {
                    sourceStream.Write(buffer, 0, buffer.Length);
                }
            }
            catch (Exception exception) when (exception.GetType() != typeof(OutOfMemoryException))
            {
            }
        }

        private static void LogAsyncCallback(IAsyncResult asyncResult)
        {
            try
            {
                ((FileStream)(asyncResult.AsyncState)).EndWrite(asyncResult);
            }
            catch (Exception exception) when (exception.GetType() != typeof(OutOfMemoryException))
            {
            }
        }
    }
}
