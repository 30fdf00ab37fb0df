namespace RawInput
{
    /// <summary>
    /// Whether a keyboard key went down or came up in a raw keyboard report.
    /// </summary>
    public enum KeyState
    {
        Released,
        Pressed
    }
}
