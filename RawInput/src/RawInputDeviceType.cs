namespace RawInput
{
    /// <summary>
    /// Device type of a listed input device. The first three values are the Windows RIM_TYPE*
    /// values; HID devices whose top-level usage is a joystick are told apart as RIM_TYPEJOYSTICK,
    /// gamepads stay RIM_TYPEHID.
    /// </summary>
    public enum RawInputDeviceType
    {
        RIM_TYPEMOUSE = 0,
        RIM_TYPEKEYBOARD = 1,
        RIM_TYPEHID = 2,
        RIM_TYPEJOYSTICK = 3
    }
}
