using System;

namespace RemotingInterface
{
    /// <summary>
    /// Custom EventArgs class for logging exception events.
    /// </summary>
    public class LogExceptionEventArgs : EventArgs
    {
        private readonly Exception exceptionObject;
        
        /// <summary>
        /// The exception is stored as given, with no null check, and cannot be changed after
        /// construction.
        /// </summary>
        public LogExceptionEventArgs(Exception exceptionObject)
        {
            this.exceptionObject= exceptionObject;
        }

        public Exception ExceptionObject { get { return exceptionObject; } }
    }

    /// <summary>
    /// Custom EventArgs class for logging internal message events.
    /// </summary>
    public class LogMessageEventArgs : EventArgs
    {
        private readonly string messageText;
        
        /// <summary>
        /// The text is stored as given, with no null check, and cannot be changed after
        /// construction.
        /// </summary>
        public LogMessageEventArgs(string messageText)
        {
            this.messageText= messageText;
        }

        public string MessageText { get { return messageText; } }
    }
}
