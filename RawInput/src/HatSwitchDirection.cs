namespace RawInput
{
    /// <summary>
    /// The eight hat switch directions, clockwise from Up in 45 degree steps, so the sector number
    /// computed by ControllerPointOfView casts straight to a direction.
    /// </summary>
    public enum HatSwitchDirection
    {
        Up,
        UpRight,
        Right,
        DownRight,
        Down,
        DownLeft,
        Left,
        UpLeft
    }
}
