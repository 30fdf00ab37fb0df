/*
 * Immutable value holding a notification's caption, text, interval and message type; all four are
 * fixed in the constructor and exposed through read-only properties.
 */
using System.Data.Common;
using System.Data.Entity.Infrastructure;
using System.Data.Entity.Infrastructure.Annotations;
using System.Data.Entity.Migrations;
using System.Data.Entity.Migrations.Model;
using System.Data.SQLite;
using Support;

namespace GameplayTimeTracker
{
    internal class NotificationMessage
    {
        private readonly string caption;
        private readonly string text;
        private readonly int interval;
        private readonly NotificationMessageType messageType;

        /// <summary>
        /// Arguments are stored exactly as given, with no null or range checks.
        /// </summary>
        public NotificationMessage(string caption, string text, int interval, NotificationMessageType messageType)
        {
            this.caption = caption;
            this.text = text;
            this.interval = interval;
            this.messageType = messageType;
        }

        public string Caption { get { return caption; } }
        public string Text { get { return text; } }
        public int Interval { get { return interval; } }
        public NotificationMessageType MessageType { get { return messageType; } }
    }
}
