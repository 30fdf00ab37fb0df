namespace RawInput
{
    /// <summary>
    /// State of a game controller button.
    /// </summary>
    public enum ButtonState
    {
        ButtonUp,
        ButtonDown
    }
}
