namespace RawInput
{
    /// <summary>
    /// Whether a hat switch is held in some direction or released (centred).
    /// </summary>
    public enum HatSwitchState
    {
        HatSwitchReleased,
        HatSwitchPressed
    }
}
