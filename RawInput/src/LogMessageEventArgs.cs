/*
 * Event data carrying one text message for logging, stored as given with no checks.
 */
using System;

namespace RawInput
{
    public class LogMessageEventArgs : EventArgs
    {
        readonly string messageText;

        public LogMessageEventArgs(string messageText)
        {
            this.messageText = messageText;
        }

        public string MessageText
        {
            get { return messageText; }
        }
    }
}
