/*
 * Entity type for one tracked application row, read and written through MainEntities.Applications.
 * One row combines identity and launch data, UWP package data, last-session and cumulative
 * statistics, options and four icon images. It links optionally to a group through GroupId and the
 * Groups navigation.
 */
namespace EFModels.Models
{
    using System;
    
    public partial class Applications
    {
        public long Id { get; set; }
        /// <summary>
        /// Nullable foreign key to Groups. Because MainEntities turns lazy loading off, the Groups
        /// navigation stays null after a plain query unless the group is included or already
        /// tracked by the same context.
        /// </summary>
        public Nullable<long> GroupId { get; set; }
        /// <summary>
        /// Stored as a string rather than the enum of the same name, so getting a
        /// GameplayTimeTracker.ApplicationType requires parsing it. GraphicsPlatform and
        /// ProcessArchitecture follow the same pattern.
        /// </summary>
        public string ApplicationType { get; set; }
        public string ProductName { get; set; }
        public string ProductDescription { get; set; }
        public string CompanyName { get; set; }
        public string ProductVersion { get; set; }
        public string ExecutableFileName { get; set; }
        public string LauncherFileName { get; set; }
        public string CommandLineArguments { get; set; }
        public long InstallationFolderPathOffset { get; set; }
        public string UwpPackageName { get; set; }
        public string UwpPackageFamilyName { get; set; }
        public string UwpActivationLink { get; set; }
        public string UwpLargeImageFileName { get; set; }
        public string IconFileName { get; set; }
        public Nullable<System.DateTime> ReleaseDate { get; set; }
        public string UserDataPath { get; set; }
        public string GameDefinitionFileName { get; set; }
        public string GraphicsPlatform { get; set; }
        public string ProcessArchitecture { get; set; }
        public long StatRunCount { get; set; }
        public long StatLastFullRuntime { get; set; }
        public long StatLastInteractiveRuntime { get; set; }
        public long StatTotalFullRuntime { get; set; }
        public long StatTotalInteractiveRuntime { get; set; }
        public long StatLongestFullRuntime { get; set; }
        public long StatLongestInteractiveRuntime { get; set; }
        /// <summary>
        /// Null when no timestamp is stored; the offset beside it is a non-nullable long.
        /// </summary>
        public Nullable<System.DateTime> StatFirstRunDateTimeUtc { get; set; }
        public long StatFirstRunDateTimeOffset { get; set; }
        public Nullable<System.DateTime> StatLastRunDateTimeUtc { get; set; }
        public long StatLastRunDateTimeOffset { get; set; }
        public long StatLastMouseButtonClickCount { get; set; }
        public long StatTotalMouseButtonClickCount { get; set; }
        public long StatLastMouseButtonClicksPerMinuteCount { get; set; }
        public long StatMaxMouseButtonClicksPerMinuteCount { get; set; }
        public long StatLastMousePointerMovementDistance { get; set; }
        public long StatTotalMousePointerMovementDistance { get; set; }
        public long StatLastMouseWheelRotation { get; set; }
        public long StatTotalMouseWheelRotation { get; set; }
        public long StatLastKeyboardKeyPressCount { get; set; }
        public long StatTotalKeyboardKeyPressCount { get; set; }
        public long StatLastKeyboardKeyPressesPerMinuteCount { get; set; }
        public long StatMaxKeyboardKeyPressesPerMinuteCount { get; set; }
        public long StatLastGameControllerButtonPressCount { get; set; }
        public long StatTotalGameControllerButtonPressCount { get; set; }
        public long StatLastGameControllerButtonClicksPerMinuteCount { get; set; }
        public long StatMaxGameControllerButtonClicksPerMinuteCount { get; set; }
        public bool OptShouldBeFinished { get; set; }
        public bool OptBackupGameFilesAfterEachSession { get; set; }
        public bool OptOverrideOverlayWindowLocation { get; set; }
        public string OptOverlayWindowLocation { get; set; }
        public bool InfoFinished { get; set; }
        public string InfoComment { get; set; }
        /// <summary>
        /// The icon images are scalar columns loaded with the row, so querying whole Applications
        /// entities also pulls all four images. DtoApplicationProperties and DtoApplicationIcons
        /// hold these two halves separately.
        /// </summary>
        public byte[] Icon16x16 { get; set; }
        public byte[] Icon32x32 { get; set; }
        public byte[] Icon48x48 { get; set; }
        public byte[] Icon256x256 { get; set; }
    
        /// <summary>
        /// Virtual reference navigation for the group; with lazy loading disabled, reading it never
        /// triggers a query, and it is null whenever GroupId is null.
        /// </summary>
        public virtual Groups Groups { get; set; }
    }
}
