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
        /// <summary>
        /// Disk space used by the application's folder.
        /// </summary>
        ApplicationCatalogueSize
    }

    /// <summary>
    /// Unknown is first, so it is the default value.
    /// </summary>
    public enum ProcessArchitecture
    {
        Unknown,
        Is32Bit,
        Is64Bit,
        Force32Bit
    }

    /// <summary>
    /// Disabled means no overlay indicator is shown.
    /// </summary>
    public enum WindowLocation
    {
        Disabled,
        Default,
        Center,
        UpperLeftCorner,
        UpperRightCorner,
        BottomLeftCorner,
        BottomRightCorner
    }
}
