namespace GameplayTimeTracker
{
    public enum ApplicationType
    {
        WinApi,
        Uwp,
        Emulated,
        Unsupported
    }

    /// <summary>
    /// Chooses how binary data is written out as text.
    /// </summary>
    public enum BinaryEncoding
    {
        Hex,
        Base64
    }

    public enum DirectInputWrapper
    {
        SharpDX,
        ManagedDirectX
    }

    public enum GraphicsPlatform
    {
        Unknown,
        DirectX,
        OpenGL
    }

    /// <summary>
    /// Values a list view column can be set to show.
    /// </summary>
    public enum ListViewColumnParameter
    {
        TotalRuntime,
        TotalInteractiveRuntime,
        /// <summary>
        /// Idle runtime is full runtime minus interactive runtime.
        /// </summary>
        TotalIdleRuntime,
        LastRuntime,
        LastInteractiveRuntime,
        FirstRunDate,
        LastRunDate,
        RunCount,
        FolderSize
    }

    public enum ProcessArchitecture
    {
        Win32,
        Win64
    }

    /// <summary>
    /// None means no corner has been chosen.
    /// </summary>
    public enum WindowLocation
    {
        None,
        TopLeft,
        TopRight,
        BottomLeft,
        BottomRight
    }
}
