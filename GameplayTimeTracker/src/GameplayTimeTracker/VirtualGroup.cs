namespace GameplayTimeTracker
{
    /// <summary>
    /// Built-in categories of the list of groups. VirtualGroupComparer orders them by their
    /// number, so the member order is the display order.
    /// </summary>
    public enum VirtualGroup
    {
        All,
        Unknown,
        Found,
        NotFound,
        Finished,
        Unfinished,
        Architecture64Bit,
        Architecture32Bit,
        PlatformDirectX,
        PlatformOpenGL,
        WinApi,
        UniversalWindowsPlatform
    }
}
