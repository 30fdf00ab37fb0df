namespace RawInput
{
    /// <summary>
    /// The mouse buttons a raw mouse report can carry.
    /// </summary>
    public enum MouseButton
    {
        Left,
        Right,
        Middle,
        XButton1,
        XButton2
    }
}
