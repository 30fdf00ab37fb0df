namespace GameplayTimeTracker
{
    /// <summary>
    /// Kind of a notification window message.
    /// </summary>
    internal enum NotificationMessageType
    {
        Information,
        Warning,
        Error
    }
}
