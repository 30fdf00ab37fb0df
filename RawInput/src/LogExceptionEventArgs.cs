/*
 * Wraps an exception in event data so a handler can log it. The object is kept exactly as passed,
 * including null.
 */
using System;

namespace RawInput
{
    public class LogExceptionEventArgs : EventArgs
    {
        readonly Exception exceptionObject;

        public LogExceptionEventArgs(Exception exceptionObject)
        {
            this.exceptionObject = exceptionObject;
        }

        public Exception ExceptionObject
        {
            get { return exceptionObject; }
        }
    }
}
